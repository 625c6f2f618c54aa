/*
 * Builds a three-row in-memory table of name, price and date columns and lets the user edit an
 * expression against it in a modal dialog. On OK it evaluates the accepted text again with a
 * separate editor bound to the same table, and prints the message of any failure instead of
 * letting it escape.
 */
using System;
using System.Data;
using System.Windows.Forms;
using C1.Win.ExpressionEditor;

// Opens the expression editor dialog over a small table; after OK prints the expression and its
// value, after Cancel prints nothing.
static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var table = new DataTable("Products");
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Price", typeof(double));
        table.Columns.Add("Date", typeof(DateTime));
        table.Rows.Add("Apple", 1.5, new DateTime(2026, 1, 5));
        table.Rows.Add("Pear", 2.25, new DateTime(2026, 2, 10));
        table.Rows.Add("Plum", 3.0, new DateTime(2026, 3, 15));

        Application.EnableVisualStyles();
        using (var form = new ExpressionEditorForm())
        {
            form.Text = "Expression";
            form.DataSource = table;
            // The first command-line argument, when given, replaces the default starting
            // expression.
            form.Expression = args.Length > 0 ? args[0] : "[Price] * 2";
            if (form.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("Expression: " + form.Expression);
                var editor = new C1ExpressionEditor { DataSource = table, Expression = form.Expression };
                try
                {
                    Console.WriteLine("Value: " + editor.Evaluate());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: " + ex.Message);
                }
            }
        }
    }
}
