/*
 * Builds the catalogue of constants, operators and functions that an expression editor lists, and
 * registers each of them with an ExpressionContext so expressions that use them can be resolved.
 * The constructor stores the context and calls Init. Init fills a private list with display
 * entries and, next to each entry, makes the matching AddConstant, AddOperator or AddFunction call
 * on the context under an uppercase name. GetExpressionItems later combines the context's current
 * field names and their aliases with that list into a new list for the editor. AddFunction lets
 * callers append their own entries and register one more function after construction, so the
 * displayed list and the context grow together.
 */
using C1.ExpressionEditor.Engine;
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Keeps two collections in step: _userItems holds what the editor shows, and the context holds
/// what the evaluator can resolve. Each registration in Init has at least one display entry, except
/// the two parentheses. Some functions have two entries, one per argument count, that share a
/// single registration.
/// </summary>
class ExpressionLexer : IExpressionLexer
{
    /// <summary>
    /// Display entries for constants, operators, built-in functions and anything added through
    /// AddFunction, in the order they were added. Field and alias entries are never stored here;
    /// GetExpressionItems creates them on each call and places them before this list.
    /// </summary>
    private List<ExpressionItem> _userItems;

    /// <summary>
    /// Single context used both as the target of every registration and as the source of field and
    /// alias names. Fields are therefore whatever the context reports when GetExpressionItems runs,
    /// not what it held at construction.
    /// </summary>
    private ExpressionContext _evaluateOperation;

    /// <summary>
    /// All registration happens inside the constructor, so the lexer is ready to use as soon as it
    /// exists, and the passed context gains every built-in as a side effect. A null context is
    /// stored unchanged and fails at the first registration call in Init.
    /// </summary>
    public ExpressionLexer(ExpressionContext evaluateOperation)
    {
        // Must be assigned before Init, because every registration in Init goes through this
        // field.
        _evaluateOperation = evaluateOperation;
        // The list must exist before Init runs, since Init clears it and then appends to it.
        _userItems = new List<ExpressionItem>();

        // Runs last, after both fields are set; it fills _userItems and registers the matching
        // names in the context in the same pass.
        Init();
    }

    /// <summary>
    /// Get all expressionItems for expressionEditor
    /// </summary>
    /// <returns>return a List contain all expressionItems</returns>
    public List<ExpressionItem> GetExpressionItems()
    {
        // Fields are read again on every call, so fields added to or removed from the context
        // appear in the result without rebuilding the lexer.
        var fieldItems = _evaluateOperation.GetFields();
        // Each pair maps a field name (Key) to a collection of alternative names (Value) for that
        // field.
        var aliasInfo = _evaluateOperation.GetAliasAndFieldNames();

        // A new list is built on each call, so callers can add or remove entries in the result
        // without changing _userItems.
        List<ExpressionItem> items = new List<ExpressionItem>();

        // A plain field entry passes the field name for all three text arguments.
        items.AddRange(fieldItems.Select(field => new ExpressionItem(field, field, field, ItemType.Field)));
        // Aliases are listed only for fields the context currently reports, and an alias whose key
        // is not a field is dropped without error. Example: fields {Price, Qty} and aliases
        // {Price: [Cost, Amount], Tax: [Vat]} produce Price, Qty, Cost and Amount, while Vat is
        // skipped because Tax is not a field.
        foreach (var alias in aliasInfo)
        {
            if (fieldItems.Contains(alias.Key))
            {
                // An alias entry uses the alias for its first two arguments and the field it
                // belongs to as the third. That third argument is what separates it from a plain
                // field entry, where all three are equal. In the example, Cost and Amount both
                // carry Price.
                items.AddRange(alias.Value.Select(a => new ExpressionItem(a, a, alias.Key, ItemType.Field)));
            }
        }

        // Constants, operators and functions come last: first the Init entries in Init order, then
        // any AddFunction entries in the order they were added.
        items.AddRange(_userItems);
        return items;
    }

