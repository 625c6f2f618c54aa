/*
 * Tests the expression engine directly, using an ExpressionContext over a three-row table (Price
 * 3, 4 and null; Name a, b, c) and a lexer built on the same context. Theories check operator
 * precedence and VB-style conversions, built-in functions, aggregates, DisplayName aliases, user
 * functions, argument counts, error kinds with their text ranges, and the token classification of
 * one line.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using C1.ExpressionEditor.Engine;
using Xunit;

namespace C1.Win.ExpressionEditor.Tests
{
    public class EngineTests
    {
        public class Product
        {
            /// <summary>
            /// Gives field Price the alias "Unit Price", matched below in lower case.
            /// </summary>
            [DisplayName("Unit Price")]
            public decimal Price { get; set; }
        }

        private readonly ExpressionContext _context = new ExpressionContext();
        private readonly ExpressionLexer _lexer;

        public EngineTests()
        {
            _lexer = new ExpressionLexer(_context);
            var table = new DataTable();
            table.Columns.Add("Price", typeof(int));
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add(3, "a");
            table.Rows.Add(4, "b");
            table.Rows.Add(DBNull.Value, "c");
            // With no member the table is used directly; expressions read the first record, Price
            // 3, unless Position moves it.
            _context.SetData(table, null);
        }

        /// <summary>
        /// Traces: (3 + 2) * 3 = 15, and 15 Mod 4 = 3. Mod keeps the dividend's sign, so -7 Mod 3 =
        /// -1. Int overflow widens to long. A numeric string plus a number gives a double. Not
        /// binds tighter than And but looser than =. A doubled quote is one quote, and Nothing
        /// joins as empty.
        /// </summary>
        [Theory]
        [InlineData("([Price] + 2) * 3 Mod 4", 3)]
        [InlineData("1 + 2 * -3", -5)]
        [InlineData("1 mOD 2 + [price]", 4)]
        [InlineData("Not 1 = 2 And False", false)]
        [InlineData("True Or False And False", true)]
        [InlineData("7 / 2", 3.5)]
        [InlineData("-7 Mod 3", -1)]
        [InlineData("2147483647 + 1", 2147483648L)]
        [InlineData("\"1\" + 2", 3.0)]
        [InlineData("\"a\" + \"b\"", "ab")]
        [InlineData("\"a\"\"\" & Nothing & 1.5", "a\"1.5")]
        [InlineData("\"b\" > \"a\" And 1 <= 1.0 And 2 <> 3", true)]
        public void OperatorsFollowPrecedenceAndVbRules(string expression, object expected)
        {
            Assert.Equal(expected, _context.Evaluate(expression));
        }

        /// <summary>
        /// Mid and InStr count from 1: InStr("hello", "l", 4) = 4, times 10, plus 0 when nothing is
        /// found. Insert and Remove count from 0. CInt rounds halves to even, 2 + 4 = 6. 2020 is a
        /// leap year, so Jan 1 to Mar 1 is 31 + 29 = 60 days.
        /// </summary>
        [Theory]
        [InlineData("Mid(\"hello\", 2, 3) & UCase(Trim(\" x \"))", "ellX")]
        [InlineData("InStr(\"hello\", \"l\", 4) * 10 + InStr(\"hello\", \"z\")", 40)]
        [InlineData("RSet(\"ab\", 4, \"*\") & LSet(\"abcdef\", 3)", "**ababc")]
        [InlineData("Remove(Insert(\"ac\", 1, \"b\"), 0, 1)", "bc")]
        [InlineData("DateDiffDay(\"2020-01-01\", \"2020-03-01\")", 60)]
        [InlineData("GetMonth(AddMonths(CDate(\"2020-01-31\"), 1))", 2)]
        [InlineData("Iif([Price] = 3, 0, 100 / ([Price] - 3))", 0)]
        [InlineData("CInt(2.5) + CInt(3.5)", 6)]
        [InlineData("CType(\"12\", \"Integer\") + CType(1, \"System.Int64\")", 13L)]
        [InlineData("Round(Log(8, 2), 0)", 3.0)]
        public void FunctionsEvaluate(string expression, object expected)
        {
            Assert.Equal(expected, _context.Evaluate(expression));
        }

        [Theory]
        [InlineData("Sum([Price])", 7)]
        [InlineData("Count([Price]) + Count([Name])", 5)]
        [InlineData("Max([Price]) * 10 + Min([Price])", 43)]
        [InlineData("Average([Price])", 3.5)]
        [InlineData("First([Name]) & Last([Name])", "ac")]
        public void AggregatesRunOverEveryRecord(string expression, object expected)
        {
            // Aggregates ignore the current record and skip nulls: Sum 3 + 4 = 7, Counts 2 + 3 =
            // 5, Max and Min 40 + 3, Average 3.5, First a and Last c. Position 1 still makes
            // [Price] 4.
            _context.Position = 1;
            Assert.Equal(expected, _context.Evaluate(expression));
            Assert.Equal(4, _context.Evaluate("[Price]"));
        }

        [Fact]
        public void AliasResolvesToItsField()
        {
            _context.SetData(new List<Product> { new Product { Price = 2.5m } }, null);

            Assert.Equal(5m, _context.Evaluate("[unit price] * 2"));
            Assert.Contains(_lexer.GetExpressionItems(), i => i.Name == "Unit Price" && i.FieldName == "Price");
        }

        [Fact]
        public void UserFunctionEvaluatesUnderItsName()
        {
            var item = new ExpressionItem("Half", "Half()", ItemType.MathFuncs);
            _lexer.AddFunction(new List<ExpressionItem> { item }, args => Convert.ToDouble(args[0]) / 2, 1, 1);

            Assert.Equal(2.5, _context.Evaluate("half([Price] + 2)"));
        }

        /// <summary>
        /// Mid takes two or three arguments, Sum needs at least one, and Now is valid without
        /// parentheses.
        /// </summary>
        [Theory]
        [InlineData("Mid(\"abc\")", false)]
        [InlineData("Mid(\"abc\", 2)", true)]
        [InlineData("Mid(\"abc\", 2, 1)", true)]
        [InlineData("Mid(\"abc\", 2, 1, 0)", false)]
        [InlineData("Sum()", false)]
        [InlineData("Now", true)]
        public void ArgumentCountMustBeWithinRange(string expression, bool valid)
        {
            Assert.Equal(valid, _context.Check(expression).Count == 0);
        }

        /// <summary>
        /// A missing operand sits at the end with length 0; an unclosed parenthesis marks its own
        /// character. A field, an unknown name or a whole call marks its full text. In "2 * (7 Mod
        /// 0)" the range 5..12 covers the Mod inside the parentheses.
        /// </summary>
        [Theory]
        [InlineData("1 +", ErrorKind.Syntax, 3, 0)]
        [InlineData("(1 + 2", ErrorKind.Syntax, 0, 1)]
        [InlineData("1 2", ErrorKind.Syntax, 2, 1)]
        [InlineData("1 $ 2", ErrorKind.Syntax, 2, 1)]
        [InlineData("\"abc", ErrorKind.Syntax, 0, 4)]
        [InlineData("[Price", ErrorKind.Syntax, 0, 6)]
        [InlineData("1 + Foo(1)", ErrorKind.UnknownName, 4, 3)]
        [InlineData("[Nope] + 1", ErrorKind.UnknownField, 0, 6)]
        [InlineData("Abs(1, 2)", ErrorKind.ArgumentCount, 0, 9)]
        [InlineData("2 * (7 Mod 0)", ErrorKind.Evaluation, 5, 7)]
        [InlineData("1 + \"a\"", ErrorKind.Evaluation, 0, 7)]
        public void ProblemsAreReportedWithTheirRange(string expression, ErrorKind kind, int start, int length)
        {
            ErrorInfo error = Assert.Single(_context.Check(expression));
            var thrown = Assert.Throws<ExpressionException>(() => _context.Evaluate(expression));

            Assert.Equal(new object[] { kind, start, length }, new object[] { error.Kind, error.Start, error.Length });
            // Check and Evaluate report the same message for the same problem.
            Assert.Equal(error.Message, thrown.Error.Message);
        }

        [Fact]
        public void BlankExpressionIsNoError()
        {
            Assert.Empty(_context.Check(" "));
            Assert.Null(_context.Evaluate(""));
        }

        [Fact]
        public void TokensClassifyTheText()
        {
            var tokens = _context.GetTokens("Abs(-[x] Mod 2) & \"a\"\"b\" <> True, foo");

            // Mod is one Operator token of length 3, and the string with a doubled quote is a
            // single token of length 6. True is a Constant and foo an Identifier; spaces give no
            // token.
            Assert.Equal(new[] { "Function 0 3", "Parenthesis 3 1", "Operator 4 1", "Field 5 3", "Operator 9 3", "Number 13 1",
                "Parenthesis 14 1", "Operator 16 1", "String 18 6", "Operator 25 2", "Constant 28 4", "Comma 32 1", "Identifier 34 3" },
                tokens.Select(t => $"{t.Kind} {t.Start} {t.Length}"));
        }
    }
}
