using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
    /// Class implements style for operands.
	/// </summary>
	public class OperandsStyle : BaseOperandsStyle
	{
		#region ctor

        internal OperandsStyle()
		{
            // The constructor values are the defaults that the Reset methods below restore;
            // Padding, Margins and Border are all Thickness.Empty here and in their Reset methods.
            Padding = Thickness.Empty;
            Margins = Thickness.Empty;
            Border = Thickness.Empty;
            Corners = 0;
            // Every nested style is created here so ApplyToStyle and the serialization methods can
            // dereference them without null checks.
            ScrollBar = new BaseScrollBarStyle();
            Items = new ItemsOperandsStyle();
            Hot = new BaseOperandsStyle();
            Pressed = new BaseOperandsStyle();
            HotPressed = new BaseOperandsStyle();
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

            // Only Margins is scaled for the display; Padding and Border set on this class are not
            // copied to dst here.
            dst.Margins = LayoutConverter.Scale(Margins);
            // The int is cast straight to the Corners type, so it must be a value that type
            // accepts.
            dst.Corners = (Corners)Corners;

            // Each state style is created on the destination on demand before the matching
            // sub-style writes into it.
            if (dst.Hot == null)
            {
                dst.Hot = new Style();
            }
            Hot.ApplyToStyle(dst.Hot);

            if (dst.Pressed == null)
            {
                dst.Pressed = new Style();
            }
            Pressed.ApplyToStyle(dst.Pressed);

            if (dst.HotPressed == null)
            {
                dst.HotPressed = new Style();
            }
            HotPressed.ApplyToStyle(dst.HotPressed);

            // Items writes into dst itself rather than a child style and only copies the expand
            // and collapse images when dst is an ExpandCollapseStyle; it runs last so nothing here
            // overwrites those images.
            Items.ApplyToStyle(dst);

            return true;
        }

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets text font of element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Font", "Gets or sets text font of element.")]
		public virtual Font Font
		{
			get { return (Font)GetProperty("Font"); }
			set { SetProperty(value, "Font"); }
		}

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
        /// Gets or sets the radii of the element corners.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [C1Description("Style.Corners", "The radii of the element corners.")]

        public virtual int Corners
        {
            get { return (int)GetProperty("Corners"); }
            set { SetProperty(value, "Corners"); }
        }


		/// <summary>
		/// Gets or sets the style to be used for items of operands.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Items", "Gets or sets the style to be used for items of operands.")]
		public virtual ItemsOperandsStyle Items
		{
			get { return (ItemsOperandsStyle)GetProperty("Items"); }
			set { SetProperty(value, "Items"); }
		}

		/// <summary>
		/// Gets or sets the style to be used when the element is hot.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("Style.Hot", "Gets or sets the style to be used when the element is hot.")]
		public BaseOperandsStyle Hot
		{
			get { return (BaseOperandsStyle)GetProperty("Hot"); }
			set { SetProperty(value, "Hot"); }
		}

		/// <summary>
		/// Gets or sets the style to be used when the element is pressed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("Style.Pressed", "Gets or sets the style to be used when the element is pressed.")]
		public BaseOperandsStyle Pressed
		{
			get { return (BaseOperandsStyle)GetProperty("Pressed"); }
			set { SetProperty(value, "Pressed"); }
		}

		/// <summary>
		/// Gets or sets the style to be used when element is hoted and pressed.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("OperandsStyle.HotPressed", "Gets or sets the style to be used when item is hot and pressed.")]
		public BaseOperandsStyle HotPressed
		{
			get { return (BaseOperandsStyle)GetProperty("HotPressed"); }
			set { SetProperty(value, "HotPressed"); }
		}

		/// <summary>
		/// Gets or sets BaseScrollBarStyle containing display attributes that determine the general appearance of the scroll bars on the screen.
		/// </summary>
		/// <remarks>
		/// The scroll bar element displays a scrollable document viewing area such as a TextBox or TreeView control content view area. 
		/// </remarks>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.ScrollBar", "Gets or sets BaseScrollBarStyle containing display attributes that determine the general appearance of the scroll bars on the screen.")]
		public BaseScrollBarStyle ScrollBar
		{
			get { return (BaseScrollBarStyle)GetProperty("ScrollBar"); }
			private set { SetProperty(value, "ScrollBar"); }
		}

		#endregion

		#region ** serialization shoulds/reset

		/// <summary>
		/// Gets or sets a value indicating whether the property Font should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializeFont()
		{
			return !IsDefaultProperty("Font");
		}

		/// <summary>
		/// Resets the Font property to its default value.
		/// </summary>
		internal void ResetFont()
		{
            // The reset font is the system default font, so the reset value follows the machine's
            // settings.
            ResetProperty("Font", SystemFonts.DefaultFont);
		}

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
            ResetProperty("Border", Thickness.Empty);
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property Items should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		protected bool ShouldSerializeItems()
		{
			return !Items.IsDefault;
		}

		/// <summary>
		/// Resets the Items property to its default value.
		/// </summary>
		protected void ResetItems()
		{
			Items.Reset();
		}

		/// <summary>
		/// Gets or sets a value indicating whether the property Hot should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializeHot()
		{
			return !Hot.IsDefault;
		}

        /// <summary>
        /// Resets the Hot property to its default value.
        /// </summary>
        internal void ResetHot()
        {
            Hot.Reset();
        }

		/// <summary>
		/// Gets or sets a value indicating whether the property Pressed should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializePressed()
		{
			return !Pressed.IsDefault;
		}

        /// <summary>
        /// Resets the Press property to its default value.
        /// </summary>
        internal void ResetPressed()
        {
            Pressed.Reset();
        }

		/// <summary>
		/// Gets or sets a value indicating whether the property HotPressed should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		internal bool ShouldSerializeHotPressed()
		{
			return !HotPressed.IsDefault;
		}

        /// <summary>
        /// Resets the HotPress property to its default value.
        /// </summary>
        internal void ResetHotPressed()
        {
            HotPressed.Reset();
        }

		/// <summary>
		/// Gets or sets a value indicating whether the property should be persisted.
		/// </summary>
		/// <returns>True if property should be persisted, False otherwise.</returns>
		protected bool ShouldSerializeScrollBar()
		{
			return !ScrollBar.IsDefault;
		}

		/// <summary>
		/// Resets the property to its default value.
		/// </summary>
		protected void ResetScrollBar()
		{
			ScrollBar.Reset();
		}

        /// <summary>
        /// Reset without an explicit value, so the default corners come from the base style.
        /// </summary>
        protected bool ShouldSerializeCorners()
        {
            return !IsDefaultProperty("Corners");
        }

        protected void ResetCorners()
        {
            ResetProperty("Corners");
        }

		#endregion
	}
}