    /// <summary>
    /// Add new user-defined function
    /// </summary>
    /// <param name="func"> Delegate of function</param>
    /// <param name="minArguments">The minimum number of parameters.</param>
    /// <param name="maxArguments">Maximum number of parameters.</param>
    /// <param name="items">A list containing all items to show on expressionEditor</param>
    public void AddFunction(List<ExpressionItem> items, Func<List<object>, object> func, int minArguments, int maxArguments)
    {
        // An empty list is rejected before anything changes, because the registration below needs
        // a first item. The plain Exception carries no message. A null list fails on this line
        // with a NullReferenceException.
        if (items.Count == 0)
        {
            throw new Exception();
        }
        // Every item is appended, even when several share a name. This is how Init shows one entry
        // per argument count, such as Log() and Log(,), while registering only one function. There
        // is no duplicate check, so calling AddFunction twice with the same items lists them
        // twice.
        foreach (ExpressionItem item in items)
        {
            _userItems.Add(item);
        }
        // Only the first item supplies the registered name and ItemType; the other items are for
        // display only. The name is uppercased to match the literal names Init uses, so an item
        // named Discount registers as DISCOUNT. The argument range and delegate are passed through
        // unchanged, and no check that minArguments does not exceed maxArguments is made here.
        _evaluateOperation.AddFunction(items.First().Name.ToUpper(), minArguments, maxArguments, func, items.First().ItemType);
    }

