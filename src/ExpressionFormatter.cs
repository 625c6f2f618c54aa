using System;
using System.Drawing;
using System.Linq;
using System.Net;
using C1.ExpressionEditor.Engine;
using C1.Win.ExpressionEditor.UI;

/// <summary>
/// Builds the HtmlText markup of the editor's tooltips: the syntax of an item in its syntax colour
/// with typed arguments, and the descriptions.
/// </summary>
static class ExpressionFormatter
{
	public static string BuildErrorMessage(ErrorInfo error)
	{
		return Escape(error.Message);
	}

	/// <summary>The syntax and the description.</summary>
	public static string BuildToolTip(ExpressionItem item, SyntaxStyles styles)
	{
		return BuildToolTip(item, styles, -1);
	}

	/// <summary>The syntax with the argument at argumentIndex in bold, and the description.</summary>
	public static string BuildToolTip(ExpressionItem item, SyntaxStyles styles, int argumentIndex)
	{
		string description = item.Description;
		return Syntax(item, styles, argumentIndex) + (string.IsNullOrEmpty(description) ? "" : "<br>" + Escape(description));
	}

	/// <summary>The syntax, the description and the descriptions of the arguments that show one.</summary>
	public static string GetTooltipText(ExpressionItem item, SyntaxStyles styles)
	{
		string text = BuildToolTip(item, styles);
		if (item.Arguments != null)
			foreach (Argument argument in item.Arguments.Where(a => a.IsShowDescription && !string.IsNullOrEmpty(a.Description)))
				text += "<br><b>" + Escape(argument.Name) + "</b>: " + Escape(argument.Description);
		return text;
	}

	/// <summary>
	/// The name in its syntax colour (an operator followed by its symbol); a function's arguments
	/// as "name: Type", a repeating last one followed by "...".
	/// </summary>
	static string Syntax(ExpressionItem item, SyntaxStyles styles, int bold)
	{
		string name = item.ItemType == ItemType.Operator && item.Syntax != item.Name ? item.Name + " " + item.Syntax : item.Name;
		string text = Colored(Escape(name), StyleOf(item.ItemType, styles).ForeColor);
		if (item.Arguments == null)
			return text;
		int count = item.Arguments.Count;
		bold = item.IsMultiArguments ? Math.Min(bold, count - 1) : bold;
		var arguments = item.Arguments.Select((a, i) => i == bold ? "<b>" + Argument(a) + "</b>" : Argument(a));
		return text + "(" + string.Join(", ", arguments) + (item.IsMultiArguments ? ", ..." : "") + ")";
	}

	static string Argument(Argument argument)
	{
		Type[] types = argument.Types ?? new Type[0];
		string type = types.Length > 1 && types.All(IsNumber) ? "Number" : string.Join("|", types.Select(t => t.Name));
		return Escape(argument.Name) + (type.Length > 0 ? ": " + Escape(type) : "");
	}

	static bool IsNumber(Type type)
	{
		TypeCode code = Type.GetTypeCode(type);
		return code >= TypeCode.SByte && code <= TypeCode.Decimal;
	}

	static SyntaxTextStyle StyleOf(ItemType type, SyntaxStyles styles)
	{
		switch (type)
		{
			case ItemType.Field: return styles.Field;
			case ItemType.Constant: return styles.Constant;
			case ItemType.Operator: return styles.Operator;
			default: return styles.Function;
		}
	}

	static string Colored(string text, Color color)
	{
		if (color.IsEmpty)
			return text;
		return "<font color=\"" + ColorTranslator.ToHtml(Color.FromArgb(color.ToArgb())) + "\">" + text + "</font>";
	}

	static string Escape(string text)
	{
		return WebUtility.HtmlEncode(text ?? "");
	}
}
