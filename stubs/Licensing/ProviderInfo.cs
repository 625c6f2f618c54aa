// Stand-in for the maker's licensing library (C1.Util.Licensing); not this product's code.
// There is no licence server here: every check refuses, and the control goes on unlicensed.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Util.Licensing
{
    /// <summary>Names a component in its about box.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class C1AboutNameAttribute : Attribute
    {
        public C1AboutNameAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public static class ProviderInfo
    {
        static readonly HashSet<Type> s_refused = new HashSet<Type>();

        /// <summary>Checks the design-time licence of the type: always refused.</summary>
        public static bool Validate(Type type, object instance)
        {
            return Refuse(type);
        }

        /// <summary>Checks a runtime key handed in by the calling assembly: always refused.</summary>
        public static bool Validate(Type type, object instance, Assembly callingAssembly, string runtimeKey)
        {
            return Refuse(type);
        }

        static bool Refuse(Type type)
        {
            lock (s_refused)
            {
                if (s_refused.Add(type))
                    Console.Error.WriteLine("{0}: no licence (evaluation).", type.Name);
            }
            return false;
        }

        /// <summary>Shows the component's name, version and licence state.</summary>
        public static void ShowAboutBox(object instance)
        {
            Type type = instance.GetType();
            var attr = (C1AboutNameAttribute)Attribute.GetCustomAttribute(type, typeof(C1AboutNameAttribute));
            string name = attr != null ? attr.Name : type.FullName;
            MessageBox.Show(string.Format("{0}\nVersion {1}\nNot licensed.", name, type.Assembly.GetName().Version), "About " + type.Name);
        }
    }
}
