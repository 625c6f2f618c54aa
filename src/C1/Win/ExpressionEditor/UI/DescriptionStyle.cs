using System.ComponentModel;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
    /// Class implements style for description block.
	/// </summary>
	public class DescriptionStyle : BaseTextStyle
	{
		#region ctor

        internal DescriptionStyle()
		{
			// Created up front so ShouldSerializeScrollBar and ResetScrollBar can dereference
			// ScrollBar without a null check; the setter is private so the instance is never
			// swapped.
			ScrollBar = new BaseScrollBarStyle();
		}

		#endregion

		#region Properties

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

		#endregion
	}
}
