using C1.Framework;
using C1.Win.C1Themes;
using C1.Win.ExpressionEditor.Localization;

namespace C1.Win.ExpressionEditor.UI
{
    /// <summary>
    /// Image button states never wrap their text.
    /// </summary>
    public class BaseImageButtonStyle : BaseItemStyle
    {
        #region Methods

        /// <summary>
        /// Copy local style settings into a different style object.
        /// </summary>
        /// <param name="dst">Destination style object.</param>
        public override bool ApplyToStyle(Style dst)
        {
            base.ApplyToStyle(dst);

            // Forced after the base copy so no base setting can turn wrapping back on.
            dst.WordWrap = false;

            return true;
        }


        #endregion
    }
}
