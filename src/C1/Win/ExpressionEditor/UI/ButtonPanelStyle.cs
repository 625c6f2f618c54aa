using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Provides style for ButtonPanel element.
	/// </summary>
	public class ButtonPanelStyle : BasePropStyle
	{
        internal ButtonPanelStyle()
		{
			// These constructor values are the defaults; ResetHorizontalAlignment restores
			// Alignment.Right to match.
			HorizontalAlignment = Alignment.Right;
			Corners = 1;
		}

		#region ** overrides

		/// <summary>
		/// Copy local style settings into a different style object.
		/// </summary>
		/// <param name="dst">Destination style object.</param>
		public override bool ApplyToStyle(Style dst)
		{
            base.ApplyToStyle(dst);

            // Spacing between child buttons is fixed at 10 horizontal units, scaled for the
            // display, and is not a settable property; for example at 150 percent scaling it would
            // become 15.
            dst.ChildSpacing = LayoutConverter.Scale(new Size(10, 0));
            return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets how elements should be aligned in the horizontal direction.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.HorizontalAlignment", "Gets or sets how elements should be aligned in the horizontal direction.")]
		public virtual Alignment HorizontalAlignment
		{
			get { return (Alignment)GetProperty("HorizontalAlignment"); }
			set { SetProperty(value, "HorizontalAlignment"); }
		}

		#endregion

		#region **serialization shoudls/reset

		internal bool ShouldSerializeHorizontalAlignment()
		{
			return !IsDefaultProperty("HorizontalAlignment");
		}

		internal void ResetHorizontalAlignment()
		{
			ResetProperty("HorizontalAlignment", Alignment.Right);
		}

        #endregion
	}
}
