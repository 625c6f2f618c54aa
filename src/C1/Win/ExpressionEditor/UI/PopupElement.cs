using System;
using System.Collections.Generic;
using System.Drawing;
using C1.ExpressionEditor.Engine;
using C1.Framework;

namespace C1.Win.ExpressionEditor.UI
{
	// SKELETON (helper fills in)
	internal class CompletionItem : Element
	{
		public CompletionItem(ExpressionItem item, Image image)
		{
			Item = item;
			Text = item.Name;
			Image = image;
		}

		public ExpressionItem Item { get; private set; }
	}

	// SKELETON (helper fills in)
	internal class PopupElement : Element
	{
		public ExpressionEditorTheme Theme { get; set; }
		public CompletionItem SelectedItem { get; private set; }
		public bool RightToLeft { get; set; }
		public int PreferredWidth { get; private set; }
		public event EventHandler ItemSelected;
		public void HideTooltip() { }
		public void Clear_Selected() { }
		public void CaptionSearch(string text) { }
		public void MoveSelectionDown() { }
		public void Assign(List<CompletionItem> items) { }
		public int GetPreferredHeight() { return 0; }
		public bool MouseItemSelect(Element element) { return false; }
	}
}
