using System;

namespace C1.ExpressionEditor.Engine
{
    /// <summary>A problem in an expression and the text range it covers.</summary>
    public class ErrorInfo
    {
        public ErrorInfo(ErrorKind kind, string message, int start, int length)
        {
            Kind = kind;
            Message = message;
            Start = start;
            Length = length;
        }

        public ErrorKind Kind { get; }
        public string Message { get; }
        public int Start { get; }
        public int Length { get; }
    }

    /// <summary>Thrown by ExpressionContext.Evaluate on the first problem.</summary>
    public class ExpressionException : Exception
    {
        public ExpressionException(ErrorInfo error) : base(error.Message)
        {
            Error = error;
        }

        public ErrorInfo Error { get; }
    }

    /// <summary>A token of an expression, for syntax colouring.</summary>
    public class ExpressionToken
    {
        public ExpressionToken(TokenKind kind, int start, int length)
        {
            Kind = kind;
            Start = start;
            Length = length;
        }

        public TokenKind Kind { get; }
        public int Start { get; }
        public int Length { get; }
    }
}
