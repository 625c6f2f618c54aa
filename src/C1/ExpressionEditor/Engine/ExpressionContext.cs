/*
 * Keeps case-insensitive tables of constants, operators and functions, filled by the Add methods,
 * plus the record list bound by SetData. Check and Evaluate both compile through Tokenize, which
 * cuts the text into ranged tokens. The nested Parser then descends through Or, And, Not,
 * comparisons, Sum, Product, Unary and Primary to build a tree of Expr closures. Running a tree
 * reads fields at Position, while aggregate calls walk every record through Gather and put
 * Position back. Parentheses and every other symbol must be registered as operators before
 * compiling, since the tokenizer and parser look them up in _operators.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using C1.ExpressionEditor.Localization;
using Microsoft.VisualBasic.CompilerServices;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>
    /// Holds the constants, operators, functions and data of expressions; parses, checks and evaluates them.
    /// Operators follow VB (Option Strict Off, binary string compare): "1" + 2 is 3, "a" + "b" is "ab".
    /// </summary>
    public class ExpressionContext
    {
        private class Operator { public OperatorKind Kind; public OperatorPriority Priority; }
        /// <summary>
        /// Min and Max bound the argument count checked when a call is parsed; Type decides in Name
        /// whether arguments are evaluated once or gathered over every record.
        /// </summary>
        private class Function { public int Min, Max; public Func<List<object>, object> Body; public ItemType Type; }
        /// <summary>
        /// Start and End give the covered text range, End exclusive, and are used for error ranges;
        /// Eval recomputes on each call, so one compiled tree gives a different value at each
        /// Position.
        /// </summary>
        private class Expr { public int Start, End; public Func<object> Eval; }

        /// <summary>
        /// All three tables ignore case, so "mod", "Mod" and "MOD" are one entry, and re-adding a
        /// name replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, object> _constants = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Operator> _operators = new Dictionary<string, Operator>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, Function> _functions = new Dictionary<string, Function>(StringComparer.OrdinalIgnoreCase);
        private IList _list;
        private PropertyDescriptorCollection _props;

        /// <summary>The current record of the data source.</summary>
        public int Position { get; set; }

        public void AddConstant(string name, object value) => _constants[name] = value;

        /// <summary>
        /// Operators longer than one character, such as "&lt;=" or a word like "Mod", need the
        /// string overload; the tokenizer matches symbols of at most two characters.
        /// </summary>
        public void AddOperator(char op, OperatorKind kind, OperatorPriority priority) => AddOperator(op.ToString(), kind, priority);

        public void AddOperator(string op, OperatorKind kind, OperatorPriority priority) =>
            _operators[op] = new Operator { Kind = kind, Priority = priority };

        public void AddFunction(string name, int argCount, ExpressionFunction function, ItemType type) =>
            AddFunction(name, argCount, argCount, function, type);

        public void AddFunction(string name, int minArgs, int maxArgs, ExpressionFunction function, ItemType type) =>
            AddFunction(name, minArgs, maxArgs, new Func<List<object>, object>(function), type);

        public void AddFunction(string name, int minArgs, int maxArgs, Func<List<object>, object> function, ItemType type) =>
            _functions[name] = new Function { Min = minArgs, Max = maxArgs, Body = function, Type = type };

        /// <summary>Binds the records of dataSource (its dataMember list when given); null means no data. An unknown dataMember throws ArgumentException.</summary>
        public void SetData(object dataSource, string dataMember)
        {
            IList list = null;
            PropertyDescriptorCollection props = null;
            if (dataSource != null)
            {
                // dataMember selects a nested list, as in data binding; a source that is not a
                // list is wrapped in a one-element array, so it reads as a single record.
                object source = ListBindingHelper.GetList(dataSource, dataMember);
                list = source as IList ?? new[] { source };
                props = ListBindingHelper.GetListItemProperties(source);
            }
            _list = list;
            _props = props;
            // Resetting to the first record keeps an old Position from pointing past a shorter new
            // list.
            Position = 0;
        }

        public List<string> GetFields() => Props.Select(p => p.Name).ToList();

        /// <summary>Field name to its display name, for fields whose display name differs.</summary>
        public Dictionary<string, List<string>> GetAliasAndFieldNames() =>
            Props.Where(p => p.DisplayName != p.Name).ToDictionary(p => p.Name, p => new List<string> { p.DisplayName });

        /// <summary>All problems found; an expression free of syntax, name, field and argument-count problems is evaluated to find evaluation errors.</summary>
        public List<ErrorInfo> Check(string expression)
        {
            var errors = new List<ErrorInfo>();
            Expr e = Compile(expression, errors);
            // Compile can return a tree even after collecting name, field or argument-count
            // errors; those nodes yield null, so the tree is run only when the list is empty.
            if (e != null && errors.Count == 0)
            {
                try { e.Eval(); }
                catch (ExpressionException x) { errors.Add(x.Error); }
            }
            return errors;
        }

        /// <summary>The value of the expression (null when it is blank); throws ExpressionException on the first problem.</summary>
        public object Evaluate(string expression)
        {
            var errors = new List<ErrorInfo>();
            Expr e = Compile(expression, errors);
            // Errors are in the order found, so tokenizer errors come before parser ones; a blank
            // expression compiles to null with no error and gives null.
            if (errors.Count > 0)
                throw new ExpressionException(errors[0]);
            return e?.Eval();
        }

        /// <summary>
        /// Null reads as empty and errors are dropped: an unterminated string or field still yields
        /// a token to colour, while an unknown character yields none.
        /// </summary>
        public List<ExpressionToken> GetTokens(string expression) => Tokenize(expression ?? "", new List<ErrorInfo>());

        private IEnumerable<PropertyDescriptor> Props => _props?.Cast<PropertyDescriptor>() ?? Enumerable.Empty<PropertyDescriptor>();

        /// <summary>
        /// The name is matched first, ignoring case, then the display name: with a field Price
        /// shown as "Unit Price", both [price] and [unit price] resolve.
        /// </summary>
        private PropertyDescriptor FindField(string name) =>
            _props?.Find(name, true) ?? Props.FirstOrDefault(p => string.Equals(p.DisplayName, name, StringComparison.OrdinalIgnoreCase));

        private object FieldValue(PropertyDescriptor field)
        {
            // A field is found only when data is bound, so _list is set here; a Position outside
            // the list reads as null, and DBNull becomes null, so operators and aggregates treat
            // database nulls as missing values.
            object value = Position >= 0 && Position < _list.Count ? field.GetValue(_list[Position]) : null;
            return value is DBNull ? null : value;
        }

        /// <summary>The arguments of an aggregate: each one's value for every record in turn.</summary>
        private List<object> Gather(List<Expr> args)
        {
            // Without data there are no records to walk, so each argument is evaluated once.
            if (_list == null)
                return args.Select(a => a.Eval()).ToList();
            var values = new List<object>();
            int saved = Position;
            // The finally restores Position even when an argument throws, so a failed or nested
            // aggregate does not leave field reads at the end of the list.
            try
            {
                // Values are appended record by record in argument order: two arguments A and B
                // over two records give A0, B0, A1, B1, and Sum([Price]) over three rows receives
                // three prices.
                for (Position = 0; Position < _list.Count; Position++)
                    values.AddRange(args.Select(a => a.Eval()));
            }
            finally { Position = saved; }
            return values;
        }

        private static object Apply(OperatorKind kind, object l, object r)
        {
            // Only binary operators are mapped here; Not is applied by the parser, and parentheses
            // never reach evaluation. The false argument selects binary text comparison, so "a" =
            // "A" is False.
            switch (kind)
            {
                case OperatorKind.PLUS: return Operators.AddObject(l, r);
                case OperatorKind.CONCAT: return Operators.ConcatenateObject(l, r);
                case OperatorKind.MINUS: return Operators.SubtractObject(l, r);
                case OperatorKind.MULTIPLY: return Operators.MultiplyObject(l, r);
                case OperatorKind.DIVIDE: return Operators.DivideObject(l, r);
                case OperatorKind.MOD: return Operators.ModObject(l, r);
                case OperatorKind.EQUAL: return Operators.CompareObjectEqual(l, r, false);
                case OperatorKind.NEQUAL: return Operators.CompareObjectNotEqual(l, r, false);
                case OperatorKind.GREATERTHAN: return Operators.CompareObjectGreater(l, r, false);
                case OperatorKind.LESSTHAN: return Operators.CompareObjectLess(l, r, false);
                case OperatorKind.GEQUAL: return Operators.CompareObjectGreaterEqual(l, r, false);
                case OperatorKind.LEQUAL: return Operators.CompareObjectLessEqual(l, r, false);
                case OperatorKind.AND: return Operators.AndObject(l, r);
                case OperatorKind.OR: return Operators.OrObject(l, r);
                default: throw new InvalidOperationException(kind.ToString());
            }
        }

        private List<ExpressionToken> Tokenize(string s, List<ErrorInfo> errors)
        {
            var tokens = new List<ExpressionToken>();
            for (int i = 0; i < s.Length;)
            {
                char c = s[i];
                int start = i;
                TokenKind kind;
                if (char.IsWhiteSpace(c)) { i++; continue; }
                // Reads digits with an optional fraction that needs a digit after the point:
                // "3.25" is one number, while in "3." the point is left for the operator lookup;
                // there is no sign or exponent.
                if (char.IsDigit(c))
                {
                    while (i < s.Length && char.IsDigit(s[i])) i++;
                    if (i + 1 < s.Length && s[i] == '.' && char.IsDigit(s[i + 1]))
                        for (i++; i < s.Length && char.IsDigit(s[i]); i++) { }
                    kind = TokenKind.Number;
                }
                else if (c == '"')
                {
                    // A doubled quote is an escaped quote and is stepped over in one move; the
                    // loop ends at a lone quote or at the end of the text.
                    for (i++; i < s.Length && (s[i] != '"' || (i + 1 < s.Length && s[i + 1] == '"'));)
                        i += s[i] == '"' ? 2 : 1;
                    // An unterminated string still becomes a token, with an error running from the
                    // opening quote to the end of the text.
                    if (i < s.Length)
                        i++;
                    else
                        errors.Add(new ErrorInfo(ErrorKind.Syntax, RuntimeStrings.Errors.UnterminatedString, start, s.Length - start));
                    kind = TokenKind.String;
                }
                else if (c == '[')
                {
                    // A field runs to the next ']' with no escape, so field names cannot contain
                    // one; IndexOf returning -1 makes i zero, which marks a missing bracket.
                    i = s.IndexOf(']', i) + 1;
                    if (i == 0)
                    {
                        i = s.Length;
                        errors.Add(new ErrorInfo(ErrorKind.Syntax, RuntimeStrings.Errors.UnterminatedField, start, s.Length - start));
                    }
                    kind = TokenKind.Field;
                }
                else if (char.IsLetter(c) || c == '_')
                {
                    while (i < s.Length && (char.IsLetterOrDigit(s[i]) || s[i] == '_')) i++;
                    string word = s.Substring(start, i - start);
                    // Operators win over functions and functions over constants, so word operators
                    // like "And" cannot be shadowed; unregistered words become identifiers for the
                    // parser to report.
                    kind = _operators.ContainsKey(word) ? TokenKind.Operator : _functions.ContainsKey(word) ? TokenKind.Function
                        : _constants.ContainsKey(word) ? TokenKind.Constant : TokenKind.Identifier;
                }
                else if (c == ',') { i++; kind = TokenKind.Comma; }
                else
                {
                    Operator op;
                    // Two characters are tried first, so "<=" or "<>" wins over "<"; otherwise one
                    // character is taken.
                    i += i + 1 < s.Length && _operators.TryGetValue(s.Substring(i, 2), out op) ? 2 : 1;
                    // An unknown character is reported and skipped without a token, so tokenizing
                    // goes on and can collect more errors.
                    if (!_operators.TryGetValue(s.Substring(start, i - start), out op))
                    {
                        errors.Add(new ErrorInfo(ErrorKind.Syntax, string.Format(RuntimeStrings.Errors.UnexpectedToken, c), start, 1));
                        continue;
                    }
                    kind = op.Kind == OperatorKind.LPARENTHESIS || op.Kind == OperatorKind.RPARENTHESIS ? TokenKind.Parenthesis : TokenKind.Operator;
                }
                tokens.Add(new ExpressionToken(kind, start, i - start));
            }
            return tokens;
        }

        /// <summary>Tokenizes and parses; syntax errors stop it, unknown names, fields and argument counts are collected.</summary>
        private Expr Compile(string expression, List<ErrorInfo> errors)
        {
            expression = expression ?? "";
            var tokens = Tokenize(expression, errors);
            if (errors.Count > 0 || tokens.Count == 0)
                return null;
            var parser = new Parser(this, expression, tokens, errors);
            try
            {
                // Parsing starts at the loosest level; tokens left over after a complete
                // expression, as in "1 2", are a syntax error at the first of them.
                Expr e = parser.Or();
                if (parser.Peek != null)
                    throw parser.Unexpected(parser.Peek);
                return e;
            }
            catch (ExpressionException x)
            {
                // A thrown syntax error is appended after the errors collected so far, and the
                // partial tree is discarded.
                errors.Add(x.Error);
                return null;
            }
        }

        private class Parser
        {
            private readonly ExpressionContext _c;
            private readonly string _s;
            private readonly List<ExpressionToken> _t;
            private readonly List<ErrorInfo> _errors;
            private int _p;

            public Parser(ExpressionContext context, string s, List<ExpressionToken> tokens, List<ErrorInfo> errors)
            {
                _c = context;
                _s = s;
                _t = tokens;
                _errors = errors;
            }

            public ExpressionToken Peek => _p < _t.Count ? _t[_p] : null;

            private string Text(ExpressionToken t) => _s.Substring(t.Start, t.Length);

            /// <summary>
            /// Only operator and parenthesis tokens have an entry; anything else gives null, which
            /// ends every Binary loop.
            /// </summary>
            private Operator Op(ExpressionToken t) =>
                t != null && (t.Kind == TokenKind.Operator || t.Kind == TokenKind.Parenthesis) ? _c._operators[Text(t)] : null;

            public ExpressionException Unexpected(ExpressionToken t) =>
                Error(ErrorKind.Syntax, string.Format(RuntimeStrings.Errors.UnexpectedToken, Text(t)), t.Start, t.Length);

            private static ExpressionException Error(ErrorKind kind, string message, int start, int length) =>
                new ExpressionException(new ErrorInfo(kind, message, start, length));

            /// <summary>A node whose failures become evaluation errors over its range.</summary>
            private static Expr Node(int start, int end, Func<object> eval) => new Expr
            {
                Start = start,
                End = end,
                Eval = () =>
                {
                    // Failures such as an invalid cast or an integer Mod by zero become evaluation
                    // errors over this node's range; an ExpressionException from an inner node
                    // passes through, so the innermost range is reported.
                    try { return eval(); }
                    catch (Exception e) when (!(e is ExpressionException))
                    {
                        string message = e is DivideByZeroException ? RuntimeStrings.Errors.DivisionByZero : string.Format(RuntimeStrings.Errors.EvaluationFailed, e.Message);
                        throw Error(ErrorKind.Evaluation, message, start, end - start);
                    }
                }
            };

            private static Expr Const(ExpressionToken t, object value) => new Expr { Start = t.Start, End = t.Start + t.Length, Eval = () => value };

            /// <summary>
            /// Binary operators associate to the left: "10 - 3 - 2" builds (10 - 3) - 2, which is
            /// 5. The operand and kind are copied into locals because the closure would otherwise
            /// see left after it is reassigned and evaluate itself.
            /// </summary>
            private Expr Binary(Func<Expr> next, Func<Operator, bool> match)
            {
                Expr left = next();
                for (Operator op = Op(Peek); op != null && match(op); op = Op(Peek))
                {
                    _p++;
                    Expr l = left, r = next();
                    OperatorKind kind = op.Kind;
                    left = Node(l.Start, r.End, () => Apply(kind, l.Eval(), r.Eval()));
                }
                return left;
            }

            public Expr Or() => Binary(And, o => o.Kind == OperatorKind.OR);

            private Expr And() => Binary(Not, o => o.Kind == OperatorKind.AND);

            /// <summary>
            /// Not binds looser than comparisons and tighter than And: "Not 1 = 2" is Not (1 = 2),
            /// "Not a And b" is (Not a) And b, and recursion allows Not Not x.
            /// </summary>
            private Expr Not()
            {
                if (Op(Peek)?.Kind != OperatorKind.NOT)
                    return Binary(Sum, o => o.Priority == OperatorPriority.RIGHT);
                ExpressionToken t = _t[_p++];
                Expr e = Not();
                return Node(t.Start, e.End, () => Operators.NotObject(e.Eval()));
            }

            private Expr Sum() => Binary(Product, o => o.Priority == OperatorPriority.LEFT);

            private Expr Product() => Binary(Unary, o => o.Priority == OperatorPriority.NO);

            /// <summary>
            /// Prefix signs bind tighter than any binary operator and can repeat: "-2 * 3" is (-2)
            /// * 3, and "- -2" is 2.
            /// </summary>
            private Expr Unary()
            {
                OperatorKind? kind = Op(Peek)?.Kind;
                if (kind != OperatorKind.MINUS && kind != OperatorKind.PLUS)
                    return Primary();
                ExpressionToken t = _t[_p++];
                Expr e = Unary();
                Func<object, object> f = kind == OperatorKind.MINUS ? (Func<object, object>)Operators.NegateObject : Operators.PlusObject;
                return Node(t.Start, e.End, () => f(e.Eval()));
            }

            private Expr Primary()
            {
                // Running out of tokens, as in "1 +", is reported at the end of the text with
                // length zero.
                ExpressionToken t = Peek ?? throw Error(ErrorKind.Syntax, RuntimeStrings.Errors.UnexpectedEnd, _s.Length, 0);
                _p++;
                string text = Text(t);
                switch (t.Kind)
                {
                    case TokenKind.Number:
                        // NumberStyles.None admits only digits, so "42" becomes an int, while
                        // "3.5" or a value too large for int, such as "3000000000", becomes a
                        // double.
                        return Const(t, int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out int n) ? n : (object)double.Parse(text, CultureInfo.InvariantCulture));
                    case TokenKind.String:
                        return Const(t, text.Substring(1, text.Length - 2).Replace("\"\"", "\""));
                    case TokenKind.Field:
                        string name = text.Substring(1, text.Length - 2);
                        PropertyDescriptor field = _c.FindField(name);
                        // An unknown field is recorded rather than thrown, so parsing continues
                        // and finds further problems; its node yields null.
                        if (field == null)
                            _errors.Add(new ErrorInfo(ErrorKind.UnknownField, string.Format(RuntimeStrings.Errors.UnknownField, name), t.Start, t.Length));
                        return Node(t.Start, t.Start + t.Length, () => field == null ? null : _c.FieldValue(field));
                    case TokenKind.Parenthesis when Op(t).Kind == OperatorKind.LPARENTHESIS:
                        Expr inner = Or();
                        return new Expr { Start = t.Start, End = Close(t), Eval = inner.Eval };
                    case TokenKind.Function:
                    case TokenKind.Constant:
                    case TokenKind.Identifier:
                        return Name(t, text);
                }
                throw Unexpected(t);
            }

            /// <summary>Consumes the ')' that closes open and returns the end of it.</summary>
            private int Close(ExpressionToken open)
            {
                ExpressionToken t = Peek;
                if (Op(t)?.Kind == OperatorKind.RPARENTHESIS)
                {
                    _p++;
                    return t.Start + 1;
                }
                // At the end of input the error points at the unmatched '(', so the user sees
                // which one is open; any other token is reported as unexpected.
                throw t == null ? Error(ErrorKind.Syntax, RuntimeStrings.Errors.MissingParenthesis, open.Start, 1) : Unexpected(t);
            }

            /// <summary>A constant, or a function call (parentheses optional without arguments).</summary>
            private Expr Name(ExpressionToken t, string text)
            {
                // A following '(' makes this a call even if a constant has the name; without it a
                // constant wins, and a bare function name is called with no arguments.
                bool call = Op(Peek)?.Kind == OperatorKind.LPARENTHESIS;
                if (!call && _c._constants.TryGetValue(text, out object value))
                    return Const(t, value);
                var args = new List<Expr>();
                int end = t.Start + t.Length;
                if (call)
                {
                    ExpressionToken open = _t[_p++];
                    // Empty parentheses give no arguments; otherwise each comma-separated argument
                    // is a full expression, so calls can nest.
                    if (Op(Peek)?.Kind != OperatorKind.RPARENTHESIS)
                    {
                        args.Add(Or());
                        while (Peek?.Kind == TokenKind.Comma)
                        {
                            _p++;
                            args.Add(Or());
                        }
                    }
                    end = Close(open);
                }
                if (!_c._functions.TryGetValue(text, out Function f))
                {
                    _errors.Add(new ErrorInfo(ErrorKind.UnknownName, string.Format(RuntimeStrings.Errors.UnknownName, text), t.Start, t.Length));
                    return new Expr { Start = t.Start, End = end, Eval = () => null };
                }
                // A wrong count is recorded but the node is still built; Check and Evaluate won't
                // run it because the error list is not empty.
                if (args.Count < f.Min || args.Count > f.Max)
                    _errors.Add(new ErrorInfo(ErrorKind.ArgumentCount, string.Format(RuntimeStrings.Errors.ArgumentCount, text, args.Count), t.Start, end - t.Start));
                // Aggregates receive the flat list from Gather, one value per argument per record;
                // other functions get each argument evaluated once at the current Position.
                return Node(t.Start, end, () => f.Body(f.Type == ItemType.AggregateFuncs ? _c.Gather(args) : args.Select(a => a.Eval()).ToList()));
            }
        }
    }
}
