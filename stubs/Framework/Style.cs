// Stand-in for the maker's element framework (C1.Framework): layout values and the style of an
// element. Not this product's code.
using System;
using System.Drawing;

namespace C1.Framework
{
    /// <summary>Widths of the four sides of a box.</summary>
    public struct Thickness : IEquatable<Thickness>
    {
        public static readonly Thickness Empty = new Thickness(0);

        public Thickness(int all) : this(all, all, all, all)
        {
        }

        public Thickness(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public int Left { get; set; }
        public int Top { get; set; }
        public int Right { get; set; }
        public int Bottom { get; set; }
        public int Horizontal => Left + Right;
        public int Vertical => Top + Bottom;

        public Rectangle Deflate(Rectangle r)
        {
            return new Rectangle(r.X + Left, r.Y + Top, Math.Max(0, r.Width - Horizontal), Math.Max(0, r.Height - Vertical));
        }

        public bool Equals(Thickness other) => Left == other.Left && Top == other.Top && Right == other.Right && Bottom == other.Bottom;
        public override bool Equals(object obj) => obj is Thickness && Equals((Thickness)obj);
        public override int GetHashCode() => Left ^ (Top << 8) ^ (Right << 16) ^ (Bottom << 24);
        public static bool operator ==(Thickness a, Thickness b) => a.Equals(b);
        public static bool operator !=(Thickness a, Thickness b) => !a.Equals(b);
    }

    /// <summary>The radius of rounded corners.</summary>
    public struct Corners : IEquatable<Corners>
    {
        public static readonly Corners Empty = new Corners();

        public int Radius { get; private set; }

        public static explicit operator Corners(int radius) => new Corners { Radius = radius };
        public bool Equals(Corners other) => Radius == other.Radius;
        public override bool Equals(object obj) => obj is Corners && Equals((Corners)obj);
        public override int GetHashCode() => Radius;
        public static bool operator ==(Corners a, Corners b) => a.Radius == b.Radius;
        public static bool operator !=(Corners a, Corners b) => a.Radius != b.Radius;
    }

    public enum Alignment
    {
        Left,
        Center,
        Right
    }

    public enum AutoSizeElement
    {
        None,
        Width,
        Height,
        Both
    }

    /// <summary>Scales layout values from 96 dpi to the screen's.</summary>
    public static class LayoutConverter
    {
        static float s_factor;

        static float Factor
        {
            get
            {
                if (s_factor == 0)
                {
                    using (var bmp = new Bitmap(1, 1))
                    using (Graphics g = Graphics.FromImage(bmp))
                        s_factor = g.DpiX > 0 ? g.DpiX / 96f : 1f;
                }
                return s_factor;
            }
        }

        static int Scale(int v) => (int)Math.Round(v * Factor);

        public static Thickness Scale(Thickness t) => new Thickness(Scale(t.Left), Scale(t.Top), Scale(t.Right), Scale(t.Bottom));

        public static Size Scale(Size s) => new Size(Scale(s.Width), Scale(s.Height));

        /// <summary>A theme thickness as a framework thickness, scaled to the screen.</summary>
        public static Thickness ThicknessCast(Thickness t) => Scale(t);
    }

    /// <summary>Declares a styled property and its default value.</summary>
    public class StyledPropertyInfo
    {
        public StyledPropertyInfo(string name, object defaultValue)
        {
            Name = name;
            DefaultValue = defaultValue;
        }

        public string Name { get; private set; }
        public object DefaultValue { get; private set; }
    }

    public static class StyledPropertyCollection
    {
        /// <summary>Marks a property that is not a styled value of its style.</summary>
        [AttributeUsage(AttributeTargets.Property)]
        public class ExcludeFromStyledPropertyAttribute : Attribute
        {
        }
    }

    /// <summary>How an element looks; empty colours and a null font are inherited from the parent.</summary>
    public class Style
    {
        Thickness _padding, _margins, _border;
        Corners _corners;
        bool _wordWrap = true;
        Size _childSpacing;
        Color _backColor, _foreColor, _borderColor;
        Font _font;
        Alignment _horizontalAlignment;
        Style _hot, _pressed, _hotPressed;

        public event EventHandler StyleChanged;

        protected virtual void OnStyleChanged(EventArgs e)
        {
            StyleChanged?.Invoke(this, e);
        }

        void Set<T>(ref T field, T value)
        {
            if (!Equals(field, value))
            {
                field = value;
                OnStyleChanged(EventArgs.Empty);
            }
        }

        public Thickness Padding { get => _padding; set => Set(ref _padding, value); }
        public Thickness Margins { get => _margins; set => Set(ref _margins, value); }
        public Thickness Border { get => _border; set => Set(ref _border, value); }
        public Corners Corners { get => _corners; set => Set(ref _corners, value); }
        public bool WordWrap { get => _wordWrap; set => Set(ref _wordWrap, value); }
        public Size ChildSpacing { get => _childSpacing; set => Set(ref _childSpacing, value); }
        public Color BackColor { get => _backColor; set => Set(ref _backColor, value); }
        public Color ForeColor { get => _foreColor; set => Set(ref _foreColor, value); }
        public Color BorderColor { get => _borderColor; set => Set(ref _borderColor, value); }
        public Font Font { get => _font; set => Set(ref _font, value); }
        public Alignment HorizontalAlignment { get => _horizontalAlignment; set => Set(ref _horizontalAlignment, value); }
        public Style Hot { get => _hot; set => Set(ref _hot, value); }
        public Style Pressed { get => _pressed; set => Set(ref _pressed, value); }
        public Style HotPressed { get => _hotPressed; set => Set(ref _hotPressed, value); }
    }
}
