/*
 * Defines the editor's theme and its default look: coloured syntax tokens, a bordered completion
 * list and tooltips in system colours. The constructor creates the three style objects once and
 * stores them in the base class by property name. Each property reads its object back with a cast,
 * and the private setters let callers change only the objects' members.
 */
using System.ComponentModel;
using System.Drawing;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Theme of the editor: the syntax colours, the completion list (Popup) and the tooltips.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ExpressionEditorTheme : BaseTheme
	{
		internal ExpressionEditorTheme()
			: base(null, null)
		{
			Root = "C1ExpressionEditor\\C1ExpressionEditorStyles";
			SyntaxStyles = new SyntaxStyles();
			Popup = new DescriptionStyle();
			Tooltip = new TooltipStyle();
			// The style objects must exist before these lines, which set members on them rather
			// than replacing them.
			SyntaxStyles.Operator.ForeColor = Color.DarkMagenta;
			SyntaxStyles.Function.ForeColor = Color.Blue;
			SyntaxStyles.Constant.ForeColor = Color.DarkCyan;
			SyntaxStyles.Integer.ForeColor = Color.DarkOrange;
			SyntaxStyles.String.ForeColor = Color.Brown;
			SyntaxStyles.Field.ForeColor = Color.Green;
			// Only the completion list's border is set here; its other members keep their initial
			// values.
			Popup.Border = new C1.Framework.Thickness(1);
			Popup.BorderColor = SystemColors.ControlDark;
			// Tooltips take the system tooltip colours, so they follow the Windows colour scheme.
			Tooltip.BackColor = SystemColors.Info;
			Tooltip.ForeColor = SystemColors.InfoText;
			Tooltip.BorderColor = SystemColors.ControlDark;
		}

		/// <summary>Gets the colours of the expression's tokens and of the error underline.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.SyntaxStyles", "Gets the colours of the expression's tokens and of the error underline.")]
		public SyntaxStyles SyntaxStyles
		{
			// This name must match the setter's, since both refer to the same stored entry.
			get { return (SyntaxStyles)GetProperty("SyntaxStyles"); }
			private set { SetProperty(value, "SyntaxStyles"); }
		}

		/// <summary>Gets the style of the completion list.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.Popup", "Gets the style of the completion list.")]
		public DescriptionStyle Popup
		{
			get { return (DescriptionStyle)GetProperty("Popup"); }
			private set { SetProperty(value, "Popup"); }
		}

		/// <summary>Gets the style of the tooltips.</summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.Tooltip", "Gets the style of the tooltips.")]
		public TooltipStyle Tooltip
		{
			get { return (TooltipStyle)GetProperty("Tooltip"); }
			private set { SetProperty(value, "Tooltip"); }
		}
	}
}
