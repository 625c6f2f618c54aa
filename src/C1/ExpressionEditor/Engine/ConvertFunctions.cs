/*
 * Wraps VB's Conversions rules for expressions, so strings, numbers and dates convert the way a VB
 * cast would; each function converts its first argument. Only CType reads a second argument, a
 * type name that is resolved through a case-insensitive table of VB keywords before falling back
 * to a .NET type lookup.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Conversion functions, as VB defines them (CInt, CLng, CShort round half to even).</summary>
    public static class ConvertFunctions
    {
        /// <summary>
        /// Keys compare ignoring case, so "integer" and "INTEGER" both map to Int32; names absent
        /// here go to Type.GetType.
        /// </summary>
        private static readonly Dictionary<string, Type> _vbTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            { "Boolean", typeof(bool) }, { "Byte", typeof(byte) }, { "Char", typeof(char) }, { "Date", typeof(DateTime) },
            { "Decimal", typeof(decimal) }, { "Double", typeof(double) }, { "Integer", typeof(int) }, { "Long", typeof(long) },
            { "Object", typeof(object) }, { "SByte", typeof(sbyte) }, { "Short", typeof(short) }, { "Single", typeof(float) },
            { "String", typeof(string) }, { "UInteger", typeof(uint) }, { "ULong", typeof(ulong) }, { "UShort", typeof(ushort) },
        };

        public static object CBool(List<object> args) => Conversions.ToBoolean(args[0]);
        public static object CByte(List<object> args) => Conversions.ToByte(args[0]);
        public static object CChar(List<object> args) => Conversions.ToChar(args[0]);
        public static object CDate(List<object> args) => Conversions.ToDate(args[0]);
        public static object CDbl(List<object> args) => Conversions.ToDouble(args[0]);
        public static object CDec(List<object> args) => Conversions.ToDecimal(args[0]);
        /// <summary>
        /// Half-way values round to the even integer: 2.5 gives 2 and 3.5 gives 4.
        /// </summary>
        public static object CInt(List<object> args) => Conversions.ToInteger(args[0]);
        public static object CLng(List<object> args) => Conversions.ToLong(args[0]);
        public static object CObj(List<object> args) => args[0];
        public static object CSByte(List<object> args) => Conversions.ToSByte(args[0]);
        public static object CShort(List<object> args) => Conversions.ToShort(args[0]);
        public static object CSng(List<object> args) => Conversions.ToSingle(args[0]);
        public static object CStr(List<object> args) => Conversions.ToString(args[0]);

        /// <summary>CType(value, type): type is a VB name ("Integer") or a .NET one ("System.Int32").</summary>
        public static object CType(List<object> args)
        {
            string name = Conversions.ToString(args[1]);
            // Type.GetType is asked to throw and to ignore case, so "system.int32" resolves, while
            // an unknown name raises an exception instead of passing null to ChangeType;
            // CType("12", "Long") becomes the long 12.
            return Conversions.ChangeType(args[0], _vbTypes.TryGetValue(name, out Type type) ? type : Type.GetType(name, true, true));
        }

        public static object CUint(List<object> args) => Conversions.ToUInteger(args[0]);
        public static object CULong(List<object> args) => Conversions.ToULong(args[0]);
        public static object CUShort(List<object> args) => Conversions.ToUShort(args[0]);
    }
}
