/*
 * Supplies the display texts of the expression engine as static string properties, grouped into
 * category names, error messages and function descriptions. Each getter passes its own accessor
 * method and an English text to StringsManager.GetString on every read, so no text is held here
 * and the method handed over follows the property's name. GetDescription reaches only the
 * Descriptions group by reflection, turning a dotted key such as "Round.value" into the property
 * name Round_value and giving null when no public static property matches. A null key makes the
 * Replace call throw NullReferenceException.
 */
using System.Reflection;
using System.Resources;
using C1.Win.Localization;

namespace C1.ExpressionEditor.Localization
{
    /// <summary>Runtime strings of the expression engine: categories, errors and descriptions.</summary>
    public static class RuntimeStrings
    {
        public static ResourceManager ResourceManager { get; set; }

        /// <summary>The description for a key such as "Round" or "Round.value"; null when there is none.</summary>
        public static string GetDescription(string key) =>
            typeof(Descriptions).GetProperty(key.Replace('.', '_'), BindingFlags.Public | BindingFlags.Static)?.GetValue(null, null) as string;

        /// <summary>
        /// Category names; as with the other groups, each getter calls GetString afresh, so no text
        /// is kept in a field.
        /// </summary>
        public static class Categories
        {
            /// <summary>
            /// The accessor of each property is get_ plus its name, here get_Functions, and that
            /// method is what MethodBase.GetCurrentMethod hands to StringsManager; renaming a
            /// property changes what is passed.
            /// </summary>
            public static string Functions => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Functions");
            public static string Aggregate => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Aggregate");
            public static string Text => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Text");
            /// <summary>
            /// The English text has spaces, "Date and Time", so it is not derived from the property
            /// name; inside Categories the simple name DateTime now means this string, not
            /// System.DateTime.
            /// </summary>
            public static string DateTime => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Date and Time");
            public static string Logical => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Logical");
            /// <summary>
            /// Inside Categories the simple name Math means this property, so code added here must
            /// write System.Math to reach the class.
            /// </summary>
            public static string Math => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Math");
            /// <summary>
            /// Hides System.Convert by simple name inside Categories, as Math and DateTime hide
            /// their types.
            /// </summary>
            public static string Convert => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Convert");
            public static string Operators => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Operators");
            /// <summary>
            /// The editor treats Field items apart from functions: call hints skip them, and a
            /// hovered word counts as a field only right after '['.
            /// </summary>
            public static string Fields => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Fields");
            public static string Constants => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Constants");
        }

        /// <summary>Error messages; {0} and {1} are filled in by the engine.</summary>
        public static class Errors
        {
            /// <summary>
            /// {0} takes the unexpected text; the placeholder stays in the English default until
            /// the engine fills it.
            /// </summary>
            public static string UnexpectedToken => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unexpected '{0}'.");
            /// <summary>
            /// Has no placeholder, unlike UnexpectedToken, so it reads the same for every input.
            /// </summary>
            public static string UnexpectedEnd => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The expression ends unexpectedly.");
            public static string MissingParenthesis => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Missing closing parenthesis.");
            public static string UnterminatedString => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string is not closed by a double quote.");
            /// <summary>
            /// Field names are written in square brackets, which is why this message names the
            /// closing ']'.
            /// </summary>
            public static string UnterminatedField => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The field name is not closed by ']'.");
            /// <summary>
            /// {0} is the name as written in the expression.
            /// </summary>
            public static string UnknownName => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unknown name '{0}'.");
            public static string UnknownField => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Unknown field '{0}'.");
            /// <summary>
            /// Two placeholders: {0} the function name before {1} the count; for user functions
            /// AddFunction's minArguments and maxArguments give the range.
            /// </summary>
            public static string ArgumentCount => StringsManager.GetString(MethodBase.GetCurrentMethod(), "'{0}' does not take {1} argument(s).");
            public static string DivisionByZero => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Division by zero.");
            /// <summary>
            /// {0} carries further text, which follows the colon in the English default.
            /// </summary>
            public static string EvaluationFailed => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Evaluation failed: {0}");
        }

