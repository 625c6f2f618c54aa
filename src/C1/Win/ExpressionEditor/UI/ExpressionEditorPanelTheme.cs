using System.ComponentModel;
using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.C1Themes.Input;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
    /// Theme for ExpressionEditorPanel.
	/// </summary>
	public class ExpressionEditorPanelTheme : BaseTheme
	{
		#region Constructors

        internal ExpressionEditorPanelTheme(ExpressionEditorThemeProvider provider)
            : base(provider, null)
		{
			// Root is the path under which this theme's styles are grouped.
			Root = "C1ExpressionEditor\\C1ExpressionEditorPanelStyles";
            // All four sub-styles are created before any copy so the getters never return null and
            // the serialization methods can dereference them.
            this.ImageButton = new ImageButtonStyle();
			this.ButtonPanel = new ButtonPanelStyle();
			this.Description = new DescriptionStyle();
            this.Operands = new OperandsStyle();
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="ExpressionEditorPanelTheme"/> class.
        /// </summary>
        /// <param name="prototype">The prototype.</param>
        public ExpressionEditorPanelTheme(ExpressionEditorPanelTheme prototype)
            : this((ExpressionEditorThemeProvider)prototype.ThemeProvider)
		{
			// Copying after the chained constructor overwrites the freshly created defaults with
			// the prototype's values.
			this.Copy(prototype);
        }

		#endregion

		#region Properties

		/// <summary>
        /// Gets style contains display attributes that determine the appearance of ImageButton on the screen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.ImageButton", "Gets style contains display attributes that determine the appearance of ImageButton on the screen.")]
		public ImageButtonStyle ImageButton
		{
			get { return (ImageButtonStyle)GetProperty("ImageButton"); }
			set { SetProperty(value, "ImageButton"); }
		}

		/// <summary>
        /// Gets or sets style contains display attributes that determine the appearance of button panel element on the screen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.ButtonPanel", "Gets or sets style contains display attributes that determine the appearance of button panel element on the screen.")]
		public ButtonPanelStyle ButtonPanel
		{
			get { return (ButtonPanelStyle)GetProperty("ButtonPanel"); }
			set { SetProperty(value, "ButtonPanel"); }
		}

		/// <summary>
        /// Gets or sets style contains display attributes that determine the appearance of description element on the screen.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[C1Description("ExpressionEditorTheme.Description", "Gets or sets style contains display attributes that determine the appearance of description element on the screen.")]
		public DescriptionStyle Description
		{
			get { return (DescriptionStyle)GetProperty("Description"); }
			set { SetProperty(value, "Description"); }
		}

        /// <summary>
        /// Gets or sets style contains display attributes that determine the appearance of operands panel element on the screen.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [C1Description("ExpressionEditorTheme.Operands", "Gets or sets style contains display attributes that determine the appearance of operands panel element on the screen.")]
        public OperandsStyle Operands
        {
            get { return (OperandsStyle)GetProperty("Operands"); }
            set { SetProperty(value, "Operands"); }
        }

		#endregion

		#region ** serialization shoudls/reset

		/// <summary>
		/// Serialized only when the nested style differs from its defaults, keeping designer code
		/// free of unchanged settings.
		/// </summary>
		internal bool ShouldSerializeImageButton()
		{
			return !ImageButton.IsDefault;
		}

		internal void ResetImageButton()
		{
			ImageButton.Reset();
		}

		internal bool ShouldSerializeButtonPanel()
		{
			return !ButtonPanel.IsDefault;
		}

		internal void ResetButtonPanel()
		{
			ButtonPanel.Reset();
		}

		internal bool ShouldSerializeDescription()
		{
			return !Description.IsDefault;
		}

		internal void ResetDescription()
		{
			Description.Reset();
		}

        internal bool ShouldSerializeOperands()
        {
            return !Operands.IsDefault;
        }

        internal void ResetOperands()
        {
            Operands.Reset();
        }

		#endregion
	}
}
