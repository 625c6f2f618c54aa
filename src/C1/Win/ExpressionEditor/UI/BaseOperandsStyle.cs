using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
    /// <summary>
    /// Operand list states never wrap their text.
    /// </summary>
    public class BaseOperandsStyle : BaseItemStyle
    {
        #region Methods

        /// <summary>
        /// Copy local style settings into a different style object.
        /// </summary>
        /// <param name="dst">Destination style object.</param>
        public override bool ApplyToStyle(Style dst)
        {
            base.ApplyToStyle(dst);

            // Set after the base copy so it always overrides any inherited wrapping setting.
            dst.WordWrap = false;

            return true;
        }


        #endregion
    }
}
