/*
 * Tests a C1ExpressionEditorPanel by working its element tree directly instead of sending real
 * mouse input. Helpers walk the PanelElement hosted in the panel's first child control, find
 * elements by their Tag, and call their mouse handlers. The tests check the category buttons and
 * the field items that follow the editor's DataSource. They also check function groups, category
 * order set during init, right-to-left mirroring, how theme changes spread to the buttons, and
 * description and insertion of an item at the caret.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Framework;
using C1.Win.C1Themes.Shared;
using C1.Win.ExpressionEditor.Model;
using C1.Win.ExpressionEditor.UI;
using Xunit;

namespace C1.Win.ExpressionEditor.Tests
{
    public class PanelTests
    {
        /// <summary>
        /// Exposes the protected ResetCategories so a test can bring back the default categories
        /// after changing them.
        /// </summary>
        class TestPanel : C1ExpressionEditorPanel
        {
            public void Reset() => ResetCategories();
        }

        /// <summary>
        /// Expected button captions in default order; the right-to-left test compares against this
        /// array reversed.
        /// </summary>
        static readonly string[] Defaults = { "Fields", "Constants", "Operators", "Functions" };

        static DataTable Table(params string[] columns)
        {
            var table = new DataTable();
            foreach (string c in columns)
                table.Columns.Add(c);
            return table;
        }

        /// <summary>
        /// Casts the panel's first child control to XView and its Element to PanelElement; any
        /// other layout throws InvalidCastException.
        /// </summary>
        static PanelElement Root(Control p) => (PanelElement)((XView)p.Controls[0]).Element;
        /// <summary>
        /// Depth-first preorder that excludes the root: each child comes before its own
        /// descendants, so First in Find returns the earliest match in tree order.
        /// </summary>
        static IEnumerable<Element> All(Element e) => e.Children.SelectMany(c => new[] { c }.Concat(All(c)));
        static Element Find(Control p, Func<object, bool> tag) => All(Root(p)).First(e => tag(e.Tag));
        /// <summary>
        /// Only sees item elements that exist in the tree when called, so the result shows which
        /// categories are open at that moment.
        /// </summary>
        static string[] Items(Control p) => All(Root(p)).Where(e => e.Tag is ExpressionItem).Select(e => e.Text).ToArray();
        /// <summary>
        /// The root's first child is the button bar, and its children are the category buttons in
        /// display order.
        /// </summary>
        static string[] Buttons(Control p) => Root(p).Children[0].Children.Select(b => b.Text).ToArray();
        static void Down(Element e) => e.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        /// <summary>
        /// The subgroup element is looked up only after the Functions category has been opened by
        /// the first click.
        /// </summary>
        static void Open(Control p, CategoryType group)
        {
            Down(Find(p, t => (t as ExpressionItemCategory)?.Type == CategoryType.Functions));
            Down(Find(p, t => (t as ExpressionItemCategory)?.Type == group));
        }

        [Fact]
        public void DefaultTreeListsTheEditorsFieldsAndFollowsItsDataSource()
        {
            var editor = new C1ExpressionEditor { DataSource = Table("Name", "Price", "Date") };
            var panel = new C1ExpressionEditorPanel { ExpressionEditor = editor };
            Assert.Equal(Defaults, Buttons(panel));
            // The last category is expected to hold exactly these six function subcategories, in
            // this order.
            Assert.Equal(new[] { CategoryType.AggregateFuncs, CategoryType.TextFuncs, CategoryType.DateTimeFuncs, CategoryType.LogicalFuncs, CategoryType.MathFuncs, CategoryType.ConvertFuncs },
                panel.Categories.Last().SubCategories.Select(c => c.Type).ToArray());
            Assert.Equal(new[] { "Name", "Price", "Date" }, Items(panel));
            // Replacing the editor's DataSource is expected to rebuild the field items without
            // touching the panel.
            editor.DataSource = Table("Qty");
            Assert.Equal(new[] { "Qty" }, Items(panel));
        }

        [Fact]
        public void FunctionsShowSixGroupsAndAUserFunctionUntilResetEngine()
        {
            var editor = new C1ExpressionEditor();
            var panel = new C1ExpressionEditorPanel { ExpressionEditor = editor };
            editor.AddFunction(new List<ExpressionItem> { new ExpressionItem("Twice", "Twice()", ItemType.MathFuncs) }, a => a[0], 1, 1);
            Open(panel, CategoryType.MathFuncs);
            // Children[1] is the content part below the button bar; the test counts every category
            // element beneath it.
            Assert.Equal(6, All(Root(panel).Children[1]).Count(e => e.Tag is ExpressionItemCategory));
            Assert.Contains("Round", Items(panel));
            Assert.Contains("Twice", Items(panel));
            // After ResetEngine the user function added above is expected to be gone from the
            // list.
            editor.ResetEngine();
            Assert.DoesNotContain("Twice", Items(panel));
            // A second click on the already open MathFuncs group is expected to close it, leaving
            // no item elements in the tree.
            Down(Find(panel, t => (t as ExpressionItemCategory)?.Type == CategoryType.MathFuncs));
            Assert.Empty(Items(panel));
        }

        [Fact]
        public void CategoriesSetInInitShowInThatOrderUntilReset()
        {
            var panel = new TestPanel();
            // Categories added between BeginInit and EndInit set the leading order. The unlisted
            // Constants and Functions follow in default order, so the expected result is Ops,
            // Fields, Values, Functions.
            panel.BeginInit();
            panel.Categories.Add(new ExpressionItemCategory { Type = CategoryType.Operator, Text = "Ops" });
            panel.Categories.Add(new ExpressionItemCategory { Type = CategoryType.Field });
            panel.EndInit();
            // The indexer looks up a category by its type, and renaming it after EndInit still
            // reaches its button.
            panel.Categories[CategoryType.Constant].Text = "Values";
            Assert.Equal(new[] { "Ops", "Fields", "Values", "Functions" }, Buttons(panel));
            panel.Reset();
            Assert.Equal(Defaults, Buttons(panel));
        }

        [Fact]
        public void RightToLeftMirrorsButtonsAndParts()
        {
            var panel = new C1ExpressionEditorPanel { RightToLeft = RightToLeft.Yes };
            Assert.Equal(Defaults.Reverse(), Buttons(panel));
            // With RightToLeft the button bar is expected to align left and the button order to be
            // reversed.
            Assert.Equal(Alignment.Left, Root(panel).Children[0].Style.HorizontalAlignment);
            Assert.True(Root(panel).Children[1].Children[1].Scrollable);
        }

        [Fact]
        public void ThemeChangesRaiseStylesChangedOnceAndReachTheButtons()
        {
            var panel = new C1ExpressionEditorPanel();
            int raised = 0;
            panel.StylesChanged += (s, e) => raised++;
            // Changing one nested theme value should raise StylesChanged exactly once and recolor
            // the first button's style.
            panel.Theme.ImageButton.Pressed.BackColor = Color.Red;
            Assert.Equal(new[] { 1, Color.Red.ToArgb() }, new[] { raised, Root(panel).Children[0].Children[0].Style.BackColor.ToArgb() });
            Assert.True(panel.ShouldSerializeTheme());
            panel.ResetTheme();
            Assert.False(panel.ShouldSerializeTheme());
            var theme = new ThemeData();
            // The key is the theme's Root followed by a path. ResetTheme and this ThemeChanged
            // call together take the count from 1 to 3.
            theme[panel.Theme.Root + "\\ButtonPanel\\Background"] = Color.Navy;
            panel.ThemeChanged(theme);
            Assert.Equal(new[] { 3, Color.Navy.ToArgb() }, new[] { raised, Root(panel).Children[0].Style.BackColor.ToArgb() });
            // A null theme is expected to return the panel's theme to its defaults.
            panel.ThemeChanged(null);
            Assert.True(panel.Theme.IsDefault);
            panel.Theme.ImageButton.Corners = 3;
            Assert.Equal(new[] { 3, 3 }, Root(panel).Children[0].Children.Take(2).Select(b => b.Style.Corners.Radius));
        }

        /// <summary>
        /// In the third case the selection (4,1) covers "x", and double-clicking Round replaces it,
        /// giving "1 + Round(,)".
        /// </summary>
        [Theory]
        [InlineData("1 + ", 4, 0, null, "Price", "1 + [Price]")]
        [InlineData("[] * 2", 1, 0, null, "Price", "[Price] * 2")]
        [InlineData("1 + x", 4, 1, CategoryType.MathFuncs, "Round", "1 + Round(,)")]
        public void ClickDescribesAndDoubleClickInsertsAtCaret(string text, int start, int length, CategoryType? group, string name, string expected)
        {
            var editor = new C1ExpressionEditor { DataSource = Table("Price"), Expression = text };
            var panel = new C1ExpressionEditorPanel { ExpressionEditor = editor };
            editor.TextBox.Select(start, length);
            if (group != null)
                Open(panel, group.Value);
            Element item = Find(panel, t => (t as ExpressionItem)?.Name == name);
            Down(item);
            // The pane at Children[1].Children[1] shows the clicked item's description as markup,
            // which must name the item.
            Assert.Contains(name, ((PanelElement.Pane)Root(panel).Children[1].Children[1]).Markup);
            item.OnDoubleClick(new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Equal(expected, editor.Expression);
            // The caret is expected to land where the untouched tail starts. For "[] * 2", that is
            // 11 - (6 - 1 - 0) = 6, just after Price inside the bracket.
            Assert.Equal(expected.Length - (text.Length - start - length), editor.TextBox.SelectionStart);
        }
    }
}
