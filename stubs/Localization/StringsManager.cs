// Stand-in for the maker's shared localization library (C1.Win.Localization); not this product's code.
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;

namespace C1.Win.Localization
{
    /// <summary>
    /// Looks strings up in the ResourceManager of the strings class that declares the property
    /// (its static ResourceManager property), by the property's name; the given text is the fallback.
    /// </summary>
    public static class StringsManager
    {
        public static string GetString(MethodBase method, string defaultText)
        {
            if (method == null)
                return defaultText;
            string name = method.Name.StartsWith("get_") ? method.Name.Substring(4) : method.Name;
            string key = method.DeclaringType.FullName.Replace('+', '.') + "." + name;
            return Lookup(method.DeclaringType, key) ?? defaultText;
        }

        /// <summary>
        /// Gives the control and its children the texts stored under prefix.ControlName.Text in the
        /// strings class's ResourceManager; controls without an entry keep their text.
        /// </summary>
        public static void LocalizeControl(Type stringsType, Control control, string prefix)
        {
            string text = Lookup(stringsType, prefix + ".Text");
            if (text != null)
                control.Text = text;
            foreach (Control child in control.Controls)
                LocalizeControl(stringsType, child, prefix + "." + child.Name);
        }

        internal static string Lookup(Type stringsType, string key)
        {
            for (Type t = stringsType; t != null; t = t.DeclaringType)
            {
                PropertyInfo p = t.GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                ResourceManager rm = p == null ? null : p.GetValue(null, null) as ResourceManager;
                if (rm != null)
                    return rm.GetString(key, CultureInfo.CurrentUICulture);
            }
            return null;
        }
    }

    /// <summary>Description resolved through the strings class, falling back to the given text.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class C1DescriptionAttribute : DescriptionAttribute
    {
        public C1DescriptionAttribute(Type stringsType, string key, string text)
            : base(StringsManager.Lookup(stringsType, key) ?? text)
        {
        }
    }

    /// <summary>Category resolved through the strings class, falling back to the given name.</summary>
    [AttributeUsage(AttributeTargets.All)]
    public class C1CategoryAttribute : CategoryAttribute
    {
        public C1CategoryAttribute(Type stringsType, string name)
            : this(stringsType, name, name)
        {
        }

        public C1CategoryAttribute(Type stringsType, string key, string name)
            : base(StringsManager.Lookup(stringsType, key) ?? name)
        {
        }
    }
}
