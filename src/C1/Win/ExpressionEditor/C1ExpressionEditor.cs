using C1.ExpressionEditor.Engine;
using C1.Util.Licensing;
using C1.Win.C1Themes.Shared;
using C1.Win.ExpressionEditor.Localization;
using C1.Win.ExpressionEditor.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace C1.Win.ExpressionEditor;

/// <summary>
/// Represents a text control that colours, checks and evaluates an expression over the fields of a
/// data source, and offers completion of its items.
/// </summary>
[C1AboutName("C1.Win.ExpressionEditor.C1ExpressionEditor")]
[LicenseProvider(typeof(LicenseProvider))]
[C1Description("C1ExpressionEditor", "Represents a text control that colours, checks and evaluates an expression and offers completion of its items.")]
[ToolboxItem(true)]
[Designer(typeof(C1.Win.ExpressionEditor.Design.C1ExpressionEditorDesigner))]
public class C1ExpressionEditor : Control, EditorContext, IC1ThemeControl
{
	private ExpressionTextBox textBox;

	private ExpressionCatalog catalog;

	private AutoCompleteController autoComplete;

	private ExpressionEditorTheme theme;

	private object dataSource;

	private string dataMember;

	private bool syntaxHighlighting = true;

	private bool underlineErrors = true;

	private bool restyling;

	private List<ErrorInfo> errors = new List<ErrorInfo>();

	/// <summary>Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditor" /> class.</summary>
	public C1ExpressionEditor()
		: this(isC1Licensed: true)
	{
	}

	/// <summary>Initializes a new instance of the <see cref="T:C1.Win.ExpressionEditor.C1ExpressionEditor" /> class by passed <paramref name="runtimeKey" /> value.</summary>
	/// <param name="runtimeKey">A runtime key to be used when initializing the control.</param>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public C1ExpressionEditor(string runtimeKey)
		: this(isC1Licensed: false)
	{
		ProviderInfo.Validate(typeof(C1ExpressionEditor), this, Assembly.GetCallingAssembly(), runtimeKey);
	}

	internal C1ExpressionEditor(bool isC1Licensed)
	{
		theme = new ExpressionEditorTheme();
		theme.PropertyChanged += OnThemePropertyChanged;
		catalog = new ExpressionCatalog();
		catalog.Changed += OnCatalogChanged;
		textBox = new ExpressionTextBox { Dock = DockStyle.Fill, EditorContext = this, DetectUrls = false };
		textBox.TextChanged += OnTextBoxTextChanged;
		textBox.SelectionChanged += OnTextBoxSelectionChanged;
		textBox.WordHovered += OnWordHovered;
		textBox.WordHoverEnded += OnWordHoverEnded;
		textBox.VisibleChanged += OnTextBoxVisibleChanged;
		textBox.FontChanged += OnTextBoxVisibleChanged;
		Padding = new Padding(1);
		Controls.Add(textBox);
		autoComplete = new AutoCompleteController(textBox, catalog, this);
		ApplyTooltipStyle();
		if (isC1Licensed)
		{
			ProviderInfo.Validate(typeof(C1ExpressionEditor), this);
		}
	}

