/*
 * Takes the first argument as a date through VB's ToDate conversion and, where there is one, the
 * second as an amount or a second date, then defers to System.DateTime and TimeSpan. The DateDiff
 * family subtracts the first date from the second and truncates toward zero, so it counts elapsed
 * whole units, not calendar boundaries crossed.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>Date and time functions, as System.DateTime defines them.</summary>
    public static class DateFunctions
    {
        /// <summary>
        /// D, N and Diff are the shared argument readers; Diff is negative when the second date is
        /// earlier than the first.
        /// </summary>
        private static DateTime D(List<object> args) => Conversions.ToDate(args[0]);
        private static double N(List<object> args) => Conversions.ToDouble(args[1]);
        private static TimeSpan Diff(List<object> args) => Conversions.ToDate(args[1]) - D(args);

        public static object Now(List<object> args) => DateTime.Now;
        public static object Today(List<object> args) => DateTime.Today;
        public static object UtcNow(List<object> args) => DateTime.UtcNow;
        /// <summary>
        /// The amount is a double, so fractions count: AddDays with 1.5 adds 36 hours.
        /// </summary>
        public static object AddDays(List<object> args) => D(args).AddDays(N(args));
        public static object AddHours(List<object> args) => D(args).AddHours(N(args));
        public static object AddMilliSeconds(List<object> args) => D(args).AddMilliseconds(N(args));
        public static object AddMinutes(List<object> args) => D(args).AddMinutes(N(args));
        /// <summary>
        /// Months and years take whole numbers, converted with VB rounding, and DateTime clamps the
        /// day, so the 31st plus one month lands on the last day of a shorter month.
        /// </summary>
        public static object AddMonths(List<object> args) => D(args).AddMonths(Conversions.ToInteger(args[1]));
        public static object AddSeconds(List<object> args) => D(args).AddSeconds(N(args));
        public static object AddTicks(List<object> args) => D(args).AddTicks(Conversions.ToLong(args[1]));

        /// <summary>Adds a TimeSpan, or a number of days.</summary>
        public static object AddTimeSpan(List<object> args) => D(args).Add(args[1] is TimeSpan t ? t : TimeSpan.FromDays(N(args)));

        public static object AddYears(List<object> args) => D(args).AddYears(Conversions.ToInteger(args[1]));

        /// <summary>DateDiff*(date1, date2): date2 - date1 in whole units.</summary>
        public static object DateDiffDay(List<object> args) => Diff(args).Days;
        /// <summary>
        /// From 10:00 on one day to 09:00 the next is 23 hours: DateDiffHour gives 23, while
        /// DateDiffDay gives 0.
        /// </summary>
        public static object DateDiffHour(List<object> args) => (long)Diff(args).TotalHours;
        public static object DateDiffMilliSecond(List<object> args) => (long)Diff(args).TotalMilliseconds;
        public static object DateDiffMinute(List<object> args) => (long)Diff(args).TotalMinutes;
        public static object DateDiffSecond(List<object> args) => (long)Diff(args).TotalSeconds;
        public static object DateDiffTick(List<object> args) => Diff(args).Ticks;
        public static object GetDate(List<object> args) => D(args).Date;
        public static object GetDay(List<object> args) => D(args).Day;
        /// <summary>
        /// Returns the DayOfWeek enum value, not an integer.
        /// </summary>
        public static object GetDayOfWeek(List<object> args) => D(args).DayOfWeek;
        public static object GetDayOfYear(List<object> args) => D(args).DayOfYear;
        public static object GetHour(List<object> args) => D(args).Hour;
        public static object GetMilliSecond(List<object> args) => D(args).Millisecond;
        public static object GetMinute(List<object> args) => D(args).Minute;
        public static object GetMonth(List<object> args) => D(args).Month;
        public static object GetSecond(List<object> args) => D(args).Second;
        public static object GetTimeOfDay(List<object> args) => D(args).TimeOfDay;
        public static object GetYear(List<object> args) => D(args).Year;
    }
}
