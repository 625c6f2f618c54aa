/*
 * Tests the editor's autocomplete popup by raising the text box's protected key handlers through
 * reflection and reading the popup through private fields. The editor fills a shown form and is
 * bound to a three-column table. Each test builds its own form in the constructor and disposes it
 * afterwards. The tests check filtering and selection by typing, arrow keys, Enter, scrolling,
 * mouse selection and ranked caption search. They also check that opening the popup hides the
 * caret error tip and how tooltips are formatted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Win.ExpressionEditor.UI;
using Xunit;

namespace C1.Win.ExpressionEditor.Tests
{
    public class PopupTests : IDisposable
    {
        private readonly Form _form = new Form();
        private readonly C1ExpressionEditor _editor = new C1ExpressionEditor { Dock = DockStyle.Fill };

        public PopupTests()
        {
            var table = new DataTable();
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Price", typeof(double));
            table.Columns.Add("Date", typeof(DateTime));
            _editor.DataSource = table;
            _form.Controls.Add(_editor);
            // Showing the form and focusing the text box gives the focus assertions a true
            // starting state.
            _form.Show();
            _editor.TextBox.Focus();
        }

        public void Dispose() => _form.Dispose();

        /// <summary>
        /// Reads a private instance field by name through reflection; GetValue on a missing field
        /// throws a NullReferenceException.
        /// </summary>
        private static object Field(object o, string name) => o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);

        /// <summary>
        /// The popup sits in the editor's autoComplete object, in its _autoCompleteDropDown field.
        /// </summary>
        private ExpressionEditorPopup Popup => (ExpressionEditorPopup)Field(Field(_editor, "autoComplete"), "_autoCompleteDropDown");

        private List<string> Rows => Popup.PopupElement.Children.Select(c => c.Text).ToList();

        /// <summary>
        /// Invokes Control's protected handler on the text box, so key events fire without any
        /// window messages.
        /// </summary>
        private void Raise(string handler, EventArgs e) =>
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(_editor.TextBox, new object[] { e });

        private void Type(string text)
        {
            foreach (char c in text)
            {
                // KeyPress is raised before the character is inserted, so handlers see the text as
                // it was before that character, as with real typing.
                Raise("OnKeyPress", new KeyPressEventArgs(c));
                _editor.TextBox.SelectedText = c.ToString();
            }
        }

        private void Press(params Keys[] keys)
        {
            foreach (Keys k in keys)
                Raise("OnKeyDown", new KeyEventArgs(k));
        }

        [Fact]
        public void TypingNarrowsTheListBesideTheEditorWhichKeepsTheFocus()
        {
            Type("Ro");
            Assert.True(Popup.Visible);
            Assert.True(_editor.TextBox.Focused);
            // Every row must contain "ro" ignoring case, so the filter also keeps rows that only
            // contain it.
            Assert.All(Rows, r => Assert.Contains("ro", r.ToLower()));
            Assert.Equal("Round", Popup.SelectedItem.Text);
            // The popup's left edge must sit within five pixels of the text box's left edge on
            // screen.
            Assert.InRange(Popup.Left - _editor.TextBox.PointToScreen(System.Drawing.Point.Empty).X, 0, 5);
            Press(Keys.Return);
            Assert.Equal("Round(,)", _editor.TextBox.Text);
            Assert.False(Popup.Visible);
        }

        [Fact]
        public void BracketListsFieldsAndArrowsMoveTheSelectionThatEnterCommits()
        {
            Type("1 + [");
            // Field rows are expected in alphabetical order, not in column order.
            Assert.Equal(new[] { "Date", "Name", "Price" }, Rows);
            Press(Keys.Down, Keys.Down, Keys.Down, Keys.Up);
            Assert.Equal("Name", Popup.SelectedItem.Text);
            Press(Keys.Down, Keys.Return);
            Assert.Equal("1 + [Price]", _editor.TextBox.Text);
        }

        [Fact]
        public void LongListScrollsToTheSelectionAndAClickSelectsTheRowUnderIt()
        {
            // Control+Space opens the popup with every engine item listed.
            Press(Keys.Control | Keys.Space);
            PopupElement list = Popup.PopupElement;
            Assert.Equal(_editor.Engine.GetExpressionItems.Count, list.Children.Count);
            // The preferred height is smaller than the sum of row heights, so reaching lower rows
            // requires scrolling.
            Assert.True(list.GetPreferredHeight() < list.Children.Sum(c => c.Bounds.Height));
            for (int i = 0; i < 15; i++)
                Press(Keys.Down);
            Assert.True(list.ScrollOffset > 0);
            Assert.True(list.ContentBounds.Contains(list.SelectedItem.Bounds));
            C1.Framework.Element second = list.Children[list.Children.IndexOf(list.SelectedItem) - 1];
            // The click point comes from the row's own Bounds, and after scrolling it must still
            // select that row.
            list.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, second.Bounds.X + 5, second.Bounds.Y + 2, 0));
            Assert.Same(second, list.SelectedItem);
        }

        [Fact]
        public void ControlKeysLeaveTheWordAndOpeningHidesTheCaretTips()
        {
            Press(Keys.Escape);
            // Character 27 is Escape, raised as a KeyPress after the Escape KeyDown; neither may
            // leave the popup open.
            Raise("OnKeyPress", new KeyPressEventArgs((char)27));
            Assert.False(Popup.Visible);
            Type("1 * ");
            // The trailing operator in "1 * " is expected to produce an error tip at the caret.
            Assert.NotNull(_editor.TextBox.ErrorPopup.Text);
            Press(Keys.Control | Keys.Space);
            Assert.True(Popup.Visible);
            Assert.Null(_editor.TextBox.ErrorPopup.Text);
            Type("Rou");
            Raise("OnKeyPress", new KeyPressEventArgs('\b'));
            _editor.TextBox.Text = "1 * Ro";
            // GreaterOrEqual matches "Ro" through the "Or" inside it.
            Assert.Contains("GreaterOrEqual", Rows);
        }

        /// <summary>
        /// "ro" is a case-insensitive prefix of Round. "UND" only appears inside Round. "zz"
        /// matches nothing, so the first item, Abs, is selected.
        /// </summary>
        [Theory]
        [InlineData("ro", "Round")]
        [InlineData("UND", "Round")]
        [InlineData("zz", "Abs")]
        public void CaptionSearchPrefersPrefixThenContainsThenFirst(string text, string selected)
        {
            var list = new PopupElement();
            list.Assign(new[] { "Abs", "GreaterOrEqual", "Round" }.Select(n => new CompletionItem(new ExpressionItem(n, n, ItemType.MathFuncs), null)).ToList());
            list.CaptionSearch(text);
            Assert.Equal(selected, list.SelectedItem.Text);
        }

        [Fact]
        public void FormatterBoldsTheArgumentAndEscapesText()
        {
            SyntaxStyles styles = _editor.Theme.SyntaxStyles;
            ExpressionItem round = _editor.Engine.GetExpressionItems.First(i => i.Name == "Round");
            // Argument index 1 bolds the second parameter, digits, inside the signature.
            Assert.StartsWith("<font color=\"#0000FF\">Round</font>(value: Double, <b>digits: Int32</b>)<br>", ExpressionFormatter.BuildToolTip(round, styles, 1));
            Assert.Contains("<b>digits</b>: ", ExpressionFormatter.GetTooltipText(round, styles));
            ExpressionItem abs = _editor.Engine.GetExpressionItems.First(i => i.Name == "Abs");
            // Unlike Round, the tooltip text for Abs is expected not to bold its parameter name.
            Assert.DoesNotContain("<b>number</b>", ExpressionFormatter.GetTooltipText(abs, styles));
            Assert.Contains("(number: Number)", ExpressionFormatter.BuildToolTip(abs, styles));
            var op = new ExpressionItem("A&B", "<>", ItemType.Operator) { Description = "x < y" };
            // Name and text are joined by a space, and &, < and > are escaped both there and in
            // the description after the line break.
            Assert.Equal("<font color=\"#8B008B\">A&amp;B &lt;&gt;</font><br>x &lt; y", ExpressionFormatter.BuildToolTip(op, styles));
        }
    }
}
