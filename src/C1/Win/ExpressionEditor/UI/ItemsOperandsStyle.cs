using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
    public class ItemsOperandsStyle : BasePropStyle
    {
        /// <summary>
        /// Items start with square corners; this value is the default the base style compares
        /// against.
        /// </summary>
        internal ItemsOperandsStyle()
        {
            Corners = 0;
        }

		#region **overrides

		/// <summary>
		/// Copy local style settings into a different style object.
		/// </summary>
		/// <param name="dst">Destination style object.</param>
		public override bool ApplyToStyle(Style dst)
		{
			// Only an ExpandCollapseStyle can carry the images; for any other destination nothing
			// is copied and the method still returns true.
			if (dst is ExpandCollapseStyle) // Operands Item
			{
				// Expand/Collapse
			    ExpandCollapseStyle itemsStyle = (ExpandCollapseStyle)dst;
                // Images are assigned by reference, not cloned, so the destination shares the same
                // Image objects.
                itemsStyle.Collapse = Collapse;
                itemsStyle.Expand = Expand;
			}
            return true;
        }

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets image for Collapse image-button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Items.Collapse", "Image for Collapse button.")]
		public Image Collapse
		{
			get { return (Image)GetProperty("Collapse"); }
			set { SetProperty(value, "Collapse"); }
		}

		/// <summary>
		/// Gets or sets image for Expand image-button.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Items.Expand", "Image for Expand button.")]
		public Image Expand
		{
			get { return (Image)GetProperty("Expand"); }
			set { SetProperty(value, "Expand"); }
		}

		#endregion

		#region ** serialization shoulds/reset
		/// <summary>
		/// Gets or sets a value indicating whether the property Collapse should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		protected bool ShouldSerializeCollapse()
		{
			return !IsDefaultProperty("Collapse");
		}

		/// <summary>
		/// Resets the Collapse property to its default value.
		/// </summary>
		protected void ResetCollapse()
		{
			// Reset without an explicit value, so the default image is whatever the base style
			// supplies, which may be null.
			ResetProperty("Collapse");
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property Expand should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		protected bool ShouldSerializeExpand()
		{
			return !IsDefaultProperty("Expand");
		}

		/// <summary>
		/// Resets the Expand property to its default value.
		/// </summary>
		protected void ResetExpand()
		{
			ResetProperty("Expand");
		}

        #endregion
    }
}
