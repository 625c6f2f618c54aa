/*
 * Holds the expression editor's settings: four separate word lists, for operators, functions,
 * literals and identifiers, each with an on/off flag, plus switches for syntax highlighting and
 * auto-completion.
 */
using System.Collections.Generic;

internal class ListSetting
{
	/// <summary>
	/// The list is exposed directly and never replaced, so callers fill or clear it in place.
	/// </summary>
	private List<string> lstValues;
	private bool bActive;
	public ListSetting()
	{
		this.lstValues = new List<string>();
		// A new list starts active.
		this.bActive = true;
	}
	public List<string> Values
	{
		get { return this.lstValues; }
	}
	public bool IsActive
	{
		get { return this.bActive; }
		set { this.bActive = value; }
	}
}

internal class EditorOptions
{
	private ListSetting operators;
	private ListSetting functions;
	private ListSetting literals;
	private ListSetting identifiers;
	/// <summary>
	/// Both switches keep the bool default of false until they are set.
	/// </summary>
	private bool bAutoComplete;
	private bool bHighlightSyntax;
	public EditorOptions()
	{
		this.operators = new ListSetting();
		this.functions = new ListSetting();
		this.literals = new ListSetting();
		this.identifiers = new ListSetting();
	}

	public ListSetting Operators
	{
		get { return this.operators; }
	}

	public ListSetting Functions
	{
		get { return this.functions; }
	}

	public ListSetting Literals
	{
		get { return this.literals; }
	}

	public ListSetting Identifiers
	{
		get { return this.identifiers; }
	}

	public bool HighlightSyntax
	{
		get { return this.bHighlightSyntax; }
		set { this.bHighlightSyntax = value; }
	}
	public bool AutoComplete
	{
		get { return this.bAutoComplete; }
		set { this.bAutoComplete = value; }
	}
}
