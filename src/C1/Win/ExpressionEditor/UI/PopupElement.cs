using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Framework;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>A row of the completion list: the item's icon and name.</summary>
	internal class CompletionItem : Element
	{
		public CompletionItem(ExpressionItem item, Image image)
		{
			Item = item;
			Text = item.Name;
			Image = image;
			Style = new Style { Padding = LayoutConverter.Scale(new Thickness(3, 1, 3, 1)), WordWrap = false };
		}

		public ExpressionItem Item { get; private set; }

		internal bool Selected
		{
			set
			{
				Style.BackColor = value ? SystemColors.Highlight : Color.Empty;
				Style.ForeColor = value ? SystemColors.HighlightText : Color.Empty;
			}
		}

		/// <summary>Right to left: the icon at the right edge, the text right-aligned before it.</summary>
		protected override void PaintContent(Graphics g)
		{
			PopupElement list = Parent as PopupElement;
			if (list == null || !list.RightToLeft)
			{
				base.PaintContent(g);
				return;
			}
			Rectangle r = ContentBounds;
			if (Image != null)
			{
				g.DrawImage(Image, r.Right - Image.Width, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height);
				r.Width -= Image.Width + 4;
			}
			TextRenderer.DrawText(g, Text, Font, r, ForeColor, TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.Right | TextFormatFlags.RightToLeft);
		}
	}

	/// <summary>
	/// The completion list: rows of items, one selected, at most MaxRows visible and the rest
	/// reached by scrolling.
	/// </summary>
	internal class PopupElement : Element
	{
		const int MaxRows = 10;
		bool _rightToLeft;
		int _preferredHeight;

		public PopupElement()
		{
			Scrollable = true;
		}

		public ExpressionEditorTheme Theme { get; set; }

		public CompletionItem SelectedItem { get; private set; }

		public bool RightToLeft
		{
			get { return _rightToLeft; }
			set
			{
				_rightToLeft = value;
				Invalidate();
			}
		}

		/// <summary>The widest row with scroll bar and border, at least 150 pixels.</summary>
		public int PreferredWidth { get; private set; }

		/// <summary>Raised on each change of SelectedItem.</summary>
		public event EventHandler ItemSelected;

		public int GetPreferredHeight()
		{
			return _preferredHeight;
		}

		public new void Clear()
		{
			base.Clear();
			Select(null);
		}

		/// <summary>Replaces the rows; the item of the same name stays selected, else the first.</summary>
		public void Assign(List<CompletionItem> items)
		{
			string name = SelectedItem == null ? null : SelectedItem.Item.Name;
			base.Clear();
			foreach (CompletionItem item in items)
				Add(item);
			Select(items.Find(x => x.Item.Name == name) ?? (items.Count > 0 ? items[0] : null));
		}

		/// <summary>Selects the first item that starts with text, else the first containing it, else the first.</summary>
		public void CaptionSearch(string text)
		{
			List<CompletionItem> items = Items;
			Select(items.Find(x => x.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase))
				?? items.Find(x => x.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
				?? (items.Count > 0 ? items[0] : null));
		}

		/// <summary>Hides the item's description and selects the next item (the Down key).</summary>
		public void SelectNext()
		{
			XView view = HostControl as XView;
			if (view != null)
				view.HideToolTip();
			Step(1);
		}

		/// <summary>Selects the previous item (the Up key).</summary>
		public void SelectPrevious()
		{
			Step(-1);
		}

		/// <summary>Selects the first item when none is selected and keeps the selected one in view.</summary>
		public void MoveSelectionDown()
		{
			if (SelectedItem == null)
				Step(1);
			else
				EnsureVisible();
		}

		/// <summary>Selects the row that element is or lies in; false when it is in none.</summary>
		public bool MouseItemSelect(Element element)
		{
			while (element != null && !(element is CompletionItem && element.Parent == this))
				element = element.Parent;
			if (element == null)
				return false;
			Select((CompletionItem)element);
			return true;
		}

		/// <summary>A press on a row selects it; on the scroll bar it scrolls.</summary>
		public override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			MouseItemSelect(HitTest(e.Location));
		}

		/// <summary>Measures the rows for PreferredWidth and GetPreferredHeight, then lays them out in that size.</summary>
		public override void Layout(Graphics g)
		{
			int width = 0, height = 0, rows = 0;
			foreach (Element item in Children)
			{
				Size size = item.GetPreferredSize(g, int.MaxValue);
				width = Math.Max(width, size.Width);
				if (rows++ < MaxRows)
					height += size.Height;
			}
			Thickness border = Style == null ? Thickness.Empty : Style.Border, padding = Style == null ? Thickness.Empty : Style.Padding;
			int chrome = border.Horizontal + padding.Horizontal;
			if (rows > MaxRows)
				width += ScrollBarWidth;
			PreferredWidth = Math.Max(150, width + chrome);
			_preferredHeight = height + border.Vertical + padding.Vertical;
			Layout(g, new Rectangle(0, 0, PreferredWidth, _preferredHeight));
		}

		List<CompletionItem> Items
		{
			get { return new List<Element>(Children).ConvertAll(x => (CompletionItem)x); }
		}

		void Step(int delta)
		{
			List<CompletionItem> items = Items;
			if (items.Count == 0)
				return;
			int index = SelectedItem == null ? 0 : items.IndexOf(SelectedItem) + delta;
			Select(items[Math.Max(0, Math.Min(index, items.Count - 1))]);
		}

		void Select(CompletionItem item)
		{
			if (item == SelectedItem)
			{
				EnsureVisible();
				return;
			}
			if (SelectedItem != null)
				SelectedItem.Selected = false;
			SelectedItem = item;
			if (item != null)
				item.Selected = true;
			EnsureVisible();
			if (ItemSelected != null)
				ItemSelected(this, EventArgs.Empty);
		}

		/// <summary>Scrolls the selection into view; the rows are laid out around it, as a scroll moves them only at the next paint.</summary>
		void EnsureVisible()
		{
			Control host = HostControl;
			if (SelectedItem == null || host == null || Bounds.IsEmpty)
				return;
			using (Graphics g = host.CreateGraphics())
			{
				Layout(g, Bounds);
				ScrollIntoView(SelectedItem);
				Layout(g, Bounds);
			}
		}
	}
}
