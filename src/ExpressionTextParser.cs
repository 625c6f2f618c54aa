/// <summary>
/// Finds words in expression text. A word is a run of characters between delimiters (white
/// space, control characters, operators, parentheses, commas, quotes and brackets).
/// </summary>
static class ExpressionTextParser
{
	const string Delimiters = "+-*/&=<>(),\"[]";

	public static bool IsDelimiter(char c)
	{
		return char.IsWhiteSpace(c) || char.IsControl(c) || Delimiters.IndexOf(c) >= 0;
	}

	/// <summary>The start of the word that ends at or runs through idx.</summary>
	public static int GetWordStart(string text, int idx)
	{
		int i = System.Math.Min(idx, text.Length);
		while (i > 0 && !IsDelimiter(text[i - 1]))
			i--;
		return i;
	}

	/// <summary>The end (exclusive) of the word that starts at or runs through idx.</summary>
	public static int GetWordEnd(string text, int idx)
	{
		int i = System.Math.Max(idx, 0);
		while (i < text.Length && !IsDelimiter(text[i]))
			i++;
		return i;
	}

	/// <summary>The word under idx; a delimiter there is its own one-character word.</summary>
	public static string GetWordByIdx(string text, int idx)
	{
		if (idx < 0 || idx >= text.Length)
			return string.Empty;
		if (IsDelimiter(text[idx]))
			return text[idx].ToString();
		int start = GetWordStart(text, idx);
		return text.Substring(start, GetWordEnd(text, idx) - start);
	}

	/// <summary>The part of the word up to and including idx.</summary>
	public static string GetWordToIdx(string text, int idx)
	{
		int end = System.Math.Min(idx + 1, text.Length);
		int start = GetWordStart(text, end);
		return text.Substring(start, end - start);
	}

	/// <summary>Where the word being typed starts, given the text before the caret.</summary>
	public static int GetCursorPosIndex(string text, string expressionText)
	{
		return GetWordStart(text, expressionText.Length);
	}
}
