/*
 * Each function receives one flat list, which ExpressionContext.Gather fills with every argument's
 * value for every record, and reduces it with VB's late-bound operators.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Aggregates over the values of every record; nulls are skipped, and none left gives null (Sum: 0).</summary>
    public static class AggregateFunctions
    {
        private static IEnumerable<object> Values(List<object> args) => args.Where(a => a != null);

        public static object Sum(List<object> args) => Values(args).Aggregate((object)0, Operators.AddObject);

        public static object Average(List<object> args) =>
            Values(args).Any() ? Operators.DivideObject(Sum(args), Values(args).Count()) : null;

        public static object Count(List<object> args) => Values(args).Count();
        /// <summary>
        /// First and Last read the raw list rather than Values, so a null first or last entry is
        /// returned as is; an empty list gives null.
        /// </summary>
        public static object First(List<object> args) => args.FirstOrDefault();
        public static object Last(List<object> args) => args.LastOrDefault();

        /// <summary>
        /// Seeded with null, the first non-null value is taken, and later ones replace it only when
        /// smaller: 3, null, 1, 2 gives 1.
        /// </summary>
        public static object Min(List<object> args) =>
            Values(args).Aggregate((object)null, (m, v) => m == null || Operators.ConditionalCompareObjectLess(v, m, false) ? v : m);

        public static object Max(List<object> args) =>
            Values(args).Aggregate((object)null, (m, v) => m == null || Operators.ConditionalCompareObjectGreater(v, m, false) ? v : m);
    }
}
