using System.ComponentModel;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Class implements style for buttons in theme.
	/// </summary>
	public class ImageButtonStyle : BaseImageButtonStyle
	{
		#region ctor

        internal ImageButtonStyle()
        {
            // These constructor values are the defaults matched by ResetPadding, ResetMargins and
            // ResetBorder; Border is 1 here and in ResetBorder, so change both together.
            Padding = Thickness.Empty;
            Margins = Thickness.Empty;
            Border = new Thickness(1);
            Corners = 1;
            // Hot and Pressed are created here so ApplyToStyle and the serialization methods can
            // use them without null checks.
            Hot = new BaseImageButtonStyle();
            Pressed = new BaseImageButtonStyle();
        }

		#endregion
		#region ** overrides

		/// <summary>
		/// Copy local style settings into a different style object.
		/// </summary>
		/// <param name="dst">Destination style object.</param>
		public override bool ApplyToStyle(Style dst)
		{
            base.ApplyToStyle(dst);

            // Margins are scaled once and reused for all three states; Padding, Border and Corners
            // are copied unscaled.
            Thickness marginsScaled = LayoutConverter.Scale(Margins);

            dst.Padding = Padding;
            dst.Margins = marginsScaled;
            dst.Border = Border;
            dst.Corners = (Corners)Corners;

            // The destination may not yet have a Hot state, so one is created before the nested
            // style writes into it.
            if (dst.Hot == null)
            {
                dst.Hot = new Style();
            }
            // The Hot sub-style is applied first and then the button's own Padding, Margins,
            // Border and Corners are forced over it, so hot and pressed buttons keep the same size
            // and outline as the normal one whatever the sub-style sets.
            Hot.ApplyToStyle(dst.Hot);
            dst.Hot.Padding = Padding;
            dst.Hot.Margins = marginsScaled;
            dst.Hot.Border = Border;
            dst.Hot.Corners = (Corners)Corners;

            if (dst.Pressed == null)
            {
                dst.Pressed = new Style();
            }
            Pressed.ApplyToStyle(dst.Pressed);
            dst.Pressed.Padding = Padding;
            dst.Pressed.Margins = marginsScaled;
            dst.Pressed.Border = Border;
            dst.Pressed.Corners = (Corners)Corners;
            return true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the thickness of the padding between the element edges and its content.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Padding", "Gets or sets the thickness of the padding between the element edges and its content.")]
		public virtual Thickness Padding
		{
			get { return (Thickness)GetProperty("Padding"); }
			set { SetProperty(value, "Padding"); }
		}

		/// <summary>
		/// Gets or sets the thickness of the margins around the element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Margins", "Gets or sets the thickness of the margins around the element.")]
		public virtual Thickness Margins
		{
			get { return (Thickness)GetProperty("Margins"); }
			set { SetProperty(value, "Margins"); }
		}

		/// <summary>
		/// Gets or sets the thickness of the border around the element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Border", "Gets or sets the thickness of the border around the element.")]
		public virtual Thickness Border
		{
			get { return (Thickness)GetProperty("Border"); }
			set { SetProperty(value, "Border"); }
		}

        /// <summary>
        /// The radii of the element corners.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Description("Style.Corners", "The radii of the element corners.")]
        public virtual int Corners
        {
            get { return (int)GetProperty("Corners"); }
            set { SetProperty(value, "Corners"); }
        }

		/// <summary>
		/// Gets or sets the style to be used when the element is hot.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("Style.Hot", "Gets or sets the style to be used when the element is hot.")]
		public BaseImageButtonStyle Hot
		{
			get { return (BaseImageButtonStyle)GetProperty("Hot"); }
			set { SetProperty(value, "Hot"); }
		}

		/// <summary>
		/// Gets or sets the style to be used when the element is pressed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("Style.Pressed", "Gets or sets the style to be used when the element is pressed.")]
		public BaseImageButtonStyle Pressed
		{
			get { return (BaseImageButtonStyle)GetProperty("Pressed"); }
			set { SetProperty(value, "Pressed"); }
		}

		#endregion

		#region ** serialization shoulds/reset

		/// <summary>
		/// Gets or sets a value indicating whether the property Padding should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializePadding()
		{
			return !IsDefaultProperty("Padding");
		}

		/// <summary>
		/// Resets the Padding property to its default value.
		/// </summary>
		internal void ResetPadding()
		{
            ResetProperty("Padding", Thickness.Empty);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property Margins should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializeMargins()
		{
			return !IsDefaultProperty("Margins");
		}

		/// <summary>
		/// Resets the Margins property to its default value.
		/// </summary>
		internal void ResetMargins()
		{
            ResetProperty("Margins", Thickness.Empty);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property Border should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializeBorder()
		{
			return !IsDefaultProperty("Border");
		}

		/// <summary>
		/// Resets the Border property to its default value.
		/// </summary>
		internal void ResetBorder()
		{
            ResetProperty("Border", new Thickness(1));
		}
        /// <summary>
        /// Gets or sets a value indicating if the corners should be persisted.
        /// </summary>
        /// <returns>True if the corners should be persisted, False otherwise.</returns>
        protected bool ShouldSerializeCorners()
        {
            return !IsDefaultProperty("Corners");
        }

        /// <summary>
        /// Resets <see cref="Corners"/> to its default value.
        /// </summary>
        protected void ResetCorners()
        {
            // Reset without an explicit value, unlike Padding, Margins and Border, so the default
            // used is whatever the base style supplies.
            ResetProperty("Corners");
        }


        /// <summary>
        /// Resets the Hot property to its default value.
        /// </summary>
        internal void ResetHot()
        {
            Hot.Reset();
        }

		/// <summary>
		/// Defines if Hot styles should be serialized.
		/// </summary>
		/// <returns>True if Hot style should be serialized.</returns>
        internal bool ShouldSerializeHot()
        {
            return !Hot.IsDefault;
        }

        /// <summary>
        /// Resets the Pressed property to its default value.
        /// </summary>
        internal void ResetPressed()
        {
            Pressed.Reset();
        }

		/// <summary>
		/// Defines if Pressed styles should be serialized.
		/// </summary>
		/// <returns>True if Pressed style should be serialized.</returns>
        internal bool ShouldSerializePressed()
        {
            return !Pressed.IsDefault;
        }

        #endregion
	}
}
