// Stand-in for the maker's theme library (C1.Win.C1Themes): the style property store that the
// product's styles derive from. Not this product's code.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using C1.Framework;

namespace C1.Win.C1Themes
{
    /// <summary>
    /// A store of named property values. The values a constructor sets are the defaults; a change
    /// raises PropertyChanged here and on every style that holds this one, up to the theme.
    /// </summary>
    public class BaseStyle : INotifyPropertyChanged
    {
        static readonly Dictionary<Type, BaseStyle> s_prototypes = new Dictionary<Type, BaseStyle>();
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        readonly Dictionary<string, object> _initial = new Dictionary<string, object>();
        BackBrushProvider _backBrushProvider;
        BaseStyle _owner;
        string _ownerName;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>A background taken from a theme; it overrides the stored BackColor.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public BackBrushProvider BackBrushProvider
        {
            get { return _backBrushProvider; }
            set
            {
                if (_backBrushProvider != value)
                {
                    _backBrushProvider = value;
                    OnPropertyChanged("BackBrushProvider");
                }
            }
        }

        public object GetProperty(string name)
        {
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        public void SetProperty(object value, string name)
        {
            object old = GetProperty(name);
            if (!_initial.ContainsKey(name))
                _initial[name] = value;
            if (old is BaseStyle && old != value)
                ((BaseStyle)old)._owner = null;
            _values[name] = value;
            var child = value as BaseStyle;
            if (child != null)
            {
                child._owner = this;
                child._ownerName = name;
            }
            if (!Equals(old, value))
                OnPropertyChanged(name);
        }

        public bool IsDefaultProperty(string name)
        {
            object value = GetProperty(name);
            var style = value as BaseStyle;
            if (style != null)
                return style.IsDefault;
            return Equals(value, DefaultValue(name));
        }

        public void ResetProperty(string name)
        {
            var style = GetProperty(name) as BaseStyle;
            if (style != null)
                style.Reset();
            else
                ResetProperty(name, DefaultValue(name));
        }

        public void ResetProperty(string name, object value)
        {
            if (name == "BackColor")
                BackBrushProvider = null;
            SetProperty(value, name);
        }

        [Browsable(false)]
        public bool IsDefault
        {
            get
            {
                if (_backBrushProvider != null)
                    return false;
                foreach (string name in new List<string>(_values.Keys))
                    if (!IsDefaultProperty(name))
                        return false;
                return true;
            }
        }

        public void Reset()
        {
            BackBrushProvider = null;
            foreach (string name in new List<string>(_values.Keys))
                ResetProperty(name);
        }

        /// <summary>Takes every value of source that this style also holds; nested styles copy in place.</summary>
        public void Copy(BaseStyle source)
        {
            if (source == null)
                return;
            foreach (var kv in source._values)
            {
                if (!_values.ContainsKey(kv.Key))
                    continue;
                var mine = GetProperty(kv.Key) as BaseStyle;
                if (mine != null && kv.Value is BaseStyle)
                    mine.Copy((BaseStyle)kv.Value);
                else
                    SetProperty(kv.Value, kv.Key);
            }
            BackBrushProvider = source.BackBrushProvider;
        }

        protected virtual void OnPropertyChanged(string name)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            if (_owner != null)
                _owner.OnPropertyChanged(_ownerName + "." + name);
        }

        /// <summary>
        /// The value a newly constructed style holds: the same place in a new root style where the
        /// root has a parameterless constructor, else a new style of this type, else the first value set.
        /// </summary>
        object DefaultValue(string name)
        {
            BaseStyle prototype = PrototypeOf();
            if (prototype != null && prototype != this)
                return prototype.GetProperty(name);
            object value;
            return _initial.TryGetValue(name, out value) ? value : null;
        }

        BaseStyle PrototypeOf()
        {
            BaseStyle ownerPrototype = _owner?.PrototypeOf();
            if (ownerPrototype != null)
                return ownerPrototype.GetProperty(_ownerName) as BaseStyle;
            return Prototype(GetType());
        }

        static BaseStyle Prototype(Type type)
        {
            lock (s_prototypes)
            {
                BaseStyle prototype;
                if (!s_prototypes.TryGetValue(type, out prototype))
                {
                    ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                    s_prototypes[type] = null;
                    prototype = ctor == null || type.IsAbstract ? null : (BaseStyle)ctor.Invoke(null);
                    s_prototypes[type] = prototype;
                }
                return prototype;
            }
        }
    }

    /// <summary>A themed background (a gradient or texture) and the colour it shows.</summary>
    public class BackBrushProvider
    {
        public BackBrushProvider(ColorSource source, Color backColor)
        {
            BackColor = backColor;
        }

        public Color BackColor { get; private set; }
    }

    /// <summary>A style that can copy its values onto a C1.Framework style.</summary>
    public class BaseC1FrameworkStyle : BaseStyle
    {
        public BaseC1FrameworkStyle()
        {
        }

        /// <summary>Declares the styled properties with their default values.</summary>
        public BaseC1FrameworkStyle(object owner, params StyledPropertyInfo[] styledProperties)
        {
            foreach (StyledPropertyInfo info in styledProperties)
                SetProperty(info.DefaultValue, info.Name);
        }

        /// <summary>Copies each value onto the framework style's property of the same name.</summary>
        public virtual bool ApplyToStyle(Style dst)
        {
            foreach (PropertyInfo p in GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public))
            {
                PropertyInfo target = typeof(Style).GetProperty(p.Name);
                if (target == null || !target.CanWrite || p.GetIndexParameters().Length > 0)
                    continue;
                object value = p.GetValue(this, null);
                if (value is int && target.PropertyType == typeof(Corners))
                    value = (Corners)(int)value;
                if (value == null ? !target.PropertyType.IsValueType : target.PropertyType.IsInstanceOfType(value))
                    target.SetValue(dst, value, null);
            }
            return true;
        }
    }

    /// <summary>A theme: the root of a style tree, with the provider that applies it.</summary>
    public class BaseTheme : BaseStyle
    {
        public BaseTheme(object themeProvider, object owner)
        {
            ThemeProvider = themeProvider;
        }

        /// <summary>The path under which the theme object holds this theme's values.</summary>
        [Browsable(false)]
        public string Root { get; set; }

        [Browsable(false)]
        public object ThemeProvider { get; private set; }
    }

    /// <summary>Colours of a scroll bar; Initialize hands them to the element that draws it.</summary>
    public class BaseScrollBarStyle : BaseStyle
    {
        public BaseScrollBarStyle()
        {
            BackColor = SystemColors.Control;
            ThumbColor = SystemColors.ControlDark;
            Width = 10;
        }

        public Color BackColor
        {
            get { return (Color)GetProperty("BackColor"); }
            set { SetProperty(value, "BackColor"); }
        }

        public Color ThumbColor
        {
            get { return (Color)GetProperty("ThumbColor"); }
            set { SetProperty(value, "ThumbColor"); }
        }

        public int Width
        {
            get { return (int)GetProperty("Width"); }
            set { SetProperty(value, "Width"); }
        }

        public void Initialize(Element element)
        {
            if (element.ScrollBarStyle == null)
                element.ScrollBarStyle = new Style();
            element.ScrollBarStyle.BackColor = BackColor;
            element.ScrollBarStyle.ForeColor = ThumbColor;
            element.ScrollBarStyle.Border = new Thickness(0, 0, LayoutConverter.Scale(new Size(Width, 0)).Width, 0);
        }
    }
}
