using System.Collections.Generic;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>The category of an expression item.</summary>
    public enum ItemType { Field, Constant, Operator, AggregateFuncs, TextFuncs, DateTimeFuncs, LogicalFuncs, MathFuncs, ConvertFuncs }

    /// <summary>What an operator does.</summary>
    public enum OperatorKind { PLUS, CONCAT, MINUS, MULTIPLY, DIVIDE, MOD, EQUAL, GREATERTHAN, LESSTHAN, NEQUAL, GEQUAL, LEQUAL, AND, OR, NOT, LPARENTHESIS, RPARENTHESIS }

    /// <summary>Operator groups, binding tightest first: NO (* / Mod), LEFT (+ &amp; -), RIGHT (comparisons), NON (Not, And, Or).</summary>
    public enum OperatorPriority { NO, LEFT, RIGHT, NON, PARENTHESIS }

    /// <summary>The kind of a token, for syntax colouring.</summary>
    public enum TokenKind { Number, String, Field, Function, Constant, Operator, Identifier, Comma, Parenthesis }

    /// <summary>The kind of a problem in an expression.</summary>
    public enum ErrorKind { Syntax, UnknownName, UnknownField, ArgumentCount, Evaluation }

    /// <summary>A function callable from expressions.</summary>
    public delegate object ExpressionFunction(List<object> args);

    /// <summary>Lists the items of an editor and adds user functions.</summary>
    public interface IExpressionLexer
    {
        List<ExpressionItem> GetExpressionItems();
        void AddFunction(List<ExpressionItem> items, System.Func<List<object>, object> func, int minArguments, int maxArguments);
    }
}
