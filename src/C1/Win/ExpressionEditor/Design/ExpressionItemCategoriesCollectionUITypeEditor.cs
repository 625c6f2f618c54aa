/*
 * Collection editor for expression item categories that, when the edited instance is a panel, adds
 * a reset button to the standard collection form. Clicking it calls the panel's ResetCategories
 * through reflection, reports the change and closes the form.
 */
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;

namespace C1.Win.ExpressionEditor.Design
{
  class ExpressionItemCategoriesCollectionUITypeEditor : CollectionEditor
  {
    public ExpressionItemCategoriesCollectionUITypeEditor(Type type)
      : base(type)
    {
    }

    protected override CollectionForm CreateCollectionForm()
    {
      CollectionForm form = base.CreateCollectionForm();
      if (Context.Instance is C1ExpressionEditorPanel)
      {
        // add a button for resetting categories
        Button btnResetCategories = new Button();
        btnResetCategories.Name = "btnResetCategories";
        btnResetCategories.Text = Localization.DesignStrings.ResetCategories;
        btnResetCategories.AutoSize = true;
        btnResetCategories.Click += Btn_Click;
        // Depends on the base form layout: child 6 of the first control must be a
        // TableLayoutPanel, otherwise the cast throws.
        TableLayoutPanel tableLayout = (TableLayoutPanel)form.Controls[0].Controls[6];
        tableLayout.ColumnCount = 3; // expand table column count for the new btn
        // The two existing controls shift to columns 1 and 2, freeing column 0 for the new button.
        tableLayout.SetColumn(tableLayout.Controls[0], 1);
        tableLayout.SetColumn(tableLayout.Controls[1], 2);
        tableLayout.Controls.Add(btnResetCategories, 0, 0);
      }
      form.Text = Localization.DesignStrings.ExpressionItemCategoriesCollectionUITypeEditor;
      return form;
    }

    void Btn_Click(object sender, EventArgs e)
    {
      C1ExpressionEditorPanel panel = Context.Instance as C1ExpressionEditorPanel;
      if (panel != null)
      {
        // Public and non-public instance methods are searched; if none is found nothing is reset
        // or reported, but the form still closes.
        System.Reflection.MethodInfo resetMethod = panel.GetType().GetMethod("ResetCategories", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
        if (resetMethod != null)
        {
          resetMethod.Invoke(panel, null);
          // Reports the reset to the designer context so the host records the changed categories.
          Context.OnComponentChanged();
        }
      }
      // close the collection editor form
      Control btn = sender as Control;
      if (btn != null)
        btn.FindForm()?.Close();
    }
  }
}