        /// <summary>Built-in function descriptions by name and argument descriptions by key (dots as '_').</summary>
        public static class Descriptions
        {
            /// <summary>
            /// MathFunctions.Abs keeps int, long and decimal input as it is, so Abs(-3) is the
            /// integer 3 while Abs("-3") is the double 3.
            /// </summary>
            public static string Abs => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the absolute value of a number.");
            /// <summary>
            /// Round reads both args[0] and args[1]; Round(3.5, 0) gives 4 and Round(2.5, 0) gives
            /// 2 under Math.Round's default to-even rule.
            /// </summary>
            public static string Round => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Rounds a value to the given number of fractional digits.");
            /// <summary>
            /// Decimal input is rounded as decimal, any other as double.
            /// </summary>
            public static string Round_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number to round.");
            /// <summary>
            /// Converted to an integer by VB rules; Math.Round accepts 0 to 15 digits for double
            /// and 0 to 28 for decimal and throws ArgumentOutOfRangeException outside that.
            /// </summary>
            public static string Round_digits => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of fractional digits.");
            /// <summary>
            /// The result is in radians, from 0 to π.
            /// </summary>
            public static string Acos => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the angle whose cosine is the given number.");
            /// <summary>
            /// Outside -1 to 1, Math.Acos returns NaN rather than throwing.
            /// </summary>
            public static string Acos_number => StringsManager.GetString(MethodBase.GetCurrentMethod(), "A cosine, from -1 to 1.");
            /// <summary>
            /// The result is in radians, from -π/2 to π/2; outside -1 to 1 the input gives NaN.
            /// </summary>
            public static string Asin => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the angle whose sine is the given number.");
            public static string Asin_number => StringsManager.GetString(MethodBase.GetCurrentMethod(), "A sine, from -1 to 1.");
            /// <summary>
            /// The result is in radians, between -π/2 and π/2.
            /// </summary>
            public static string Atan => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the angle whose tangent is the given number.");
            /// <summary>
            /// Arguments come as x then y, the reverse of Math.Atan2(y, x); MathFunctions.Atan2
            /// swaps them, so Atan2(0, 1) gives π/2, about 1.5708.
            /// </summary>
            public static string Atan2 => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the angle whose tangent is the quotient of y and x.");
            /// <summary>
            /// x is args[0], the first argument typed.
            /// </summary>
            public static string Atan2_x => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The x coordinate of a point.");
            /// <summary>
            /// y is args[1], though Math.Atan2 receives it first.
            /// </summary>
            public static string Atan2_y => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The y coordinate of a point.");
            /// <summary>
            /// The value is whole but keeps its type: Ceiling(2.1) gives the double 3, and a
            /// decimal 2.1 gives the decimal 3.
            /// </summary>
            public static string Ceiling => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the smallest integer not less than the number.");
            /// <summary>
            /// Takes radians; 60 degrees must first be multiplied by π/180, giving about 1.0472.
            /// </summary>
            public static string Cos => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the cosine of an angle in radians.");
            public static string Cosh => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the hyperbolic cosine of an angle.");
            /// <summary>
            /// Exp(1) gives e, about 2.71828; a large power such as 1000 gives positive infinity,
            /// not an error.
            /// </summary>
            public static string Exp => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns e raised to the given power.");
            /// <summary>
            /// Floor(-2.1) gives -3, not -2; decimal input stays decimal and other input comes back
            /// as a double.
            /// </summary>
            public static string Floor => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the largest integer not greater than the number.");
            /// <summary>
            /// Log10(1000) gives 3; zero gives negative infinity and a negative number gives NaN.
            /// </summary>
            public static string Log10 => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the base 10 logarithm of a number.");
            /// <summary>
            /// With one argument it is the natural logarithm; the optional second argument is the
            /// base.
            /// </summary>
            public static string Log => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the logarithm of a number, natural or in the given base.");
            public static string Log_number => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number whose logarithm is returned.");
            /// <summary>
            /// Read as args[1] and used only when the call has more than one argument.
            /// </summary>
            public static string Log_base => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The base of the logarithm.");
            /// <summary>
            /// Both arguments become doubles, so Pow(2, 10) gives the double 1024 even for integer
            /// input.
            /// </summary>
            public static string Pow => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns a number raised to the given power.");
            public static string Pow_number => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number to raise.");
            public static string Pow_power => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The power to raise it to.");
            /// <summary>
            /// Random.NextDouble can give 0 but never 1.
            /// </summary>
            public static string Rand => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns a random number from 0 up to 1.");
            /// <summary>
            /// RandBetween(1, 7) gives 1 through 6; equal bounds give that bound, and a min above
            /// max makes Random.Next throw ArgumentOutOfRangeException.
            /// </summary>
            public static string RandBetween => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns a random integer from min up to, but not including, max.");
            /// <summary>
            /// Converted to an integer by VB rules, which round halves to even: 2.5 becomes 2 and
            /// 3.5 becomes 4.
            /// </summary>
            public static string RandBetween_min => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The smallest number returned.");
            /// <summary>
            /// Exclusive, so RandBetween(0, 1) always gives 0.
            /// </summary>
            public static string RandBetween_max => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The bound above the largest number returned.");
            /// <summary>
            /// Both the decimal and the double path return an int; NaN input makes Math.Sign throw
            /// ArithmeticException.
            /// </summary>
            public static string Sign => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns -1, 0 or 1 by the sign of the number.");
            public static string Sin => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the sine of an angle in radians.");
            public static string Sinh => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the hyperbolic sine of an angle.");
            /// <summary>
            /// A negative number gives NaN, not an error.
            /// </summary>
            public static string Sqrt => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the square root of a number.");
            public static string Tan => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the tangent of an angle in radians.");
            public static string Tanh => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the hyperbolic tangent of an angle.");
            /// <summary>
            /// LogicalFunctions.IsNull returns True for DBNull as well as for null.
            /// </summary>
            public static string IsNull => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns True when the value is Nothing.");
            /// <summary>
            /// Both results are evaluated before the choice, since the function receives a list of
            /// finished values.
            /// </summary>
            public static string Iif => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns one of two values, chosen by a condition.");
            /// <summary>
            /// Converted by VB rules: a nonzero number or the text "True" counts as True.
            /// </summary>
            public static string Iif_condition => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The condition to test.");
            public static string Iif_resultTrue => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value returned when the condition is True.");
            public static string Iif_resultFalse => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value returned when the condition is False.");
            /// <summary>
            /// Not named after a single function, unlike the Name_argument keys around it.
            /// </summary>
            public static string Specified_string => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to work on.");
            /// <summary>
            /// String.Replace matches ordinally, so the match is case-sensitive.
            /// </summary>
            public static string Replace => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Replaces every occurrence of a string with another.");
            /// <summary>
            /// An empty oldValue makes String.Replace throw ArgumentException; a null argument
            /// becomes an empty string first through S.
            /// </summary>
            public static string Replace_oldValue => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to replace.");
            public static string Replace_newValue => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to put in its place.");
            /// <summary>
            /// Pads on the left, so RSet("ab", 5) gives "   ab"; a longer string keeps its first
            /// characters, so RSet("abcdef", 3) gives "abc".
            /// </summary>
            public static string RSet => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Right-aligns a string in the given length.");
            public static string RSet_length => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The length of the result.");
            /// <summary>
            /// Same English text as RSet_length under its own key, so each is looked up and
            /// translated on its own.
            /// </summary>
            public static string RSet_3_length => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The length of the result.");
            /// <summary>
            /// Optional third argument, converted with Conversions.ToChar, so a string gives its
            /// first character; without it the pad is a space.
            /// </summary>
            public static string RSet_char => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The character to pad with.");
            /// <summary>
            /// Without a count everything from the position on is removed: Remove("abcdef", 2)
            /// gives "ab".
            /// </summary>
            public static string Remove => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Removes characters from a zero-based position on.");
            public static string Remove_start => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The zero-based position of the first character to remove.");
            /// <summary>
            /// Remove("abcdef", 1, 2) gives "adef"; a range past the end makes String.Remove throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            public static string Remove_count => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of characters to remove.");
            /// <summary>
            /// LSet("ab", 5, "*") gives "ab***"; as with RSet, a longer string keeps only its first
            /// length characters.
            /// </summary>
            public static string LSet => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Left-aligns a string in the given length.");
            public static string LSet_length => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The length of the result.");
            /// <summary>
            /// Same English text as LSet_length under its own key.
            /// </summary>
            public static string LSet_3_length => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The length of the result.");
            public static string LSet_char => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The character to pad with.");
            /// <summary>
            /// A null value gives an empty string, since S turns null into "".
            /// </summary>
            public static string UCase => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a string to upper case.");
            public static string LCase => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a string to lower case.");
            /// <summary>
            /// Insert("abc", 1, "X") gives "aXbc"; an index beyond the length throws
            /// ArgumentOutOfRangeException.
            /// </summary>
            public static string Insert => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Inserts a string at a zero-based position.");
            public static string Insert_index => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The zero-based position to insert at.");
            public static string Insert_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to insert.");
            /// <summary>
            /// A null value counts as the empty string, so Len of Nothing is 0.
            /// </summary>
            public static string Len => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the number of characters in a string.");
            /// <summary>
            /// Strings.Trim removes spaces; tabs and line breaks at the ends are kept.
            /// </summary>
            public static string Trim => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Removes the leading and trailing spaces of a string.");
            /// <summary>
            /// String.StartsWith(string) and EndsWith(string) compare by the current culture, while
            /// Contains compares ordinally; all three are case-sensitive.
            /// </summary>
            public static string StartsWith => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns True when the string starts with the value.");
            public static string StartsWith_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to look for at the start.");
            public static string StrReverse => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Reverses the characters of a string.");
            public static string EndsWith => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns True when the string ends with the value.");
            public static string EndsWith_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to look for at the end.");
            public static string Contains => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns True when the string contains the value.");
            /// <summary>
            /// A key of its own, not named after a single function.
            /// </summary>
            public static string Seek_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The string to look for.");
            /// <summary>
            /// InStr("abcabc", "c") gives 3, and with start 4 gives 6; the comparison is binary, so
            /// case matters.
            /// </summary>
            public static string InStr => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the one-based position of a string within another, or 0.");
            /// <summary>
            /// Typed as the optional third argument though Strings.InStr takes it first; it
            /// defaults to 1.
            /// </summary>
            public static string InStr_start => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The one-based position to start the search at.");
            /// <summary>
            /// Mid("Hello", 2, 3) gives "ell"; without a length the rest is returned, and a start
            /// past the end gives an empty string.
            /// </summary>
            public static string Mid => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the characters from a one-based position on.");
            /// <summary>
            /// A start below 1 makes Strings.Mid throw ArgumentException.
            /// </summary>
            public static string Mid_start => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The one-based position of the first character.");
            public static string Mid_length => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of characters to return.");
            /// <summary>
            /// The code is read as an integer, so Chr(65) gives "A".
            /// </summary>
            public static string Chr => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the character with the given character code.");
            /// <summary>
            /// Only the first character counts, so Asc("AB") gives 65; an empty string makes
            /// Strings.Asc throw ArgumentException.
            /// </summary>
            public static string Asc => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the character code of the first character.");
            /// <summary>
            /// Takes any number of values, each turned to text by VB rules; a null value adds
            /// nothing.
            /// </summary>
            public static string Concat => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Joins values as text.");
            /// <summary>
            /// One key describes every value in the list.
            /// </summary>
            public static string Concat_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "A value to append.");
            public static string Now => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the current local date and time.");
            public static string Today => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the current date.");
            public static string UtcNow => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the current UTC date and time.");
            public static string Specified_date => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The date to work on.");
            public static string AddDays => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of days to a date.");
            public static string AddDays_days => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of days to add.");
            public static string AddHours => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of hours to a date.");
            public static string AddHours_hours => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of hours to add.");
            public static string AddMilliSeconds => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of milliseconds to a date.");
            public static string AddMilliSeconds_milliseconds => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of milliseconds to add.");
            public static string AddMinutes => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of minutes to a date.");
            public static string AddMinutes_minutes => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of minutes to add.");
            public static string AddMonths => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of months to a date.");
            public static string AddMonths_months => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of months to add.");
            public static string AddSeconds => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of seconds to a date.");
            public static string AddSeconds_seconds => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of seconds to add.");
            public static string AddTicks => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of ticks to a date.");
            /// <summary>
            /// A tick is 100 nanoseconds, so 10,000,000 ticks make one second.
            /// </summary>
            public static string AddTicks_ticks => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of 100-nanosecond ticks to add.");
            public static string AddTimeSpan => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a time span to a date.");
            public static string AddTimeSpan_timespan => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The time span, or a number of days, to add.");
            public static string AddYears => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Adds a number of years to a date.");
            public static string AddYears_years => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The number of years to add.");
            public static string DateDiffDay => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the whole days from the first date to the second.");
            public static string DateDiffHour => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the whole hours from the first date to the second.");
            public static string DateDiffMilliSecond => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the whole milliseconds from the first date to the second.");
            public static string DateDiffMinute => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the whole minutes from the first date to the second.");
            public static string DateDiffSecond => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the whole seconds from the first date to the second.");
            /// <summary>
            /// Ticks are the smallest unit, so unlike the other DateDiff texts this one says
            /// nothing of whole units.
            /// </summary>
            public static string DateDiffTick => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the ticks from the first date to the second.");
            public static string GetDate => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the date part of a date.");
            public static string GetDay => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the day of the month.");
            public static string GetDayOfWeek => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the day of the week.");
            public static string GetDayOfYear => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the day of the year.");
            public static string GetHour => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the hour of a date.");
            public static string GetMilliSecond => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the milliseconds of a date.");
            public static string GetMinute => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the minute of a date.");
            public static string GetMonth => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the month of a date.");
            public static string GetSecond => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the second of a date.");
            public static string GetTimeOfDay => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the time of day of a date.");
            public static string GetYear => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the year of a date.");
            public static string Average => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the average of the values.");
            public static string Count => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the number of values that are not Nothing.");
            public static string First => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the first value.");
            public static string Last => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the last value.");
            public static string Max => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the largest value.");
            public static string Min => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the smallest value.");
            public static string Sum => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Returns the sum of the values.");
            public static string CBool => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Boolean.");
            public static string CByte => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Byte.");
            public static string CChar => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Char.");
            public static string CDate => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Date.");
            public static string CDbl => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Double.");
            public static string CDec => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Decimal.");
            public static string CInt => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Integer.");
            public static string CLng => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Long.");
            public static string CObj => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Object.");
            public static string CSByte => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to SByte.");
            public static string CShort => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Short.");
            public static string CSng => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to Single.");
            public static string CStr => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to String.");
            public static string CType => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to the named type.");
            public static string CType_value => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The value to convert.");
            public static string CType_type => StringsManager.GetString(MethodBase.GetCurrentMethod(), "The type name, such as Integer or System.Int32.");
            public static string CUint => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to UInteger.");
            public static string CULong => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to ULong.");
            /// <summary>
            /// A new description goes in as a further public static string property like this one;
            /// GetDescription finds only public static properties and matches their case exactly.
            /// </summary>
            public static string CUShort => StringsManager.GetString(MethodBase.GetCurrentMethod(), "Converts a value to UShort.");
        }
    }
}
