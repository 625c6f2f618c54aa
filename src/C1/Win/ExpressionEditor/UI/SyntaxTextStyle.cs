/*
 * Holds the foreground and background colors for one kind of syntax token, stored by name in the
 * base style's property store, with a ShouldSerialize/Reset pair for each color. The background
 * can come from a brush provider instead of the stored value, and a shared static Empty instance
 * sets both colors to Color.Empty.
 */
using System.ComponentModel;
using System.Drawing;
using C1.Framework;
using C1.Win.ExpressionEditor.Localization;
using C1.Win.C1Themes;

namespace C1.Win.ExpressionEditor.UI
{
    /// <summary>
    /// Style which describes syntax text.
    /// </summary>
    public class SyntaxTextStyle : BaseStyle
    {
        /// <summary>
        /// Defaults are black text on Color.Empty; the Reset methods below restore these same
        /// values.
        /// </summary>
        internal SyntaxTextStyle()
        {
            ForeColor = Color.Black;
            BackColor = Color.Empty;
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the <see cref="Color"/> to paint the text.
        /// </summary>
        [DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [C1Description("Style.ForeColor", "Gets or sets the System.Drawing.Color used to paint the text.")]
        public Color ForeColor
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

        /// <summary>
        /// Gets or sets the <see cref="Color"/> to paint the background. 
        /// </summary>
        [DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Visible)]
        [C1Description("Style.BackColor", "Gets or sets the System.Drawing.Color used to paint the background.")]
        public Color BackColor
        {
            get
            {
                // A non-null BackBrushProvider takes precedence over the stored value. Example:
                // with a provider whose BackColor is white, the getter returns white even if the
                // store holds Color.Empty.
                if (BackBrushProvider != null)
                    return BackBrushProvider.BackColor;
                return (Color)GetProperty("BackColor");
            }
            set
            {
                // Clearing the provider first makes the assigned color the one the getter returns
                // afterward; otherwise the provider would keep overriding it.
                BackBrushProvider = null;
                SetProperty(value, "BackColor");
            }
        }
        internal bool ShouldSerializeBackColor()
        {
            // Checks only the stored value, so a color supplied through BackBrushProvider does not
            // by itself cause this property to be persisted.
            return !IsDefaultProperty("BackColor");
        }
        internal void ResetBackColor()
        {
            ResetProperty("BackColor", Color.Empty);
        }

        /// <summary>
        /// Gets empty SyntaxTextStyle object.
        /// </summary>
        [C1Description("SyntaxTextStyle.Empty", "Gets empty SyntaxTextStyle object.")]
        [StyledPropertyCollection.ExcludeFromStyledProperty()]
        public static SyntaxTextStyle Empty { get; } = new SyntaxTextStyle()
        {
            ForeColor = Color.Empty,
            BackColor = Color.Empty
        };

        #endregion
    }
}
