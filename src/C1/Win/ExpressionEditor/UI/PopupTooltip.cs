using C1.Framework;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// The editor's tooltip: error messages, item tips and argument hints, and item descriptions
	/// beside the completion list, drawn in the theme's Tooltip style.
	/// </summary>
	internal class PopupTooltip : SuperTooltip
	{
		/// <summary>Hides the tip and forgets what it showed.</summary>
		public void RemoveAll()
		{
			Hide();
			LastText = null;
		}

		/// <summary>The text of the last Show, until RemoveAll.</summary>
		public string LastText { get; private set; }

		public override void Show(string text, System.Windows.Forms.Control control, System.Drawing.Point location)
		{
			LastText = text;
			base.Show(text, control, location);
		}

		/// <summary>Takes the font and colours of a framework style; empty values keep the current ones.</summary>
		public void ApplyStyle(Style style)
		{
			if (style.Font != null)
				Font = style.Font;
			if (!style.BackColor.IsEmpty)
				BackColor = style.BackColor;
			if (!style.ForeColor.IsEmpty)
				ForeColor = style.ForeColor;
			if (!style.BorderColor.IsEmpty)
				BorderColor = style.BorderColor;
		}
	}
}
