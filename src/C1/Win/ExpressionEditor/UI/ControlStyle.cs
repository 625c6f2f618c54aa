/*
 * Defines the abstract style classes behind the expression editor's popup elements. BaseStyle
 * supplies a helper that reduces any color source to one color. BasePropStyle adds padding,
 * margins, back color, border and corner settings, BaseItemStyle adds item colors, and
 * BaseTextStyle extends BasePropStyle with a font and a text color. Property values are kept by
 * name in the inherited property store through GetProperty and SetProperty, so each getter casts
 * the stored object back to its type. Each property is paired with ShouldSerializeX and ResetX
 * methods, the naming pattern the WinForms designer and property grid find by reflection to decide
 * what to persist and what Reset restores.
 */
using System.Drawing;
using System.ComponentModel;
using C1.Framework;
using System.Drawing.Drawing2D;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	#region BaseStyle
	/// <summary>
	/// The base-style class of the elements in the Popup area.
	/// It contains information of the basic color of the elements' frame and background.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public abstract class BaseStyle : BaseC1FrameworkStyle
	{
		internal BaseStyle()
		{
		}
		/// <summary>
		/// Passes a null first argument and the style's property descriptions on to the framework
		/// base constructor.
		/// </summary>
		internal BaseStyle(params StyledPropertyInfo[] styledPropertiesInfo)
			: base(null, styledPropertiesInfo)
		{
		}
		/// <summary>
		/// Solid, pen and brush sources give their own color, while gradient and texture sources
		/// give the first entry of their brush's color list. Anything else, including a null
		/// provider, fails every type test and falls back to SystemColors.Control.
		/// </summary>
		internal static Color GetDisplayColor(ColorSource provider)
		{
			if (provider is SolidColorSource)
				return ((SolidColorSource)provider).Color;
			if (provider is PenColorSource)
				return ((PenColorSource)provider).Color;
			if (provider is BrushColorSource)
				return ((BrushColorSource)provider).Color;
			if (provider is GradientColorSource)
				return ((GradientColorSource)provider).Brush.Colors[0];
			if (provider is TextureColorSource)
				return ((TextureColorSource)provider).Brush.Colors[0];
			
			return System.Drawing.SystemColors.Control;
		}
	}
	#endregion
	#region BasePropStyle
	/// <summary>
	/// The base-style class of the elements in the Popup area.
	/// It contains information of the basic color of the elements' frame and background.
	/// </summary>
	public abstract class BasePropStyle : BaseStyle
	{
		/// <summary>
		/// Seeds each property so the store holds a value before the first read: padding, margins
		/// and border start empty, the back color white, the border color black and the corner
		/// radius zero. The ResetX methods below restore the same values wherever they pass one.
		/// </summary>
		internal BasePropStyle()
		{
			Padding = Thickness.Empty;
			Margins = Thickness.Empty;
			BackColor = Color.White;
			Border = Thickness.Empty;
			BorderColor = Color.Black;
			Corners = 0;
		}
		#region Public

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Padding", "Gets or sets the thickness of the padding between the element edges and its content.")]
		public virtual Thickness Padding
		{
			// The cast unboxes the stored object, so whatever is stored under this name must be a
			// Thickness.
			get { return (Thickness)GetProperty("Padding"); }
			set { SetProperty(value, "Padding"); }
		}
		/// <summary>
		/// The designer writes Padding only when the stored value differs from the registered
		/// default.
		/// </summary>
		internal bool ShouldSerializePadding()
		{
			return !IsDefaultProperty("Padding");
		}
		internal void ResetPadding()
		{
			ResetProperty("Padding", Thickness.Empty);
		}
		[C1Description("Style.Margins", "Gets or sets the thickness of the margins around the element.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Thickness Margins
		{
			get { return (Thickness)GetProperty("Margins"); }
			set { SetProperty(value, "Margins"); }
		}
		internal bool ShouldSerializeMargins()
		{
			return !IsDefaultProperty("Margins");
		}
		internal void ResetMargins()
		{
			ResetProperty("Margins", Thickness.Empty);
		}

		/// <summary>
		/// Gets/sets the System.Drawing.Color used to paint the background.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.BackColor", "Gets or sets the System.Drawing.Color used to paint the background.")]
		public virtual System.Drawing.Color BackColor
		{
			get
			{
				// An attached brush provider overrides the stored value, so reading BackColor
				// reports the provider's color rather than the last color assigned.
				if (BackBrushProvider != null)
					return BackBrushProvider.BackColor;
					
				return (Color)GetProperty("BackColor");
			}
			set
			{
				// The provider must be cleared first; otherwise the getter would keep returning
				// the provider's color and the new value would never be seen.
				BackBrushProvider = null;
				SetProperty(value, "BackColor");
			}
		}
		internal bool ShouldSerializeBackColor()
		{
			return !IsDefaultProperty("BackColor");
		}
		internal void ResetBackColor()
		{
			ResetProperty("BackColor", Color.White);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Border", "Gets or sets the thickness of the border around the element.")]
		public virtual Thickness Border
		{
			get { return (Thickness)GetProperty("Border"); }
			set { SetProperty(value, "Border"); }
		}

		internal bool ShouldSerializeBorder()
		{
			return !IsDefaultProperty("Border");
		}
		internal void ResetBorder()
		{
			ResetProperty("Border", Thickness.Empty);
		}

		/// <summary>
		/// Gets/sets the System.Drawing.Color used to draw the border around the element.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.BorderColor", "Gets or sets the System.Drawing.Color used to draw the border around the element.")]
		public virtual Color BorderColor
		{
			get { return (Color)GetProperty("BorderColor"); }
			set { SetProperty(value, "BorderColor"); }
		}
		internal bool ShouldSerializeBorderColor()
		{
			return !IsDefaultProperty("BorderColor");
		}
		internal void ResetBorderColor()
		{
			ResetProperty("BorderColor", Color.Black);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Corners", "The radii of the element corners.")]
		public virtual int Corners
		{
			// A single radius is shared by all four corners; the popup window doubles it to get
			// the arc size when it builds its rounded region.
			get { return (int)GetProperty("Corners"); }
			set { SetProperty(value, "Corners"); }
		}
		protected bool ShouldSerializeCorners()
		{
			return !IsDefaultProperty("Corners");
		}
		protected void ResetCorners()
		{
			ResetProperty("Corners");
		}
		#endregion

		#region ApplyToStyle
		/// <summary>
		/// Lets the base apply its part first, then converts Padding and Margins with
		/// LayoutConverter.ThicknessCast into the destination style's layout type, and always
		/// reports success.
		/// </summary>
		public override bool ApplyToStyle(C1.Framework.Style dst)
		{
			base.ApplyToStyle(dst);

			dst.Padding = LayoutConverter.ThicknessCast(Padding);
			dst.Margins = LayoutConverter.ThicknessCast(Margins);
			return true;
		}
		#endregion
	}
	#endregion
	#region BaseItemStyle
	/// <summary>
	/// The base-style class of the elements in the Popup area.
	/// It contains information of the basic color of the elements' frame and background.
	/// </summary>
	public abstract class BaseItemStyle : BaseStyle
	{
		/// <summary>
		/// Starts with a white background and black text and border.
		/// </summary>
		internal BaseItemStyle()
		{
			BackColor = Color.White;
			ForeColor = Color.Black;
			BorderColor = Color.Black;
		}
		/// <summary>
		/// Unlike the parameterless constructor, this one starts BackColor as Color.Empty, so the
		/// background is unset rather than white.
		/// </summary>
		internal BaseItemStyle(params StyledPropertyInfo[] styledPropertiesInfo) :
			base(styledPropertiesInfo)
		{
			BackColor = Color.Empty;
			BorderColor = Color.Black;
			ForeColor = Color.Black;
		}
		#region Public
		/// <summary>
		/// Gets/sets the System.Drawing.Color used to paint the background.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.BackColor", "Gets or sets the System.Drawing.Color used to paint the background.")]
		public virtual Color BackColor
		{
			get
			{
				// The same precedence as in BasePropStyle applies: a brush provider's color wins
				// over the stored value, and the setter clears the provider.
				if (BackBrushProvider != null)
					return BackBrushProvider.BackColor;

				return (Color)GetProperty("BackColor");
			}
			set
			{
				BackBrushProvider = null;
				SetProperty(value, "BackColor");
			}
		}
		internal bool ShouldSerializeBackColor()
		{
			return !IsDefaultProperty("BackColor");
		}
		internal void ResetBackColor()
		{
			// No explicit value is passed, so the value restored is whatever default the property
			// store registers for BackColor.
			ResetProperty("BackColor");
		}


		/// <summary>
		/// Gets/sets the System.Drawing.Color used to paint the text.
		/// </summary>
		[C1Description("Style.ForeColor", "Gets or sets the System.Drawing.Color used to paint the text.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Color ForeColor
		{
			get { return (Color)GetProperty("ForeColor"); }
			set { SetProperty(value, "ForeColor"); }
		}
		internal bool ShouldSerializeForeColor()
		{
			return !IsDefaultProperty("ForeColor");
		}
		internal void ResetForeColor()
		{
			ResetProperty("ForeColor");
		}

		/// <summary>
		/// Gets/sets the System.Drawing.Color used to draw the border around the element.
		/// </summary>
		[C1Description("Style.BorderColor", "Gets or sets the System.Drawing.Color used to draw the border around the element.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public virtual Color BorderColor
		{
			get { return (Color)GetProperty("BorderColor"); }
			set { SetProperty(value, "BorderColor"); }
		}
		internal bool ShouldSerializeBorderColor()
		{
			return !IsDefaultProperty("BorderColor");
		}
		internal void ResetBorderColor()
		{
			ResetProperty("BorderColor");
		}
		#endregion
	}
	#endregion
	#region BaseTextStyle
	/// <summary>
	/// The base-style class of the elements which will draw texts in the Popup area.
	/// It contains information need to draw the text of the element.
	/// </summary>
	public abstract class BaseTextStyle : BasePropStyle
	{
		internal BaseTextStyle()
		{
			// Only the text color is seeded here; Font isn't set by this constructor, while
			// ResetFont restores SystemFonts.DefaultFont.
			ForeColor = Color.Black;
		}

		#region Public
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.Font", "Gets or sets text font of element.")]
		public virtual Font Font
		{
			get { return (Font)GetProperty("Font"); }
			set { SetProperty(value, "Font"); }
		}
		internal bool ShouldSerializeFont()
		{
			return !IsDefaultProperty("Font");
		}
		internal void ResetFont()
		{
			ResetProperty("Font", SystemFonts.DefaultFont);
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[C1Description("Style.ForeColor", "Gets or sets the System.Drawing.Color used to paint the text.")]
		public virtual Color ForeColor
		{
			get { return (Color)GetProperty("ForeColor"); }
			set { SetProperty(value, "ForeColor"); }
		}
		internal bool ShouldSerializeForeColor()
		{
			return !IsDefaultProperty("ForeColor");
		}
		internal void ResetForeColor()
		{
			ResetProperty("ForeColor", Color.Black);
		}
		#endregion
	}
	#endregion
}
