using System.ComponentModel;
using C1.Framework;
using C1.Win.C1Themes;

namespace C1.Win.ExpressionEditor.UI
{
    /// <summary>
    /// Class implements style for tooltip.
    /// </summary>
    public class TooltipStyle : BaseTextStyle
    {
        #region Properties

        /// <summary>
        /// Gets or sets the thickness of the margins around the element.
        /// </summary>
        /// <value>
        /// The <see cref="C1.Framework.Thickness"/> value that holds the thickness of the margins around the element. 
        /// </value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override Thickness Margins
        {
            // Overridden only to hide Margins from the property grid and designer serialization;
            // the value is still stored by the base style.
            get { return base.Margins; }
            set { base.Margins = value; }
        }

        #endregion


    }
}