	/// <summary>Cleans up any resources being used.</summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && autoComplete != null)
		{
			autoComplete.Dispose();
			autoComplete = null;
			theme.PropertyChanged -= OnThemePropertyChanged;
			catalog.Changed -= OnCatalogChanged;
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Gets or sets the expression. It is <see langword="null" /> when the editor is empty or holds
	/// only white space.
	/// </summary>
	[C1Category("Data")]
	[C1Description("C1ExpressionEditor.Expression", "Gets or sets the expression.")]
	[DefaultValue(null)]
	public string Expression
	{
		get { return string.IsNullOrWhiteSpace(textBox.Text) ? null : textBox.Text; }
		set { textBox.Text = value ?? string.Empty; }
	}

	/// <summary>Gets or sets the object used as the data source.</summary>
	[C1Category("Data")]
	[C1Description("C1ExpressionEditor.DataSource", "Gets or sets the object used as the data source.")]
	[AttributeProvider(typeof(IListSource))]
	[DefaultValue(null)]
	public object DataSource
	{
		get { return dataSource; }
		set
		{
			// A data member that the new source lacks is dropped, as a binding does.
			if (!TrySetData(value, dataMember))
				SetData(value, null);
		}
	}

	/// <summary>Gets or sets the specific list in a DataSource object.</summary>
	[C1Category("Data")]
	[C1Description("C1ExpressionEditor.DataMember", "Gets or sets the specific list in a DataSource object.")]
	[Editor("System.Windows.Forms.Design.DataMemberListEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))]
	[DefaultValue(null)]
	public string DataMember
	{
		get { return dataMember; }
		set { SetData(dataSource, value); }
	}

	/// <summary>Gets or sets a value indicating whether to underline errors.</summary>
	[C1Category("Appearance")]
	[C1Description("C1ExpressionEditor.UnderlineErrors", "Gets or sets a value indicating whether to underline errors.")]
	[DefaultValue(true)]
	public bool UnderlineErrors
	{
		get { return underlineErrors; }
		set
		{
			underlineErrors = value;
			Restyle();
		}
	}

	/// <summary>Gets or sets a value indicating whether to highlight syntax.</summary>
	[C1Category("Appearance")]
	[C1Description("C1ExpressionEditor.SyntaxHighlighting", "Gets or sets a value indicating whether to highlight syntax.")]
	[DefaultValue(true)]
	public bool SyntaxHighlighting
	{
		get { return syntaxHighlighting; }
		set
		{
			syntaxHighlighting = value;
			Restyle();
		}
	}

	/// <summary>Gets the syntax colours and the styles of the completion list and tooltips.</summary>
	[C1Category("Appearance")]
	[C1Description("C1ExpressionEditor.Theme", "Gets theme.")]
	[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public ExpressionEditorTheme Theme
	{
		get { return theme; }
	}

	internal bool ShouldSerializeTheme()
	{
		return !theme.IsDefault;
	}

	internal void ResetTheme()
	{
		theme.Reset();
	}

	/// <summary>The errors of the current expression.</summary>
	internal List<ErrorInfo> Errors
	{
		get { return errors; }
	}

	internal ExpressionCatalog Engine
	{
		get { return catalog; }
	}

	internal ExpressionTextBox TextBox
	{
		get { return textBox; }
	}

	/// <summary>
	/// Evaluates the expression with the current record of the data source.
	/// Throws <see cref="ExpressionException" /> when the expression has an error.
	/// </summary>
	public object Evaluate()
	{
		if (dataSource != null && BindingContext != null)
		{
			catalog.Context.Position = Math.Max(0, BindingContext[dataSource, dataMember ?? string.Empty].Position);
		}
		return catalog.Context.Evaluate(Expression);
	}

	/// <summary>
	/// Adds a user function: the items describe it in the lists (the first item's name, in any
	/// case, calls it), and it takes from minArguments to maxArguments arguments.
	/// </summary>
	public void AddFunction(List<ExpressionItem> items, Func<List<object>, object> function, int minArguments, int maxArguments)
	{
		catalog.AddFunction(items, function, minArguments, maxArguments);
	}

	/// <summary>Returns the editor to its built-in items: user functions are removed; the data stays.</summary>
	public void ResetEngine()
	{
		catalog.Reset();
	}

	/// <summary>Shows information about the component.</summary>
	public void ShowAboutBox()
	{
		ProviderInfo.ShowAboutBox(this);
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public void ThemeChanged(object newTheme)
	{
		// A theme applies over the defaults: values it lacks return to theirs. The styles change
		// many times here; the editor follows them once at the end.
		theme.PropertyChanged -= OnThemePropertyChanged;
		var reader = new ThemeReader(newTheme);
		try
		{
			theme.Reset();
			if (newTheme != null)
				ThemeValues.Apply(theme, reader, theme.Root);
		}
		finally
		{
			theme.PropertyChanged += OnThemePropertyChanged;
		}
		if (reader.HasValue("BaseThemeProperties\\DefaultFont"))
			Font = reader.GetFont("BaseThemeProperties\\DefaultFont");
		else
			ResetFont();
		OnThemePropertyChanged(theme, new PropertyChangedEventArgs(null));
	}

	private bool TrySetData(object source, string member)
	{
		try
		{
			SetData(source, member);
			return true;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}

	private void SetData(object source, string member)
	{
		object list = source == null ? null : ListBindingHelper.GetList(source);
		if (source != null && !(list is IList))
			throw new ArgumentException(Strings.Errors.CantSetDataSource);
		try
		{
			catalog.SetData(source, member);
		}
		catch (ArgumentException)
		{
			throw new ArgumentException(Strings.Errors.DataMemberNotExist, "DataMember");
		}
		dataSource = source;
		dataMember = member;
	}

	private void OnCatalogChanged(object sender, EventArgs e)
	{
		Restyle();
	}

	private void OnThemePropertyChanged(object sender, PropertyChangedEventArgs e)
	{
		ApplyTooltipStyle();
		Restyle();
	}

	private void ApplyTooltipStyle()
	{
		var style = new C1.Framework.Style();
		theme.Tooltip.ApplyToStyle(style);
		textBox.ItemPopup.ApplyStyle(style);
		textBox.ErrorPopup.ApplyStyle(style);
		if (autoComplete != null)
		{
			autoComplete.ApplyTheme();
			autoComplete.ApplyPopupStyle();
		}
	}

	private void OnTextBoxTextChanged(object sender, EventArgs e)
	{
		if (!restyling)
		{
			Restyle();
			OnTextChanged(e);
		}
	}

	/// <summary>Checks the expression, then colours its tokens and underlines its errors.</summary>
	private void Restyle()
	{
		if (restyling)
			return;
		string text = textBox.Text;
		errors = text.Trim().Length == 0 ? new List<ErrorInfo>() : catalog.Context.Check(text);
		textBox.Underlines = underlineErrors ? errors : null;
		textBox.UnderlineColor = theme.SyntaxStyles.Underline;
		restyling = true;
		int start = textBox.SelectionStart, length = textBox.SelectionLength;
		textBox.PaintEnabled = false;
		try
		{
			textBox.ApplySyntaxStyle(null, 0, text.Length);
			textBox.SelectionFont = textBox.Font;
			if (syntaxHighlighting && textBox.Enabled)
			{
				foreach (ExpressionToken token in catalog.Context.GetTokens(text))
				{
					SyntaxTextStyle style = StyleOf(token.Kind);
					if (style != null)
						textBox.ApplySyntaxStyle(style, token.Start, token.Length);
				}
			}
			textBox.SelectionStart = start;
			textBox.SelectionLength = length;
		}
		finally
		{
			textBox.PaintEnabled = true;
			restyling = false;
		}
		textBox.Invalidate();
		UpdateTips();
	}

	private SyntaxTextStyle StyleOf(TokenKind kind)
	{
		SyntaxStyles styles = theme.SyntaxStyles;
		switch (kind)
		{
			case TokenKind.Operator: return styles.Operator;
			case TokenKind.Function: return styles.Function;
			case TokenKind.Constant: return styles.Constant;
			case TokenKind.Number: return styles.Integer;
			case TokenKind.String: return styles.String;
			case TokenKind.Field: return styles.Field;
			default: return null;
		}
	}

	private void OnTextBoxVisibleChanged(object sender, EventArgs e)
	{
		// Colours given before the text box is shown, or in another font, are not kept: give them again.
		if (textBox.Visible)
			Restyle();
	}

	private void OnTextBoxSelectionChanged(object sender, EventArgs e)
	{
		if (!restyling)
			UpdateTips();
	}

	/// <summary>
	/// At the caret: the argument hint of the call it is in, else the message of an error that
	/// covers it, else no tip.
	/// </summary>
	private void UpdateTips()
	{
		textBox.ErrorPopup.Hide();
		textBox.ItemPopup.Hide();
		// No tip while the caret has no place of its own or the completion list is open.
		if (!textBox.Focused || textBox.SelectionLength > 0 || Application.OpenForms.OfType<ExpressionEditorPopup>().Any(f => f.Visible))
			return;
		int caret = textBox.SelectionStart;
		int nameStart, argument;
		ExpressionItem item = FindCall(textBox.Text, caret, out nameStart, out argument);
		if (item != null)
		{
			textBox.ShowItemTipRange(item, nameStart, argument);
			return;
		}
		ErrorInfo error = ErrorAt(caret);
		if (error != null)
		{
			textBox.ShowErrorTip(error, error.Start);
		}
	}

	private ErrorInfo ErrorAt(int idx)
	{
		if (!underlineErrors)
			return null;
		return errors.Find(e => e.Start <= idx && idx <= e.Start + e.Length);
	}

	/// <summary>
	/// The function whose parentheses hold the caret, in the form that takes the arguments typed so
	/// far; argument is the index of the one at the caret.
	/// </summary>
	private ExpressionItem FindCall(string text, int caret, out int nameStart, out int argument)
	{
		nameStart = -1;
		argument = 0;
		int depth = 0;
		bool quoted = false;
		for (int i = Math.Min(caret, text.Length) - 1; i >= 0; i--)
		{
			char c = text[i];
			if (c == '"')
				quoted = !quoted;
			else if (quoted)
				continue;
			else if (c == ')')
				depth++;
			else if (c == ',' && depth == 0)
				argument++;
			else if (c == '(' && depth-- == 0)
			{
				int end = i;
				while (end > 0 && text[end - 1] == ' ')
					end--;
				nameStart = ExpressionTextParser.GetWordStart(text, end);
				string name = text.Substring(nameStart, end - nameStart);
				ExpressionItem fit = null;
				foreach (ExpressionItem item in catalog.GetExpressionItems)
				{
					if (item.ItemType == ItemType.Field || !string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase))
						continue;
					int count = item.Arguments == null ? 0 : item.Arguments.Count;
					if (fit == null || argument < count || item.IsMultiArguments)
						fit = item;
					if (argument < count || item.IsMultiArguments)
						break;
				}
				return fit;
			}
		}
		return null;
	}

	private void OnWordHovered(object sender, WordHoverEventArgs e)
	{
		ErrorInfo error = ErrorAt(e.CharIndex);
		if (error != null)
		{
			textBox.ShowErrorTip(error, error.Start);
			return;
		}
		string word = e.Word;
		string field = e.CharIndex > 0 && textBox.Text[e.CharIndex - 1] == '[' ? word : null;
		foreach (ExpressionItem item in catalog.GetExpressionItems)
		{
			if (string.Equals(item.Name, word, StringComparison.OrdinalIgnoreCase) && (item.ItemType == ItemType.Field) == (field != null))
			{
				textBox.ShowItemTip(item, e.CharIndex);
				return;
			}
		}
	}

	private void OnWordHoverEnded(object sender, EventArgs e)
	{
		textBox.ItemPopup.Hide();
		textBox.ErrorPopup.Hide();
	}

	/// <summary>Draws the border around the text.</summary>
	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint(e);
		ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
	}

	/// <summary>Gives the focus to the text.</summary>
	protected override void OnGotFocus(EventArgs e)
	{
		base.OnGotFocus(e);
		textBox.Focus();
	}

	/// <summary>Gets the default size of the control.</summary>
	protected override Size DefaultSize
	{
		get { return new Size(300, 60); }
	}
}
