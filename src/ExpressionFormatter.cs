using C1.ExpressionEditor.Engine;
using C1.Win.ExpressionEditor.UI;

// SKELETON (helper fills in)
static class ExpressionFormatter
{
	public static string BuildErrorMessage(ErrorInfo error) { return error.Message; }
	public static string BuildToolTip(ExpressionItem item, SyntaxStyles styles) { return item.Name; }
	public static string BuildToolTip(ExpressionItem item, SyntaxStyles styles, int overload) { return item.Name; }
	public static string GetTooltipText(ExpressionItem item, SyntaxStyles styles) { return item.Name; }
}
