using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Text functions: VB-named ones as VB defines them, the others as System.String does.</summary>
    public static class TextFunctions
    {
        private static string S(List<object> args, int i) => Conversions.ToString(args[i]) ?? "";
        private static int I(List<object> args, int i) => Conversions.ToInteger(args[i]);

        public static object Replace(List<object> args) => S(args, 0).Replace(S(args, 1), S(args, 2));

        /// <summary>Right-aligns the string in the length (padding with the char, default space), or cuts it to the length.</summary>
        public static object RSet(List<object> args) => Pad(args, true);

        /// <summary>Left-aligns the string in the length (padding with the char, default space), or cuts it to the length.</summary>
        public static object LSet(List<object> args) => Pad(args, false);

        private static string Pad(List<object> args, bool right)
        {
            string s = S(args, 0);
            int length = I(args, 1);
            char c = args.Count > 2 ? Conversions.ToChar(args[2]) : ' ';
            return s.Length >= length ? s.Substring(0, length) : right ? s.PadLeft(length, c) : s.PadRight(length, c);
        }

        public static object Remove(List<object> args) => args.Count > 2 ? S(args, 0).Remove(I(args, 1), I(args, 2)) : S(args, 0).Remove(I(args, 1));
        public static object UCase(List<object> args) => Strings.UCase(S(args, 0));
        public static object LCase(List<object> args) => Strings.LCase(S(args, 0));
        public static object Insert(List<object> args) => S(args, 0).Insert(I(args, 1), S(args, 2));
        public static object Len(List<object> args) => S(args, 0).Length;
        public static object Trim(List<object> args) => Strings.Trim(S(args, 0));
        public static object StartsWith(List<object> args) => S(args, 0).StartsWith(S(args, 1));
        public static object StrReverse(List<object> args) => Strings.StrReverse(S(args, 0));
        public static object EndsWith(List<object> args) => S(args, 0).EndsWith(S(args, 1));
        public static object Contains(List<object> args) => S(args, 0).Contains(S(args, 1));

        /// <summary>InStr(string, seek[, start]): the 1-based position of seek from start, 0 when absent.</summary>
        public static object InStr(List<object> args) => Strings.InStr(args.Count > 2 ? I(args, 2) : 1, S(args, 0), S(args, 1), CompareMethod.Binary);

        public static object Mid(List<object> args) => args.Count > 2 ? Strings.Mid(S(args, 0), I(args, 1), I(args, 2)) : Strings.Mid(S(args, 0), I(args, 1));
        public static object Chr(List<object> args) => Strings.Chr(I(args, 0));
        public static object Asc(List<object> args) => Strings.Asc(S(args, 0));
        public static object Concat(List<object> args) => string.Concat(args.Select(a => Conversions.ToString(a)));
    }
}
