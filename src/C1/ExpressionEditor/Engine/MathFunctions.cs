/*
 * Math expression functions that read positional arguments from a list and return a boxed result.
 * Most convert each argument to double through D and call the matching System.Math method. Abs,
 * Round, Ceiling, Floor and Sign first test for decimal, and Abs also tests for int and long, so
 * those inputs keep an exact type. Rand and RandBetween share one Random.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Math functions, as System.Math defines them.</summary>
    public static class MathFunctions
    {
        /// <summary>
        /// Created once for the class and shared by Rand and RandBetween, so both draw from one
        /// sequence.
        /// </summary>
        private static readonly Random _random = new Random();

        /// <summary>
        /// Reads argument i as a double by VB conversion rules; a null argument reads as 0 and an
        /// int 3 as 3.0.
        /// </summary>
        private static double D(List<object> args, int i) => Conversions.ToDouble(args[i]);

        /// <summary>
        /// An int, long or decimal keeps its type, so Abs(-3) stays the integer 3; any other value,
        /// a numeric string included, comes back as a double.
        /// </summary>
        public static object Abs(List<object> args) =>
            args[0] is int i ? Math.Abs(i) : args[0] is long l ? Math.Abs(l) : args[0] is decimal m ? Math.Abs(m) : (object)Math.Abs(D(args, 0));

        /// <summary>
        /// args[1] is always read as the digit count; decimal input is rounded as decimal and all
        /// else as double, so Round(2.5, 0) gives 2 under the default to-even rule.
        /// </summary>
        public static object Round(List<object> args) =>
            args[0] is decimal m ? Math.Round(m, Conversions.ToInteger(args[1])) : (object)Math.Round(D(args, 0), Conversions.ToInteger(args[1]));

        public static object Acos(List<object> args) => Math.Acos(D(args, 0));
        public static object Asin(List<object> args) => Math.Asin(D(args, 0));
        public static object Atan(List<object> args) => Math.Atan(D(args, 0));

        /// <summary>Atan2(x, y): the angle whose tangent is y / x.</summary>
        public static object Atan2(List<object> args) => Math.Atan2(D(args, 1), D(args, 0));

        public static object Ceiling(List<object> args) => args[0] is decimal m ? Math.Ceiling(m) : (object)Math.Ceiling(D(args, 0));
        public static object Floor(List<object> args) => args[0] is decimal m ? Math.Floor(m) : (object)Math.Floor(D(args, 0));
        public static object Cos(List<object> args) => Math.Cos(D(args, 0));
        public static object Cosh(List<object> args) => Math.Cosh(D(args, 0));
        public static object Exp(List<object> args) => Math.Exp(D(args, 0));
        public static object Log10(List<object> args) => Math.Log10(D(args, 0));
        /// <summary>
        /// A second argument is the base, so Log(8, 2) gives about 3; with one argument it is the
        /// natural logarithm.
        /// </summary>
        public static object Log(List<object> args) => args.Count > 1 ? Math.Log(D(args, 0), D(args, 1)) : Math.Log(D(args, 0));
        public static object Pow(List<object> args) => Math.Pow(D(args, 0), D(args, 1));
        public static object Rand(List<object> args) => _random.NextDouble();

        /// <summary>As Random.Next(min, max): min inclusive, max exclusive.</summary>
        public static object RandBetween(List<object> args) => _random.Next(Conversions.ToInteger(args[0]), Conversions.ToInteger(args[1]));

        public static object Sign(List<object> args) => args[0] is decimal m ? Math.Sign(m) : Math.Sign(D(args, 0));
        public static object Sin(List<object> args) => Math.Sin(D(args, 0));
        public static object Sinh(List<object> args) => Math.Sinh(D(args, 0));
        public static object Sqrt(List<object> args) => Math.Sqrt(D(args, 0));
        public static object Tan(List<object> args) => Math.Tan(D(args, 0));
        public static object Tanh(List<object> args) => Math.Tanh(D(args, 0));
    }
}
