// Stand-in for the maker's theme library (C1.Win.C1Themes.Shared): the theme object handed to
// ThemeChanged, and the reader that looks values up in it by path. Not this product's code.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win.C1Themes.Shared
{
    /// <summary>A control that follows a theme.</summary>
    public interface IC1ThemeControl
    {
        void ThemeChanged(object newTheme);
    }

    /// <summary>
    /// A theme: values (ColorSource, Color, Font, int...) held by path, such as
    /// "BaseThemeProperties\DefaultFont" or "Button\Background".
    /// </summary>
    public class ThemeData
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public object this[string path]
        {
            get
            {
                object value;
                return _values.TryGetValue(path, out value) ? value : null;
            }
            set { _values[path] = value; }
        }
    }

    /// <summary>Reads the values of a theme object.</summary>
    public class ThemeReader
    {
        readonly ThemeData _theme;

        public ThemeReader(object theme)
        {
            _theme = theme as ThemeData ?? new ThemeData();
        }

        public bool HasValue(string path)
        {
            return _theme[path] != null;
        }

        public object GetValue(string path)
        {
            return _theme[path];
        }

        public Font GetFont(string path)
        {
            return _theme[path] as Font;
        }

        /// <summary>
        /// Gives a standard control the theme's default font and the colours kept under its type
        /// name ("Button\Background", "Button\Foreground"), else under "BaseThemeProperties";
        /// what the theme lacks returns to the control's default.
        /// </summary>
        public void ApplyThemeToObject(Control control)
        {
            control.ResetFont();
            control.ResetBackColor();
            control.ResetForeColor();
            Font font = GetFont("BaseThemeProperties\\DefaultFont");
            if (font != null)
                control.Font = font;
            string type = control.GetType().Name;
            ColorSource back = ThemeLookup.GetValue(this, type + "\\Background", ThemeLookup.GetValue(this, "BaseThemeProperties\\Background", null));
            ColorSource fore = ThemeLookup.GetValue(this, type + "\\Foreground", ThemeLookup.GetValue(this, "BaseThemeProperties\\Foreground", null));
            if (back is SolidColorSource)
                control.BackColor = ((SolidColorSource)back).Color;
            else if (back is GradientColorSource)
                control.BackColor = ((GradientColorSource)back).Brush.Colors[0];
            if (fore is SolidColorSource)
                control.ForeColor = ((SolidColorSource)fore).Color;
        }
    }

    public static class ThemeLookup
    {
        /// <summary>The colour source at path (a plain Color is taken as a solid one), else defaultValue.</summary>
        public static ColorSource GetValue(ThemeReader reader, string path, ColorSource defaultValue)
        {
            object value = reader == null ? null : reader.GetValue(path);
            if (value is Color)
                return new SolidColorSource((Color)value);
            return value as ColorSource ?? defaultValue;
        }
    }
}
