/*
 * Logical expression functions, each reading its arguments by position from an already evaluated
 * list.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Logical functions, as VB defines them.</summary>
    public static class LogicalFunctions
    {
        public static object IsNull(List<object> args) => args[0] == null || args[0] is DBNull;
        /// <summary>
        /// Both branches arrive already evaluated; VB conversion makes any nonzero number count as
        /// True.
        /// </summary>
        public static object Iif(List<object> args) => Conversions.ToBoolean(args[0]) ? args[1] : args[2];
    }
}
