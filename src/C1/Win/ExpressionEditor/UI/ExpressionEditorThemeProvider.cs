using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.ExpressionEditor.UI
{
	// SKELETON (helper fills in)
	internal class ExpressionEditorThemeProvider : IDisposable
	{
		public ExpressionEditorThemeProvider(Control owner)
		{
			Theme = new ExpressionEditorPanelTheme(this);
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public ExpressionEditorPanelTheme Theme { get; set; }

		public void ApplyTheme(object theme)
		{
		}

		public void Dispose()
		{
		}
	}
}