    /// <summary>
    /// Init
    /// </summary>
    private void Init()
    {
        // Clearing first means Init leaves exactly the built-in entries in the list. Any entries
        // added earlier through AddFunction are dropped, while their context registrations are not
        // removed.
        _userItems.Clear();
        // Constant
        _userItems.Add(new ExpressionItem("True", "True", ItemType.Constant));
        // Each constant pairs a mixed-case display entry with an uppercase context name. The
        // display name and text are the same word.
        _evaluateOperation.AddConstant("TRUE", true);
        _userItems.Add(new ExpressionItem("False", "False", ItemType.Constant));
        _evaluateOperation.AddConstant("FALSE", false);
        _userItems.Add(new ExpressionItem("Nothing", "Nothing", ItemType.Constant));
        // NOTHING is the only constant registered with null as its value; TRUE and FALSE carry the
        // two booleans.
        _evaluateOperation.AddConstant("NOTHING", null);

        // operators
        _userItems.Add(new ExpressionItem("Plus", "+", ItemType.Operator));
        // Operators register either a single char or a string token, followed by a kind and a
        // priority value. The priority values form groups: +, & and - share LEFT; *, / and MOD
        // share NO; the six comparisons share RIGHT; AND, OR and NOT share NON.
        _evaluateOperation.AddOperator('+', OperatorKind.PLUS, OperatorPriority.LEFT);
        _userItems.Add(new ExpressionItem("Concat", "&", ItemType.Operator));
        // The & operator shows as Concat and registers as CONCAT, with the same LEFT value as +
        // and -.
        _evaluateOperation.AddOperator('&', OperatorKind.CONCAT, OperatorPriority.LEFT);
        _userItems.Add(new ExpressionItem("Minus", "-", ItemType.Operator));
        _evaluateOperation.AddOperator('-', OperatorKind.MINUS, OperatorPriority.LEFT);
        _userItems.Add(new ExpressionItem("Multiply", "*", ItemType.Operator));
        // * and / use the char overload with NO priority, the same value the word operator MOD
        // gets below.
        _evaluateOperation.AddOperator('*', OperatorKind.MULTIPLY, OperatorPriority.NO);
        _userItems.Add(new ExpressionItem("Divide", "/", ItemType.Operator));
        _evaluateOperation.AddOperator('/', OperatorKind.DIVIDE, OperatorPriority.NO);
        _userItems.Add(new ExpressionItem("Modulus", "Mod", ItemType.Operator));
        // Word operators need the string overload; the token is the uppercase word MOD, while the
        // displayed text keeps the mixed-case Mod.
        _evaluateOperation.AddOperator("MOD", OperatorKind.MOD, OperatorPriority.NO);
        _userItems.Add(new ExpressionItem("Equal", "=", ItemType.Operator));
        // = registers as EQUAL with RIGHT priority, like >, <, <>, >= and <=.
        _evaluateOperation.AddOperator('=', OperatorKind.EQUAL, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("GreaterThan", ">", ItemType.Operator));
        _evaluateOperation.AddOperator('>', OperatorKind.GREATERTHAN, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("LessThan", "<", ItemType.Operator));
        _evaluateOperation.AddOperator('<', OperatorKind.LESSTHAN, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("NotEqual", "<>", ItemType.Operator));
        // <>, >= and <= are two-character tokens, so they use the string overload instead of the
        // char overload used for =, > and <.
        _evaluateOperation.AddOperator("<>", OperatorKind.NEQUAL, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("GreaterOrEqual", ">=", ItemType.Operator));
        _evaluateOperation.AddOperator(">=", OperatorKind.GEQUAL, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("LessOrEqual", "<=", ItemType.Operator));
        _evaluateOperation.AddOperator("<=", OperatorKind.LEQUAL, OperatorPriority.RIGHT);
        _userItems.Add(new ExpressionItem("And", "And", ItemType.Operator));
        // And, Or and Not are word operators registered in uppercase, with the display text in
        // mixed case as for Mod.
        _evaluateOperation.AddOperator("AND", OperatorKind.AND, OperatorPriority.NON);
        _userItems.Add(new ExpressionItem("Or", "Or", ItemType.Operator));
        _evaluateOperation.AddOperator("OR", OperatorKind.OR, OperatorPriority.NON);
        _userItems.Add(new ExpressionItem("Not", "Not", ItemType.Operator));
        _evaluateOperation.AddOperator("NOT", OperatorKind.NOT, OperatorPriority.NON);

        // put symbol
        _evaluateOperation.AddOperator('(', OperatorKind.LPARENTHESIS, OperatorPriority.PARENTHESIS);
        // Both parentheses get PARENTHESIS priority and have no display entry, so
        // GetExpressionItems never lists them even though the context knows them.
        _evaluateOperation.AddOperator(')', OperatorKind.RPARENTHESIS, OperatorPriority.PARENTHESIS);

        // Seven numeric types accepted by the single argument of Abs, Sign, Average, Max, Min and
        // Sum. Other arguments declare a single type or, for Ceiling and Floor, a two-type array.
        var ts = new Type[] { typeof(decimal), typeof(double), typeof(Single), typeof(int), typeof(Int16), typeof(SByte), typeof(Int64) };
        // The display text encodes the number of argument slots with commas: Abs() has none and
        // one slot. Its only Argument sets IsShowDescription to false, as most single-argument
        // entries below do.
        _userItems.Add(new ExpressionItem("Abs", "Abs()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.number", ts) { IsShowDescription = false },
        } });
        // Fixed-arity functions use the overload that takes one count and the delegate itself. The
        // count 1 matches the single Argument in the Abs entry.
        _evaluateOperation.AddFunction("ABS", 1, MathFunctions.Abs, ItemType.MathFuncs);

        // Round(,) has one comma and two Argument entries, value then digits, matching the count
        // of 2 registered below.
        _userItems.Add(new ExpressionItem("Round", "Round(,)", ItemType.MathFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Round.value", typeof(double)),
            new Argument("Round.digits", typeof(int)),
        } });
        _evaluateOperation.AddFunction("ROUND", 2, MathFunctions.Round, ItemType.MathFuncs);

        // Acos and Asin leave IsShowDescription unset on their Argument, whereas Atan below sets
        // it to false.
        _userItems.Add(new ExpressionItem("Acos", "Acos()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Acos.number", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ACOS", 1, MathFunctions.Acos, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Asin", "Asin()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Asin.number", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ASIN", 1, MathFunctions.Asin, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Atan", "Atan()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Atan.number", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("ATAN", 1, MathFunctions.Atan, ItemType.MathFuncs);

        // Two-argument math functions follow the Round pattern: two Argument entries, one comma in
        // the text and a registered count of 2.
        _userItems.Add(new ExpressionItem("Atan2", "Atan2(,)", ItemType.MathFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Atan2.x", typeof(double)),
            new Argument("Atan2.y", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ATAN2", 2, MathFunctions.Atan2, ItemType.MathFuncs);

        // Ceiling and Floor accept double or decimal through a two-type array, a narrower set than
        // the seven types in ts.
        _userItems.Add(new ExpressionItem("Ceiling", "Ceiling()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Ceiling.number", new Type[] { typeof(double), typeof(decimal) }) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("CEILING", 1, MathFunctions.Ceiling, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Cos", "Cos()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.number", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("COS", 1, MathFunctions.Cos, ItemType.MathFuncs);

        // Cos uses the Specified.number key while Cosh, Sin, Sinh, Tan and Tanh use
        // Specified.angle; the key only affects the displayed argument, not the registration.
        _userItems.Add(new ExpressionItem("Cosh", "Cosh()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.angle", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("COSH", 1, MathFunctions.Cosh, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Exp", "Exp()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Exp.power", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("EXP", 1, MathFunctions.Exp, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Floor", "Floor()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Floor.number", new Type[] { typeof(double), typeof(decimal) }) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("FLOOR", 1, MathFunctions.Floor, ItemType.MathFuncs);

        // Log10 reuses the Log.number key for its argument, so it shares that argument text with
        // both Log entries below.
        _userItems.Add(new ExpressionItem("Log10", "Log10()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Log.number", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("LOG10", 1, MathFunctions.Log10, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Log", "Log()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Log.number", typeof(double)) { IsShowDescription = false },
        } });
        // Log has two display entries, one for each argument count, and both map to the single LOG
        // registration below.
        _userItems.Add(new ExpressionItem("Log", "Log(,)", ItemType.MathFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Log.number", typeof(double)),
            new Argument("Log.base", typeof(double)),
        } });
        // Variable-arity functions use the overload with a minimum and a maximum count and wrap
        // the delegate in ExpressionFunction. LOG accepts 1 or 2 arguments, matching Log() and
        // Log(,) above.
        _evaluateOperation.AddFunction("LOG", 1, 2, new ExpressionFunction(MathFunctions.Log), ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Pow", "Pow(,)", ItemType.MathFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Pow.number", typeof(double)),
            new Argument("Pow.power", typeof(double)),
        } });
        _evaluateOperation.AddFunction("POW", 2, MathFunctions.Pow, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Rand", "Rand()", ItemType.MathFuncs));
        // Zero-argument functions such as Rand have no Arguments list and register a count of 0;
        // their display text is the name followed by empty parentheses.
        _evaluateOperation.AddFunction("RAND", 0, MathFunctions.Rand, ItemType.MathFuncs);

        // RandBetween declares both bounds as int, unlike the double arguments used by the other
        // math functions.
        _userItems.Add(new ExpressionItem("RandBetween", "RandBetween(,)", ItemType.MathFuncs) { Arguments = new List<Argument>(2) {
            new Argument("RandBetween.min", typeof(int)),
            new Argument("RandBetween.max", typeof(int)),
        } });
        _evaluateOperation.AddFunction("RANDBETWEEN", 2, MathFunctions.RandBetween, ItemType.MathFuncs);

        // Sign takes its argument from the same seven types in ts as Abs.
        _userItems.Add(new ExpressionItem("Sign", "Sign()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Sign.number", ts) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("SIGN", 1, MathFunctions.Sign, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Sin", "Sin()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.angle", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("SIN", 1, MathFunctions.Sin, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Sinh", "Sinh()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.angle", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("SINH", 1, MathFunctions.Sinh, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Sqrt", "Sqrt()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.number", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("SQRT", 1, MathFunctions.Sqrt, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Tan", "Tan()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.angle", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("TAN", 1, MathFunctions.Tan, ItemType.MathFuncs);

        _userItems.Add(new ExpressionItem("Tanh", "Tanh()", ItemType.MathFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.angle", typeof(double)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("TANH", 1, MathFunctions.Tanh, ItemType.MathFuncs);

        // IsNull takes one object argument and is grouped as LogicalFuncs together with Iif.
        _userItems.Add(new ExpressionItem("IsNull", "IsNull()", ItemType.LogicalFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false },
        } });
        _evaluateOperation.AddFunction("ISNULL", 1, LogicalFunctions.IsNull, ItemType.LogicalFuncs);

        // Iif has three slots, shown by the two commas in Iif(,,): a bool condition, then the
        // value for true, then the value for false. Both results are typed object.
        _userItems.Add(new ExpressionItem("Iif", "Iif(,,)", ItemType.LogicalFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Iif.condition", typeof(bool)),
            new Argument("Iif.resultTrue", typeof(object)),
            new Argument("Iif.resultFalse", typeof(object))
        } });
        _evaluateOperation.AddFunction("IIF", 3, LogicalFunctions.Iif, ItemType.LogicalFuncs);

        // Text functions begin here; most name their first argument Specified.string, the string
        // being worked on.
        _userItems.Add(new ExpressionItem("Replace", "Replace(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Replace.oldValue", typeof(string)),
            new Argument("Replace.newValue", typeof(string)) } });
        _evaluateOperation.AddFunction("REPLACE", 3, TextFunctions.Replace, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("RSet", "RSet(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("RSet.length", typeof(int)) } });
        // RSet has a two-argument and a three-argument entry. The three-argument form uses the
        // RSet.3.length key for its length, a different key from the two-argument form, and adds a
        // char argument declared as string.
        _userItems.Add(new ExpressionItem("RSet", "RSet(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("RSet.3.length", typeof(int)),
            new Argument("RSet.char", typeof(string)) } });
        // RSET accepts 2 or 3 arguments, covering both display entries above. LSet below follows
        // the same two-entry scheme with its own LSet.3.length key.
        _evaluateOperation.AddFunction("RSET", 2, 3, new ExpressionFunction(TextFunctions.RSet), ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("Remove", "Remove(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Remove.start", typeof(int)) } });
        // Remove's optional third argument is a count that follows the start position.
        _userItems.Add(new ExpressionItem("Remove", "Remove(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Remove.start", typeof(int)),
            new Argument("Remove.count", typeof(int)) } });
        // Remove accepts 2 or 3 arguments, matching Remove(,) and Remove(,,).
        _evaluateOperation.AddFunction("REMOVE", 2, 3, new ExpressionFunction(TextFunctions.Remove), ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("LSet", "LSet(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("LSet.length", typeof(int)) } });
        _userItems.Add(new ExpressionItem("LSet", "LSet(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("LSet.3.length", typeof(int)),
            new Argument("LSet.char", typeof(string)) } });
        _evaluateOperation.AddFunction("LSET", 2, 3, new ExpressionFunction(TextFunctions.LSet), ItemType.TextFuncs);

        // UCase uses its own UCase.string key, while LCase and the other single-string functions
        // share Specified.string.
        _userItems.Add(new ExpressionItem("UCase", "UCase()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("UCase.string", typeof(string)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("UCASE", 1, TextFunctions.UCase, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("LCase", "LCase()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("LCASE", 1, TextFunctions.LCase, ItemType.TextFuncs);

        // Insert is fixed at three arguments, string, index and value, unlike the 2-or-3 forms
        // around it.
        _userItems.Add(new ExpressionItem("Insert", "Insert(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Insert.index", typeof(int)),
            new Argument("Insert.value", typeof(string)) } });
        _evaluateOperation.AddFunction("INSERT", 3, TextFunctions.Insert, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("Len", "Len()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("LEN", 1, TextFunctions.Len, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("Trim", "Trim()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("TRIM", 1, TextFunctions.Trim, ItemType.TextFuncs);

        // StartsWith, EndsWith and Contains each take two strings and register exactly 2
        // arguments.
        _userItems.Add(new ExpressionItem("StartsWith", "StartsWith(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("StartsWith.value", typeof(string)) } });
        _evaluateOperation.AddFunction("STARTSWITH", 2, TextFunctions.StartsWith, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("StrReverse", "StrReverse()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("STRREVERSE", 1, TextFunctions.StrReverse, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("EndsWith", "EndsWith(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("EndsWith.value", typeof(string)) } });
        _evaluateOperation.AddFunction("ENDSWITH", 2, TextFunctions.EndsWith, ItemType.TextFuncs);

        // Contains and InStr share the Seek.value key for the searched-for text.
        _userItems.Add(new ExpressionItem("Contains", "Contains(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Seek.value", typeof(string)) } });
        _evaluateOperation.AddFunction("CONTAINS", 2, TextFunctions.Contains, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("InStr", "InStr(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Seek.value", typeof(string)) } });
        // InStr's optional third argument is a start position placed after the search value, not
        // before it.
        _userItems.Add(new ExpressionItem("InStr", "InStr(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Seek.value", typeof(string)),
            new Argument("InStr.start", typeof(int)) } });
        // INSTR accepts 2 or 3 arguments, covering both entries above.
        _evaluateOperation.AddFunction("INSTR", 2, 3, new ExpressionFunction(TextFunctions.InStr), ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("Mid", "Mid(,)", ItemType.TextFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Mid.start", typeof(int)) } });
        _userItems.Add(new ExpressionItem("Mid", "Mid(,,)", ItemType.TextFuncs) { Arguments = new List<Argument>(3) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Mid.start", typeof(int)),
            new Argument("Mid.length", typeof(int)) } });
        // Mid accepts 2 or 3 arguments: string and start, with an optional length.
        _evaluateOperation.AddFunction("MID", 2, 3, new ExpressionFunction(TextFunctions.Mid), ItemType.TextFuncs);

        // Chr and Asc both declare a string argument under the Specified.string key and register
        // exactly 1 argument.
        _userItems.Add(new ExpressionItem("Chr", "Chr()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CHR", 1, TextFunctions.Chr, ItemType.TextFuncs);

        _userItems.Add(new ExpressionItem("Asc", "Asc()", ItemType.TextFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("ASC", 1, TextFunctions.Asc, ItemType.TextFuncs);

        // Two display entries are named Concat: the & operator above and this function. They
        // differ in ItemType and text, and this one registers as CONCAT while the operator
        // registers under the & token. IsMultiArguments marks it as open-ended even though only
        // two slots are listed.
        _userItems.Add(new ExpressionItem("Concat", "Concat(,)", ItemType.TextFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(2) {
            new Argument("Specified.string", typeof(string)),
            new Argument("Concat.value", typeof(string)),
        } });
        // CONCAT accepts from 1 up to int.MaxValue arguments, so a single argument is already
        // valid despite the two slots shown.
        _evaluateOperation.AddFunction("CONCAT", 1, int.MaxValue, new ExpressionFunction(TextFunctions.Concat), ItemType.TextFuncs);

        // Now, Today and UtcNow take no arguments and, like Rand, have no Arguments list.
        _userItems.Add(new ExpressionItem("Now", "Now()", ItemType.DateTimeFuncs));
        _evaluateOperation.AddFunction("NOW", 0, DateFunctions.Now, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("Today", "Today()", ItemType.DateTimeFuncs));
        _evaluateOperation.AddFunction("TODAY", 0, DateFunctions.Today, ItemType.DateTimeFuncs);

        // Each Add* date function takes a DateTime followed by a double amount and registers
        // exactly 2 arguments.
        _userItems.Add(new ExpressionItem("AddDays", "AddDays(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddDays.days", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ADDDAYS", 2, DateFunctions.AddDays, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddHours", "AddHours(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddHours.hours", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ADDHOURS", 2, DateFunctions.AddHours, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddMilliSeconds", "AddMilliSeconds(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddMilliSeconds.milliseconds", typeof(double)),
        } });
        _evaluateOperation.AddFunction("ADDMILLISECONDS", 2, DateFunctions.AddMilliSeconds, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddMinutes", "AddMinutes(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddMinutes.minutes", typeof(double)),
             } });
        _evaluateOperation.AddFunction("ADDMINUTES", 2, DateFunctions.AddMinutes, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddMonths", "AddMonths(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddMonths.months", typeof(double)) } });
        _evaluateOperation.AddFunction("ADDMONTHS", 2, DateFunctions.AddMonths, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddSeconds", "AddSeconds(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddSeconds.seconds", typeof(double)) } });
        _evaluateOperation.AddFunction("ADDSECONDS", 2, DateFunctions.AddSeconds, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddTicks", "AddTicks(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddTicks.ticks", typeof(double)) } });
        _evaluateOperation.AddFunction("ADDTICKS", 2, DateFunctions.AddTicks, ItemType.DateTimeFuncs);

        // AddTimeSpan also declares its second argument as double, the same as the other Add*
        // functions.
        _userItems.Add(new ExpressionItem("AddTimeSpan", "AddTimeSpan(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddTimeSpan.timespan", typeof(double)) } });
        _evaluateOperation.AddFunction("ADDTIMESPAN", 2, DateFunctions.AddTimeSpan, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("AddYears", "AddYears(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date", typeof(DateTime)),
            new Argument("AddYears.years", typeof(double))
        } });
        _evaluateOperation.AddFunction("ADDYEARS", 2, DateFunctions.AddYears, ItemType.DateTimeFuncs);

        // DateDiffDay uses its own date1 and date2 keys, while the other DateDiff functions share
        // Specified.date1 and Specified.date2. All six take two DateTime values and register a
        // count of 2.
        _userItems.Add(new ExpressionItem("DateDiffDay", "DateDiffDay(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("DateDiffDay.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("DateDiffDay.date2", typeof(DateTime)) { IsShowDescription = false }
        } });
        _evaluateOperation.AddFunction("DATEDIFFDAY", 2, DateFunctions.DateDiffDay, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("DateDiffHour", "DateDiffHour(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("Specified.date2", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("DATEDIFFHOUR", 2, DateFunctions.DateDiffHour, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("DateDiffMilliSecond", "DateDiffMilliSecond(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("Specified.date2", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("DATEDIFFMILLISECOND", 2, DateFunctions.DateDiffMilliSecond, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("DateDiffMinute", "DateDiffMinute(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("Specified.date2", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("DATEDIFFMINUTE", 2, DateFunctions.DateDiffMinute, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("DateDiffSecond", "DateDiffSecond(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("Specified.date2", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("DATEDIFFSECOND", 2, DateFunctions.DateDiffSecond, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("DateDiffTick", "DateDiffTick(,)", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(2) {
            new Argument("Specified.date1", typeof(DateTime)) { IsShowDescription = false },
            new Argument("Specified.date2", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("DATEDIFFTICK", 2, DateFunctions.DateDiffTick, ItemType.DateTimeFuncs);

        // Each Get* function takes one DateTime under the Specified.date key and registers exactly
        // 1 argument.
        _userItems.Add(new ExpressionItem("GetDate", "GetDate()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETDATE", 1, DateFunctions.GetDate, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetDay", "GetDay()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETDAY", 1, DateFunctions.GetDay, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetDayOfWeek", "GetDayOfWeek()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETDAYOFWEEK", 1, DateFunctions.GetDayOfWeek, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetDayOfYear", "GetDayOfYear()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETDAYOFYEAR", 1, DateFunctions.GetDayOfYear, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetHour", "GetHour()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETHOUR", 1, DateFunctions.GetHour, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetMilliSecond", "GetMilliSecond()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETMILLISECOND", 1, DateFunctions.GetMilliSecond, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetMinute", "GetMinute()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETMINUTE", 1, DateFunctions.GetMinute, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetMonth", "GetMonth()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETMONTH", 1, DateFunctions.GetMonth, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetSecond", "GetSecond()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETSECOND", 1, DateFunctions.GetSecond, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetTimeOfDay", "GetTimeOfDay()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETTIMEOFDAY", 1, DateFunctions.GetTimeOfDay, ItemType.DateTimeFuncs);

        _userItems.Add(new ExpressionItem("GetYear", "GetYear()", ItemType.DateTimeFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.date", typeof(DateTime)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("GETYEAR", 1, DateFunctions.GetYear, ItemType.DateTimeFuncs);

        // Like Now and Today, UtcNow is registered with a count of 0.
        _userItems.Add(new ExpressionItem("UtcNow", "UtcNow()", ItemType.DateTimeFuncs));
        _evaluateOperation.AddFunction("UTCNOW", 0, DateFunctions.UtcNow, ItemType.DateTimeFuncs);

        // Aggregate functions accept from 1 up to int.MaxValue arguments. Each display entry sets
        // IsMultiArguments and shows a single slot. Average, Max, Min and Sum accept the seven
        // types in ts, while Count, First and Last accept object.
        _userItems.Add(new ExpressionItem("Average", "Average()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", ts) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("AVERAGE", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Average), ItemType.AggregateFuncs);

        // Count accepts object, so it takes values of any type, unlike Average and Sum.
        _userItems.Add(new ExpressionItem("Count", "Count()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("COUNT", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Count), ItemType.AggregateFuncs);

        _userItems.Add(new ExpressionItem("First", "First()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("FIRST", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.First), ItemType.AggregateFuncs);

        _userItems.Add(new ExpressionItem("Last", "Last()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("LAST", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Last), ItemType.AggregateFuncs);

        _userItems.Add(new ExpressionItem("Max", "Max()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", ts) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("MAX", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Max), ItemType.AggregateFuncs);

        _userItems.Add(new ExpressionItem("Min", "Min()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", ts) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("MIN", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Min), ItemType.AggregateFuncs);

        _userItems.Add(new ExpressionItem("Sum", "Sum()", ItemType.AggregateFuncs) { IsMultiArguments = true, Arguments = new List<Argument>(1) {
            new Argument("Specified.value", ts) { IsShowDescription = false } } });
        _evaluateOperation.AddFunction("SUM", 1, int.MaxValue, new ExpressionFunction(AggregateFunctions.Sum), ItemType.AggregateFuncs);

        // Conversion functions each take exactly one argument, except CType. Most declare string
        // as the argument type, but CBool declares bool, and CObj, CSByte and CStr declare object.
        _userItems.Add(new ExpressionItem("CBool", "CBool()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(bool)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CBOOL", 1, ConvertFunctions.CBool, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CByte", "CByte()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CBYTE", 1, ConvertFunctions.CByte, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CChar", "CChar()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CCHAR", 1, ConvertFunctions.CChar, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CDate", "CDate()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CDATE", 1, ConvertFunctions.CDate, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CDbl", "CDbl()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CDBL", 1, ConvertFunctions.CDbl, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CDec", "CDec()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CDEC", 1, ConvertFunctions.CDec, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CInt", "CInt()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CINT", 1, ConvertFunctions.CInt, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CLng", "CLng()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CLNG", 1, ConvertFunctions.CLng, ItemType.ConvertFuncs);

        // CObj and CStr use the Specified.value key instead of Convert.string.
        _userItems.Add(new ExpressionItem("CObj", "CObj()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("COBJ", 1, ConvertFunctions.CObj, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CSByte", "CSByte()", ItemType.ConvertFuncs) {Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(object)) { IsShowDescription = false }  }});
        _evaluateOperation.AddFunction("CSBYTE", 1, ConvertFunctions.CSByte, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CShort", "CShort()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CSHORT", 1, ConvertFunctions.CShort, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CSng", "CSng()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Convert.string", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CSNG", 1, ConvertFunctions.CSng, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CStr", "CStr()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("Specified.value", typeof(object)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CSTR", 1, ConvertFunctions.CStr, ItemType.ConvertFuncs);

        // CType is the only two-argument conversion: a value of any type, followed by the target
        // type given as a string.
        _userItems.Add(new ExpressionItem("CType", "CType(,)", ItemType.ConvertFuncs) { Arguments = new List<Argument>(2) {
            new Argument("CType.value", typeof(object)),
            new Argument("CType.type", typeof(string)) } });
        _evaluateOperation.AddFunction("CTYPE", 2, ConvertFunctions.CType, ItemType.ConvertFuncs);

        // CUint, CULong and CUShort use their own value keys rather than Convert.string.
        _userItems.Add(new ExpressionItem("CUint", "CUint()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("CUint.value", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CUINT", 1, ConvertFunctions.CUint, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CULong", "CULong()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("CULong.value", typeof(string)) { IsShowDescription = false }  } });
        _evaluateOperation.AddFunction("CULONG", 1, ConvertFunctions.CULong, ItemType.ConvertFuncs);

        _userItems.Add(new ExpressionItem("CUShort", "CUShort()", ItemType.ConvertFuncs) { Arguments = new List<Argument>(1) {
            new Argument("CUShort.value", typeof(string)) { IsShowDescription = false }  } });
        // Init's final registration. GetExpressionItems returns all these entries after the
        // fields, in the same order as the Add calls above.
        _evaluateOperation.AddFunction("CUSHORT", 1, ConvertFunctions.CUShort, ItemType.ConvertFuncs);
    }
}
