/*
 * Tests ExpressionEditorForm: OK and Cancel, the Apply button and its event, Reset,
 * ShowApplyButton, and texts from DesignStrings.ResourceManager. Buttons are found by name:
 * button1 is OK, button2 Cancel and button3 Apply.
 */
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Win.ExpressionEditor.Localization;
using Xunit;

namespace C1.Win.ExpressionEditor.Tests
{
    public class FormTests
    {
        /// <summary>
        /// Searches child controls recursively and takes the first match.
        /// </summary>
        static Button Btn(Form f, string name) => (Button)f.Controls.Find(name, true)[0];

        static ExpressionEditorForm Open()
        {
            var table = new DataTable("Products");
            table.Columns.Add("Price", typeof(double));
            var f = new ExpressionEditorForm { Text = "Expression", DataSource = table, Expression = "[Price] * 2" };
            f.Show();
            // Processes pending messages so the form finishes showing before focus and visibility
            // are checked.
            Application.DoEvents();
            return f;
        }

        [Theory]
        [InlineData("button1", DialogResult.OK)]
        [InlineData("button2", DialogResult.Cancel)]
        public void OkAndCancel_SetResultAndClose(string button, DialogResult result)
        {
            var f = Open();
            Btn(f, button).PerformClick();
            Assert.Equal(result, f.DialogResult);
            // The clicked button sets the result and hides the form.
            Assert.False(f.Visible);
        }

        [Fact]
        public void Apply_RaisesApplyWithExpression_FormStaysOpenWithEditorFocused()
        {
            using var f = Open();
            string seen = null;
            f.Apply += (s, e) => seen = ((ExpressionEditorForm)s).Expression;
            Assert.True(f.Editor.ContainsFocus);
            Btn(f, "button3").PerformClick();
            Assert.Equal("[Price] * 2", seen);
            Assert.True(f.Visible);
            // Apply leaves the form open with no dialog result.
            Assert.Equal(DialogResult.None, f.DialogResult);
        }

        [Fact]
        public void Reset_ReturnsFormEditorAndDataToFirstState()
        {
            using var f = Open();
            f.Editor.AddFunction(new List<ExpressionItem> { new ExpressionItem("Twice", "Twice(x)", ItemType.MathFuncs) }, a => a[0], 1, 1);
            f.ShowApplyButton = false;
            Assert.Contains(f.Editor.Engine.GetExpressionItems, i => i.Name == "Twice");
            // Reset clears the caption, expression, source and member, shows Apply again and
            // removes the user function.
            f.Reset();
            Assert.Equal("", f.Text);
            Assert.Null(f.Expression);
            Assert.Null(f.DataSource);
            Assert.Null(f.DataMember);
            Assert.True(Btn(f, "button3").Visible);
            Assert.DoesNotContain(f.Editor.Engine.GetExpressionItems, i => i.Name == "Twice");
        }

        [Fact]
        public void ShowApplyButton_IsTrueBeforeShown_AndFalseHidesApply()
        {
            using var f = new ExpressionEditorForm();
            Assert.True(f.ShowApplyButton);
            f.ShowApplyButton = false;
            f.Show();
            // The setting made before Show survives showing: Apply stays hidden while OK is
            // visible.
            Assert.False(f.ShowApplyButton);
            Assert.False(Btn(f, "button3").Visible);
            Assert.True(Btn(f, "button1").Visible);
        }

        class Texts : ResourceManager
        {
            /// <summary>
            /// Answers only the form caption and keys ending in ".button1.Text"; null for every
            /// other key, and button2 keeps its default "Cancel".
            /// </summary>
            public override string GetString(string name, CultureInfo culture) =>
                name == "Forms.ExpressionEditorForm.Text" ? "Edit" : name.EndsWith(".button1.Text") ? "Accept" : null;
        }

        [Fact]
        public void Localization_GivesControlsTheirTexts_OthersKeepDefaults()
        {
            DesignStrings.ResourceManager = new Texts();
            try
            {
                using var f = new ExpressionEditorForm();
                Assert.Equal("Edit", f.Text);
                Assert.Equal("Accept", Btn(f, "button1").Text);
                Assert.Equal("Cancel", Btn(f, "button2").Text);
            }
            finally
            {
                // The resource manager is static, so it is restored for the tests that follow.
                DesignStrings.ResourceManager = null;
            }
        }
    }
}
