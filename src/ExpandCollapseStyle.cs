using System;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;

/// <summary>
/// Provides style for OperandsStyle element.
/// </summary>
internal class ExpandCollapseStyle : Style
{
    #region Fields

    Image _expand;
    Image _collapse;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the expand image for the element.
    /// </summary>
    [Category("Image")]
    [Description("Gets or sets the expand image for the element.")]
    public Image Expand
    {
        get { return _expand; }
        set
        {
            // Reference comparison: assigning the same Image again raises no StyleChanged, but an
            // equal-looking different instance does.
            if (_expand != value)
            {
                _expand = value;
                // Raised only on an actual change so listeners repaint once per new image.
                OnStyleChanged(EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Gets or sets the collapse image for the element.
    /// </summary>
    [Category("Image")]
    [Description("Gets or sets the collapse image for the element.")]
    public Image Collapse
    {
        get { return _collapse; }
        set
        {
            if (_collapse != value)
            {
                _collapse = value;
                OnStyleChanged(EventArgs.Empty);
            }
        }
    }

    #endregion
}
