using System;
using System.Collections.Generic;
using C1.ExpressionEditor.Engine;

/// <summary>
/// The editor's engine: the context that checks and evaluates expressions and the lexer that
/// lists their items. ResetEngine renews both in place, so the panel and the completion list that
/// hold this object keep reading the current items.
/// </summary>
class ExpressionCatalog
{
	object _dataSource;
	string _dataMember;

	public ExpressionCatalog()
	{
		Reset();
	}

	/// <summary>Raised when the items change: data, user functions or a reset.</summary>
	public event EventHandler Changed;

	public ExpressionContext Context { get; private set; }

	public ExpressionLexer Lexer { get; private set; }

	public List<ExpressionItem> GetExpressionItems
	{
		get { return Lexer.GetExpressionItems(); }
	}

	/// <summary>Fresh built-ins without user functions, over the same data.</summary>
	public void Reset()
	{
		var context = new ExpressionContext();
		context.SetData(_dataSource, _dataMember);
		Context = context;
		Lexer = new ExpressionLexer(context);
		OnChanged();
	}

	/// <summary>Throws ArgumentException when dataMember is not a list of dataSource.</summary>
	public void SetData(object dataSource, string dataMember)
	{
		Context.SetData(dataSource, dataMember);
		_dataSource = dataSource;
		_dataMember = dataMember;
		OnChanged();
	}

	public void AddFunction(List<ExpressionItem> items, Func<List<object>, object> func, int minArguments, int maxArguments)
	{
		Lexer.AddFunction(items, func, minArguments, maxArguments);
		OnChanged();
	}

	void OnChanged()
	{
		Changed?.Invoke(this, EventArgs.Empty);
	}
}
