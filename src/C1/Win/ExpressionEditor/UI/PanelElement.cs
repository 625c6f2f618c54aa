using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Model;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// The panel's content: a row of category buttons above the chosen category's items (its
	/// subcategories as groups that expand and collapse) beside the chosen item's description.
	/// A double-click inserts the item into the editor that the hosting panel is linked to.
	/// </summary>
	internal class PanelElement : Element
	{
		readonly PanelModel model;
		readonly ExpressionEditorThemeProvider themeProvider;
		readonly ImageCache icons = new ImageCache();
		readonly HashSet<ExpressionItemCategory> expanded = new HashSet<ExpressionItemCategory>();
		readonly Element buttons = new Element { Horizontal = true };
		readonly Pane body, operands, description;
		Style buttonStyle, itemStyle, selectedItemStyle, groupStyle;
		ExpandCollapseStyle headerStyle;
		ExpressionItemCategory category;
		ExpressionItem selected;
		bool rightToLeft;
		int bodyHeight;

		public PanelElement(PanelModel model, ExpressionEditorThemeProvider themeProvider)
		{
			this.model = model;
			this.themeProvider = themeProvider;
			body = new Pane(w => new Size(w, bodyHeight)) { Horizontal = true, Style = new Style { ChildSpacing = new Size(4, 0) } };
			operands = new Pane(w => new Size(w * 2 / 5, 0)) { Scrollable = true };
			description = new Pane(w => new Size(w - w * 2 / 5 - 4, 0));
			Add(buttons);
			Add(body);
			Arrange();
			model.Changed += (s, e) => Rebuild();
			themeProvider.PropertyChanged += (s, e) => ApplyStyles();
			ApplyStyles();
		}

		/// <summary>Mirrors the button row's alignment and puts the description left of the list.</summary>
		public bool RightToLeft
		{
			get { return rightToLeft; }
			set
			{
				rightToLeft = value;
				Arrange();
				ApplyStyles();
			}
		}

		C1ExpressionEditor Editor => (HostControl?.Parent as C1ExpressionEditorPanel)?.ExpressionEditor;

		public override void Layout(Graphics g, Rectangle bounds)
		{
			bodyHeight = bounds.Height - buttons.GetPreferredSize(g, bounds.Width).Height;
			base.Layout(g, bounds);
		}

		/// <summary>The wheel scrolls the list wherever it turns over the panel.</summary>
		public override void OnMouseWheel(MouseEventArgs e) => operands.OnMouseWheel(e);

		void Arrange()
		{
			body.Clear();
			body.Add(rightToLeft ? description : operands);
			body.Add(rightToLeft ? operands : description);
		}

		static Style Apply(BaseC1FrameworkStyle source, Style dst)
		{
			source.ApplyToStyle(dst);
			return dst;
		}

		/// <summary>
		/// Builds the framework styles from the theme. A state the theme leaves at its defaults does
		/// not change the look, except the chosen button and item, which then take the system highlight.
		/// </summary>
		void ApplyStyles()
		{
			ExpressionEditorPanelTheme theme = themeProvider.Theme;
			buttons.Style = Apply(theme.ButtonPanel, new Style());
			if (rightToLeft && buttons.Style.HorizontalAlignment != Alignment.Center)
				buttons.Style.HorizontalAlignment = buttons.Style.HorizontalAlignment == Alignment.Left ? Alignment.Right : Alignment.Left;
			buttonStyle = Apply(theme.ImageButton, new Style());
			if (theme.ImageButton.Hot.IsDefault)
				buttonStyle.Hot = null;
			Highlight(buttonStyle.Pressed, theme.ImageButton.Pressed);
			Style list = Apply(theme.Operands, new Style());
			theme.Operands.ScrollBar.Initialize(operands);
			var padding = new Thickness(3, 1, 3, 1);
			itemStyle = new Style { Hot = theme.Operands.Hot.IsDefault ? null : list.Hot, Padding = padding, WordWrap = false };
			selectedItemStyle = list.Pressed;
			selectedItemStyle.Padding = padding;
			selectedItemStyle.Hot = theme.Operands.HotPressed.IsDefault ? null : list.HotPressed;
			Highlight(selectedItemStyle, theme.Operands.Pressed);
			headerStyle = (ExpandCollapseStyle)Apply(theme.Operands.Items, new ExpandCollapseStyle { Hot = itemStyle.Hot, Padding = padding, WordWrap = false });
			groupStyle = new Style { Padding = new Thickness(12, 0, 0, 0) };
			list.Hot = list.Pressed = list.HotPressed = null;
			operands.Style = list;
			description.Style = Apply(theme.Description, new Style());
			Rebuild();
		}

		static void Highlight(Style state, BaseC1FrameworkStyle themed)
		{
			if (themed.IsDefault)
			{
				state.BackColor = SystemColors.Highlight;
				state.ForeColor = SystemColors.HighlightText;
			}
		}

		/// <summary>Rebuilds the buttons and the list from the categories, keeping the choice where it still exists.</summary>
		void Rebuild()
		{
			if (!model.Categories.Contains(category))
				Choose(model.Categories.FirstOrDefault());
			buttons.Clear();
			foreach (ExpressionItemCategory c in model.Categories)
			{
				Style style = c == category ? buttonStyle.Pressed : buttonStyle;
				string icon = c.Type == CategoryType.Field ? "Field" : c.Type == CategoryType.Constant ? "Constant" : c.Type == CategoryType.Operator ? "Operator" : "Function";
				var button = new Element { Text = c.Text, Tag = c, Style = style, Image = icons.GetTintedImage(icon, style.ForeColor) };
				button.MouseDown += (s, e) =>
				{
					Choose(c);
					Rebuild();
				};
				buttons.Insert(rightToLeft ? 0 : buttons.Children.Count, button);
			}
			int offset = operands.ScrollOffset;
			operands.Clear();
			if (category != null)
				Fill(operands, category);
			operands.ScrollOffset = offset;
			Invalidate();
		}

		void Fill(Element list, ExpressionItemCategory c)
		{
			foreach (ExpressionItem item in model.GetItems(c.Type))
			{
				var e = new Element { Text = item.Name, Tag = item, Style = IsSelected(item) ? selectedItemStyle : itemStyle };
				e.MouseDown += (s, a) =>
				{
					Select(item);
					Restyle(operands);
				};
				e.DoubleClick += (s, a) => Insert(item);
				list.Add(e);
			}
			foreach (ExpressionItemCategory sub in c.SubCategories)
			{
				bool open = expanded.Contains(sub);
				var header = new Element { Tag = sub, Style = headerStyle, Image = open ? headerStyle.Collapse : headerStyle.Expand };
				header.Text = (header.Image != null ? "" : open ? "- " : "+ ") + sub.Text;
				header.MouseDown += (s, a) => Toggle(sub);
				list.Add(header);
				if (open)
				{
					var group = new Element { Style = groupStyle };
					Fill(group, sub);
					list.Add(group);
				}
			}
		}

		/// <summary>Field items are listed anew on each read: they match by value.</summary>
		bool IsSelected(ExpressionItem item)
		{
			return selected != null && item.Name == selected.Name && item.Syntax == selected.Syntax && item.ItemType == selected.ItemType;
		}

		/// <summary>Shows the selection without rebuilding, so the laid-out items still take the double-click.</summary>
		void Restyle(Element list)
		{
			foreach (Element e in list.Children)
			{
				if (e.Tag is ExpressionItem)
					e.Style = IsSelected((ExpressionItem)e.Tag) ? selectedItemStyle : itemStyle;
				Restyle(e);
			}
		}

		void Choose(ExpressionItemCategory c)
		{
			if (c != category)
			{
				category = c;
				operands.ScrollOffset = 0;
				Select(null);
			}
		}

		void Toggle(ExpressionItemCategory sub)
		{
			if (!expanded.Remove(sub))
				expanded.Add(sub);
			Rebuild();
		}

		void Select(ExpressionItem item)
		{
			selected = item;
			description.Markup = item == null ? null : ExpressionFormatter.BuildToolTip(item, Editor?.Theme.SyntaxStyles ?? new SyntaxStyles());
		}

		/// <summary>Replaces the editor's selection with the item (a field in brackets unless they are there), caret after it.</summary>
		void Insert(ExpressionItem item)
		{
			C1ExpressionEditor editor = Editor;
			if (editor == null)
				return;
			ExpressionTextBox box = editor.TextBox;
			string text = box.Text, insert = item.Syntax;
			int start = box.SelectionStart, end = start + box.SelectionLength;
			if (item.ItemType == ItemType.Field && !(start > 0 && text[start - 1] == '[' && end < text.Length && text[end] == ']'))
				insert = "[" + insert + "]";
			box.SelectedText = insert;
			box.Select(start + insert.Length, 0);
			editor.Focus();
		}

		/// <summary>A part of the panel whose preferred size the panel gives; draws markup when it has some.</summary>
		internal sealed class Pane : Element
		{
			readonly Func<int, Size> size;

			public Pane(Func<int, Size> size)
			{
				this.size = size;
			}

			public string Markup { get; set; }

			public override Size GetPreferredSize(Graphics g, int width) => size(width);

			protected override void PaintContent(Graphics g)
			{
				if (Markup == null)
					return;
				Rectangle r = ContentBounds;
				Region clip = g.Clip;
				g.SetClip(r, CombineMode.Intersect);
				r.Inflate(-3, -3);
				HtmlText.Render(g, Markup, Font, ForeColor, r, true);
				g.Clip = clip;
			}
		}
	}
}
