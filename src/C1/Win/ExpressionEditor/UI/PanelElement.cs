using C1.Framework;
using C1.Win.ExpressionEditor.Model;

namespace C1.Win.ExpressionEditor.UI
{
	// SKELETON (helper fills in)
	internal class PanelElement : Element
	{
		public PanelElement(PanelModel model, ExpressionEditorThemeProvider themeProvider)
		{
		}

		public bool RightToLeft { get; set; }
	}
}
