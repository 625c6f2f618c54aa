using System.Drawing;
using System.Reflection;
using C1.Win.C1Themes;
using C1.Win.C1Themes.Shared;

namespace C1.Win.ExpressionEditor.UI
{
	/// <summary>
	/// Takes a theme object's values onto a style tree: each colour and font property of a style
	/// reads the path of the style joined with the property's name ("Background" for BackColor).
	/// </summary>
	internal static class ThemeValues
	{
		public static void Apply(C1.Win.C1Themes.BaseStyle style, ThemeReader reader, string path)
		{
			foreach (PropertyInfo p in style.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
			{
				if (p.GetIndexParameters().Length > 0)
					continue;
				string key = path + "\\" + (p.Name == "BackColor" ? "Background" : p.Name);
				if (typeof(C1.Win.C1Themes.BaseStyle).IsAssignableFrom(p.PropertyType))
				{
					var nested = p.GetValue(style, null) as C1.Win.C1Themes.BaseStyle;
					if (nested != null)
						Apply(nested, reader, path + "\\" + p.Name);
				}
				else if (p.PropertyType == typeof(Color) && p.CanWrite)
				{
					ColorSource source = ThemeLookup.GetValue(reader, key, null);
					if (source == null)
						continue;
					if (p.Name == "BackColor" && !(source is SolidColorSource))
						style.BackBrushProvider = new BackBrushProvider(source, BaseStyle.GetDisplayColor(source));
					else
						p.SetValue(style, BaseStyle.GetDisplayColor(source), null);
				}
				else if (p.PropertyType == typeof(Font) && p.CanWrite && reader.HasValue(key))
					p.SetValue(style, reader.GetFont(key), null);
			}
		}
	}
}
