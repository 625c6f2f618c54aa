// Stand-in for the maker's theme library (C1.Win.C1Themes): colour sources of theme values.
// Not this product's code.
using System.Drawing;

namespace C1.Win.C1Themes
{
    public abstract class ColorSource
    {
    }

    public class SolidColorSource : ColorSource
    {
        public SolidColorSource(Color color)
        {
            Color = color;
        }

        public Color Color { get; private set; }
    }

    public class PenColorSource : SolidColorSource
    {
        public PenColorSource(Color color) : base(color)
        {
        }
    }

    public class BrushColorSource : SolidColorSource
    {
        public BrushColorSource(Color color) : base(color)
        {
        }
    }

    /// <summary>The colours of a gradient or texture brush, first colour first.</summary>
    public class BrushColors
    {
        public BrushColors(params Color[] colors)
        {
            Colors = colors;
        }

        public Color[] Colors { get; private set; }
    }

    public class GradientColorSource : ColorSource
    {
        public GradientColorSource(params Color[] colors)
        {
            Brush = new BrushColors(colors);
        }

        public BrushColors Brush { get; private set; }
    }

    public class TextureColorSource : ColorSource
    {
        public TextureColorSource(params Color[] colors)
        {
            Brush = new BrushColors(colors);
        }

        public BrushColors Brush { get; private set; }
    }
}

namespace C1.Win.C1Themes.Input
{
    /// <summary>Theme classes of the input controls; this product uses none of them.</summary>
    internal static class InputThemes
    {
    }
}
