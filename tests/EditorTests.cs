/*
 * Tests the C1ExpressionEditor control shown in a form, with a two-row table (Price 2 and 5, Name
 * a and b) as its data. The tests cover evaluation against the current record and aggregates, user
 * functions until ResetEngine, blank expressions and refused data, syntax colouring read back
 * through the text box's selection colour, error underlines, the hover and caret popups, and theme
 * objects passed to ThemeChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Win.C1Themes.Shared;
using Xunit;

// WinForms on Mono keeps state per thread and process: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace C1.Win.ExpressionEditor.Tests
{
    public class EditorTests : IDisposable
    {
        private readonly Form _form = new Form();
        private readonly C1ExpressionEditor _editor = new C1ExpressionEditor { Dock = DockStyle.Fill };

        public EditorTests()
        {
            var table = new DataTable();
            table.Columns.Add("Price", typeof(double));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(2.0, "a");
            table.Rows.Add(5.0, "b");
            _editor.DataSource = table;
            _form.Controls.Add(_editor);
            // Showing the form creates the handles that the colour, position and popup checks
            // read.
            _form.Show();
        }

        public void Dispose() => _form.Dispose();

        private ExpressionTextBox Box => _editor.TextBox;

        /// <summary>
        /// Item list for a user function named Half; the tests register it with AddFunction, taking
        /// between one and one argument.
        /// </summary>
        private static List<ExpressionItem> Half() => new List<ExpressionItem> { new ExpressionItem("Half", "Half()", ItemType.MathFuncs) };

        [Fact]
        public void EvaluatesOverTheCurrentRecordAndUserFunctionsUntilReset()
        {
            // Trace on the first record, Price 2: (2 + 2) * 3 = 12, and 12 Mod 4 = 0. Sum runs
            // over both rows, 2 + 5 = 7, so the concatenation is "0/7".
            _editor.Expression = "([Price] + 2) * 3 Mod 4 & \"/\" & Sum([Price])";
            Assert.Equal("0/7", _editor.Evaluate());
            _editor.AddFunction(Half(), args => Convert.ToDouble(args[0]) / 2, 1, 1);
            _editor.Expression = "half([Price])";
            // half(2) gives 1.0, and the lower-case call still finds "Half".
            Assert.Equal(1.0, _editor.Evaluate());
            Assert.Contains(_editor.Engine.GetExpressionItems, i => i.Name == "Half");
            _editor.ResetEngine();
            Assert.DoesNotContain(_editor.Engine.GetExpressionItems, i => i.Name == "Half");
            // After ResetEngine the function is gone, and the same expression fails with
            // UnknownName.
            Assert.Equal(ErrorKind.UnknownName, Assert.Throws<ExpressionException>(() => _editor.Evaluate()).Error.Kind);
        }

        [Fact]
        public void BlankExpressionIsNullAndWrongDataIsRefused()
        {
            _editor.Expression = "  ";
            // A whitespace-only expression is stored as null and evaluates to null.
            Assert.Null(_editor.Expression);
            Assert.Null(_editor.Evaluate());
            var e = Assert.Throws<ArgumentException>(() => _editor.DataMember = "Nope");
            Assert.StartsWith(Localization.Strings.Errors.DataMemberNotExist, e.Message);
            // A LINQ query is refused as a data source, while the table set earlier stays in use,
            // as the next check shows.
            Assert.StartsWith(Localization.Strings.Errors.CantSetDataSource, Assert.Throws<ArgumentException>(() => _editor.DataSource = new[] { "a" }.Where(s => s != null)).Message);
            Assert.Contains("Price", _editor.Engine.Context.GetFields());
        }

        [Fact]
        public void ColoursTokensAndUnderlinesErrorsWhileSwitchedOn()
        {
            _editor.Expression = "Round([Price], 1) & \"x\" + Foo";
            var styles = _editor.Theme.SyntaxStyles;
            // Indexes into the text: 1 lies in Round, 8 in [Price], 15 is the 1, 18 the &, 21 the
            // x inside the quotes.
            Assert.Equal(styles.Function.ForeColor.ToArgb(), ColorAt(1));
            Assert.Equal(styles.Field.ForeColor.ToArgb(), ColorAt(8));
            Assert.Equal(styles.Integer.ForeColor.ToArgb(), ColorAt(15));
            Assert.Equal(styles.Operator.ForeColor.ToArgb(), ColorAt(18));
            Assert.Equal(styles.String.ForeColor.ToArgb(), ColorAt(21));
            // The only underline starts at 26, the unknown name Foo.
            Assert.Equal(26, Assert.Single(Box.Underlines).Start);

            _editor.SyntaxHighlighting = false;
            _editor.UnderlineErrors = false;
            // With both switched off, text takes the box's ForeColor and Underlines is null.
            Assert.Equal(Box.ForeColor.ToArgb(), ColorAt(1));
            Assert.Null(Box.Underlines);
        }

        /// <summary>
        /// Reads one character's colour by selecting it, which moves the selection as a side
        /// effect.
        /// </summary>
        private int ColorAt(int index)
        {
            Box.Select(index, 1);
            return Box.SelectionColor.ToArgb();
        }

        [Fact]
        public void HoverShowsTheItemTipAndTheCaretTheHintOrTheError()
        {
            _editor.Expression = "Round(1, 2) + Foo";
            Point p = Box.GetPositionFromCharIndex(0);
            // A point just inside the first character maps back to index 0, so the hover below
            // lands on Round.
            Assert.Equal(0, Box.GetCharIndexFromPosition(new Point(p.X + 1, p.Y + Box.Font.Height / 2)));
            // OnMouseMove is protected, so it is invoked through reflection to simulate a hover.
            Box.GetType().GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .Invoke(Box, new object[] { new MouseEventArgs(MouseButtons.None, 0, p.X + 1, p.Y + Box.Font.Height / 2, 0) });
            Assert.Contains("Round", Box.ItemPopup.LastText);

            Box.Focus();
            // Index 8 lies after the comma, in Round's second argument, and the hint bolds that
            // parameter; index 15 lies inside Foo and shows the error popup.
            Box.Select(8, 0);
            Assert.Contains("<b>digits", Box.ItemPopup.LastText);
            Box.Select(15, 0);
            Assert.Contains("Foo", Box.ErrorPopup.LastText);
        }

        [Fact]
        public void ThemeObjectRecoloursAndNullRestoresTheDefaults()
        {
            var theme = new ThemeData();
            // Plain Color values under the editor's style paths are accepted as theme colours.
            theme[@"C1ExpressionEditor\C1ExpressionEditorStyles\SyntaxStyles\Function\ForeColor"] = Color.Red;
            theme[@"C1ExpressionEditor\C1ExpressionEditorStyles\Tooltip\Background"] = Color.Black;
            _editor.Expression = "Now()";
            _editor.ThemeChanged(theme);
            Assert.Equal(Color.Red.ToArgb(), ColorAt(0));
            Assert.Equal(Color.Black, Box.ItemPopup.BackColor);
            Assert.True(_editor.ShouldSerializeTheme());

            // Passing null returns the Function colour to Blue and leaves nothing to serialize.
            _editor.ThemeChanged(null);
            Assert.Equal(Color.Blue.ToArgb(), ColorAt(0));
            Assert.False(_editor.ShouldSerializeTheme());
        }
    }
}
