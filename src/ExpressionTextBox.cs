/*
 * A RichTextBox-based expression editor with hover tracking, error underlines and positioned
 * tooltips, plus an autocomplete controller that attaches to it through the EditorHost interface.
 * ExpressionTextBox exposes its control members through explicit EditorHost implementations. While
 * active, AutoCompleteController subscribes to the host's key, mouse, focus and right-to-left
 * events, filters an ExpressionCatalog into a popup list and writes the chosen item back into
 * Host.Text. ToggleableBase supplies the on/off switch: changing IsActive runs OnActivate or
 * OnDeactivate, and Dispose runs OnDeactivate. Painting can be suspended through PaintEnabled, and
 * underlines are drawn again after each paint.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.ExpressionEditor.Engine;
using C1.Win.ExpressionEditor.UI;
using C1.Util.Win;

/// <summary>
/// Base for features that hook into an EditorHost and can be switched on and off; derived classes
/// attach their handlers in OnActivate and detach them in OnDeactivate.
/// </summary>
abstract class ToggleableBase : IDisposable
{
	private bool _enabled;
	private EditorHost _editingSurface;

	protected abstract void OnActivate();

	protected abstract void OnDeactivate();

	public ToggleableBase(EditorHost editingSurface)
	{
		this.Host = editingSurface;
		// Starts as active but does not call OnActivate, so a derived constructor must attach its
		// own handlers.
		this._enabled = true;
	}

	public virtual void Dispose()
	{
		// Runs even when IsActive is already false, so OnDeactivate may run twice and must
		// tolerate that.
		this.OnDeactivate();
	}

	protected EditorHost Host
	{
		get
		{
			return _editingSurface;
		}
		private set
		{
			_editingSurface = value;
		}
	}

	public bool IsActive
	{
		get
		{
			return this._enabled;
		}
		set
		{
			// Only a real change calls ApplyState, so setting the same value twice does not attach
			// handlers twice.
			if (this._enabled != value)
			{
				this._enabled = value;
				this.ApplyState();
			}
		}
	}

	protected virtual void ApplyState()
	{
		if (this.IsActive)
		{
			this.OnActivate();
		}
		else
		{
			this.OnDeactivate();
		}
	}
}

[System.ComponentModel.ToolboxItem(false)]
internal class ExpressionTextBox : RichTextBox, EditorHost
{
	private const int WM_PAINT = 0x000F;

	/// <summary>
	/// When false, WndProc drops WM_PAINT so the control does not redraw.
	/// </summary>
	bool _paintEnabled = true;
	/// <summary>
	/// _warning shows item tooltips and _error shows error messages; ShowTooltipByLocation keeps at
	/// most one of them visible.
	/// </summary>
	private PopupTooltip _warning;
	private PopupTooltip _error;
	/// <summary>
	/// Supplies the theme, so it must be set before ShowItemTip or ShowItemTipRange reads Theme
	/// through it.
	/// </summary>
	private EditorContext _context;
	public event WordHoverHandler WordHovered;
	public event EventHandler WordHoverEnded;

	public ExpressionTextBox()
	{
		BorderStyle = System.Windows.Forms.BorderStyle.None;
		_error = new PopupTooltip();
		_warning = new PopupTooltip();
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing)
		{
			if (_error != null)
			{
				_error.RemoveAll();
				_error.Dispose();
				_error = null;
			}
			if (_warning != null)
			{
				_warning.RemoveAll();
				_warning.Dispose();
				_warning = null;
			}
		}
	}

	private ExpressionEditorTheme Theme
	{
		get
		{
			return this.EditorContext.Theme;
		}
	}

	public void ApplySyntaxStyle(SyntaxTextStyle style, int start, int length)
	{
		// Styles a range by selecting it, so the range is left selected and the caret moves; an
		// empty or transparent style color falls back to the control's own ForeColor or BackColor.
		SelectionStart = start;
		SelectionLength = length;

		SelectionColor = (style != null && !style.ForeColor.IsEmpty && style.ForeColor != System.Drawing.Color.Transparent) ? style.ForeColor : this.ForeColor;
		SelectionBackColor = (style != null && !style.BackColor.IsEmpty && style.BackColor != System.Drawing.Color.Transparent) ? style.BackColor : BackColor;
	}

	/// <summary>
	/// Return the expected height of the textbox to display x lines of texts.
	/// </summary>
	/// <param name="nextCharIndex"></param>
	/// <returns></returns>
	public int MeasureTextHeight(int nextCharIndex)
	{
		// Measures from the start of the line that holds nextCharIndex up to index Text.Length -
		// 1; when that is 0 (one-character text), the end is 1.
		var idx = this.GetLineFromCharIndex(nextCharIndex);
		var len = this.GetFirstCharIndexFromLine(idx);

		var alen = this.Text.Length - 1;

		using (Graphics g = this.CreateGraphics())
		{
			Win32.FORMATRANGE fr = new Win32.FORMATRANGE();
			fr.chrg.cpMin = len;
			fr.chrg.cpMax = alen == 0 ? 1 : alen;
			fr.rc.right = int.MaxValue;
			fr.rcPage = fr.rc;
			fr.hdc = fr.hdcTarget = g.GetHdc();

			int ret = Win32.FormatRange(Handle, ref fr);
			// The HDC taken from g is handed back before the using block disposes g.
			g.ReleaseHdc(fr.hdc);
			// The result is treated as twips (1440 per inch), converted to pixels, scaled by
			// ZoomFactor and 0.85, then rounded: ret 1440 at 96 dpi and zoom 1 gives 96 * 0.85 =
			// 81.6, plus 0.5 minus 1 = 81.1, so 81.
			return (int)(((ret * g.DpiY / 1440.0f) * ZoomFactor) * 0.85f + 0.5f - 1);
		}
	}

	/// <summary>
	/// return the suggest location of the error/warning/hint.
	/// </summary>
	/// <param name="idx"></param>
	/// <returns></returns>
	public System.Drawing.Point GetCharLocation(int idx)
	{
		var tooltipLoc = GetPositionFromCharIndex(idx);
		// The point just below the character: its top-left corner moved down one font height.
		tooltipLoc.Offset(0, this.Font.Height);
		return tooltipLoc;
	}

	public void ShowErrorTip(ErrorInfo item, int idx)
	{
		this.ShowTooltipByLocation(_error, ExpressionFormatter.BuildErrorMessage(item), idx);
	}

	public void ShowItemTip(ExpressionItem item, int idx)
	{
		this.ShowTooltipByLocation(_warning, ExpressionFormatter.BuildToolTip(item, this.Theme.SyntaxStyles), idx);
	}

	public void ShowItemTipRange(ExpressionItem item, int idx, int curOverload)
	{
		this.ShowTooltipByLocation(_warning, ExpressionFormatter.BuildToolTip(item, this.Theme.SyntaxStyles, curOverload), idx);
	}

	private void ShowTooltipByLocation(PopupTooltip toolTip, string text, int idx)
	{
		var tooltipLoc = GetCharLocation(idx);
		// Four more pixels below GetCharLocation leave a gap under the text line.
		tooltipLoc.Offset(0, 4);
		// Both popups are hidden first so only the requested one stays visible.
		_error.Hide();
		_warning.Hide();
		toolTip.Show(text, this, tooltipLoc);
	}

	/// <summary>
	/// Last hovered word and its start index, which OnMouseMove uses to tell a new word from the
	/// same one; _lastToken is null while no word is hovered.
	/// </summary>
	private class WordInfo
	{
		private string _word;
		private int _start;

		public string Word
		{
			get
			{
				return _word;
			}
			set
			{
				_word = value;
			}
		}

		public int StartIndex
		{
			get
			{
				return _start;
			}
			set
			{
				_start = value;
			}
		}
	}

	WordInfo _lastToken;

	protected override void OnEnabledChanged(EventArgs e)
	{
		base.OnEnabledChanged(e);
		if(!Enabled)
		{
			// Reassigning Text after Clear replaces the content with plain text, which drops the
			// per-range colors set by ApplySyntaxStyle.
			var txt = Text;
			Clear();
			Text = txt;
		}
	}

	protected override bool ProcessDialogKey(Keys keyData)
	{
		// Returning false leaves Tab unprocessed as a dialog key, so it does not move focus to the
		// next control.
		if(keyData == Keys.Tab)
		{
			return false;
		}

		return base.ProcessDialogKey(keyData);
	}

	protected override void OnMouseLeave(EventArgs e)
	{
		base.OnMouseLeave(e);
		// A hover end is raised only after a hover was reported, so WordHoverEnded always follows
		// an earlier WordHovered.
		if (_lastToken != null)
		{
			RaiseWordHoverEnded(e);
			_lastToken = null;
		}
	}

	protected override void OnMouseMove(MouseEventArgs e)
	{
		base.OnMouseMove(e);
		// Uses the override below, which returns -1 past the text or below the hit line.
		var idx = GetCharIndexFromPosition(e.Location);

		// -1: the mouse is over no character.
		if (idx >= 0)
		{
			var txt = Text;
			string word = ExpressionTextParser.GetWordByIdx(txt, idx);
			int start = ExpressionTextParser.GetWordStart(txt, idx);
			// Moving onto a different word only ends the old hover; the new word is reported on
			// the next mouse move, once _lastToken is null.
			if (_lastToken != null)
			{
				if(word != _lastToken.Word || start != _lastToken.StartIndex)
				{
					_lastToken = null;
					RaiseWordHoverEnded(e);
					return;
				}
			}
			// Still over the same word, so nothing is raised again.
			if(_lastToken != null)
			{
				if (word == _lastToken.Word && start == _lastToken.StartIndex)
				{
					return;
				}
			}
			// Empty results and words that start with a delimiter are not reported.
			if (_lastToken == null && !string.IsNullOrEmpty(word) && !ExpressionTextParser.IsDelimiter(word[0]))
			{
				_lastToken = new WordInfo() { StartIndex = start, Word = word };
				RaiseWordHovered(new WordHoverEventArgs(e.Location, word, start));
			}
		}
		else
		{
			if(_lastToken != null)
			{
				_lastToken = null;
				RaiseWordHoverEnded(e);
			}
		}
	}

	/// <summary>
	/// Determines the visually closest character to a given point.
	/// </summary>
	/// <param name="pt">The Point to search closest character for.</param>
	/// <returns></returns>
	public override int GetCharIndexFromPosition(System.Drawing.Point pt)
	{
		Win32.POINT point = new Win32.POINT(pt);
		// EM_CHARFROMPOS returns the nearest character even for points beyond the text, so the
		// result is checked below.
		int idx = (int)Win32.SendMessage(Handle, Win32.EM_CHARFROMPOS, 0, ref point);

		string text = Text;
		System.Drawing.Point location = GetPositionFromCharIndex(idx);

		// Rejects the end-of-text index and points more than one font height below the top of the
		// found character's line; a click under the last line of short text returns -1 instead of
		// the last character.
		if (idx >= text.Length || location.Y + Font.Height < pt.Y)
			return -1;

		return idx;
	}

	protected override void WndProc(ref Message m)
	{
		// intercept WM_PAINT and skip painting while painting is disabled.
		if (m.Msg == WM_PAINT)
		{
			// With painting on, the control paints and then the underlines are drawn over it; with
			// painting off, the message gets a zero result without calling base, so nothing is
			// drawn.
			if (_paintEnabled)
			{
				base.WndProc(ref m);
				DrawUnderlines();
			}
			else
				m.Result = IntPtr.Zero;
		}
		else
			base.WndProc(ref m);
	}

	#region EditorHost Members

	/// <summary>
	/// These explicit EditorHost members forward to the matching Control members, so code that
	/// holds only the interface reaches this control.
	/// </summary>
	Point EditorHost.Location
	{
		get
		{
			return this.Location;
		}
		set
		{
			this.Location = value;
		}
	}

	int EditorHost.SelectionStart
	{
		get
		{
			return this.SelectionStart;
		}
		set
		{
			this.SelectionStart = value;
		}
	}

	bool EditorHost.Enabled
	{
		get
		{
			return this.Enabled;
		}
		set
		{
			this.Enabled = value;
		}
	}

	Rectangle EditorHost.ClientArea
	{
		get
		{
			return this.ClientRectangle;
		}
	}

	event KeyEventHandler EditorHost.KeyDown
	{
		add
		{
			this.KeyDown += value;
		}
		remove
		{
			this.KeyDown -= value;
		}
	}

	event KeyPressEventHandler EditorHost.KeyPress
	{
		add
		{
			this.KeyPress += value;
		}
		remove
		{
			this.KeyPress -= value;
		}
	}

	event EventHandler EditorHost.LostFocus
	{
		add
		{
			this.LostFocus += value;
		}
		remove
		{
			this.LostFocus -= value;
		}
	}

	event EventHandler EditorHost.RightToLeftChanged
	{
		add
		{
			this.RightToLeftChanged += value;
		}
		remove
		{
			this.RightToLeftChanged -= value;
		}
	}

	event EventHandler EditorHost.TextChanged
	{
		add
		{
			this.TextChanged += value;
		}
		remove
		{
			this.TextChanged -= value;
		}
	}

	event MouseEventHandler EditorHost.MouseMove
	{
		add
		{
			this.MouseMove += value;
		}
		remove
		{
			this.MouseMove -= value;
		}
	}

	event MouseEventHandler EditorHost.MouseDown
	{
		add
		{
			this.MouseDown += value;
		}
		remove
		{
			this.MouseDown -= value;
		}
	}

	Form EditorHost.FindForm()
	{
		return this.FindForm();
	}

	Point EditorHost.PointToScreen(Point pt)
	{
		return this.PointToScreen(pt);
	}

	Graphics EditorHost.CreateGraphics()
	{
		return this.CreateGraphics();
	}

	void EditorHost.Invalidate()
	{
		this.Invalidate();
	}
	#endregion

	/// <summary>The error ranges to underline, or null.</summary>
	public List<ErrorInfo> Underlines { get; set; }

	/// <summary>
	/// Pen color used for every underline.
	/// </summary>
	public Color UnderlineColor { get; set; }

	void DrawUnderlines()
	{
		// Needs a created handle because it draws through CreateGraphics and queries character
		// positions.
		if (Underlines == null || Underlines.Count == 0 || !IsHandleCreated)
			return;
		using (Graphics g = CreateGraphics())
		using (Pen pen = new Pen(UnderlineColor))
		{
			int textLength = TextLength;
			foreach (ErrorInfo error in Underlines)
			{
				// An error at the end of the text (such as a missing operand) marks the last character.
				int start = Math.Max(0, Math.Min(error.Start, textLength - 1));
				// At least one character is marked: with textLength 5 and an error at Start 5,
				// Length 0, start clamps to 4 and end is max(5, 5) = 5, so the last character is
				// underlined.
				int end = Math.Max(start + 1, Math.Min(error.Start + error.Length, textLength));
				for (int i = start; i < end; i++)
				{
					Point a = GetPositionFromCharIndex(i);
					// The segment ends where the next character starts if that character is on the
					// same line; at a line end or at the last character, it ends one character
					// width to the right.
					Point b = i + 1 < textLength && GetPositionFromCharIndex(i + 1).Y == a.Y ? GetPositionFromCharIndex(i + 1) : new Point(a.X + CharWidth(Text[i]), a.Y);
					// Two one-pixel lines, one font height below the character's top, make a
					// two-pixel underline.
					int y = a.Y + Font.Height;
					g.DrawLine(pen, a.X, y, b.X, y);
					g.DrawLine(pen, a.X, y + 1, b.X, y + 1);
				}
			}
		}
	}

	Form EditorHost.GetOwnerForm()
	{
		return this.FindForm();
	}

	string EditorHost.ExpressionText
	{
		// Text before the caret; Min keeps Substring in range if SelectionStart exceeds
		// TextLength.
		get { return this.Text.Substring(0, Math.Min(this.SelectionStart, this.TextLength)); }
	}

	Point EditorHost.EditorLocation
	{
		// Screen coordinates of the control's client origin.
		get { return this.PointToScreen(Point.Empty); }
	}

	Point EditorHost.GetPosition(int charIndex)
	{
		// Inside the text, or at index 0 even on empty text, the character's own location is used.
		if (charIndex < this.TextLength || charIndex == 0)
			return GetCharLocation(charIndex);
		// Past the last character: the right edge of the last one.
		Point last = GetCharLocation(charIndex - 1);
		// For "ab" and charIndex 2, this is the location of 'b' moved right by the width of 'b'.
		last.Offset(CharWidth(this.Text[charIndex - 1]), 0);
		return last;
	}

	/// <summary>The advance of one character, spaces included.</summary>
	int CharWidth(char c)
	{
		// Measuring c between two x's and subtracting "xx" gives c's advance, spaces included,
		// because c is kept away from the string's edges; NoPadding keeps side padding out of the
		// difference.
		TextFormatFlags flags = TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix;
		return TextRenderer.MeasureText("x" + c + "x", this.Font, Size.Empty, flags).Width - TextRenderer.MeasureText("xx", this.Font, Size.Empty, flags).Width;
	}

	Point EditorHost.AdjustToBounds(Point screenPoint)
	{
		// Clamps the point to the working area of the screen that shows the control; Right - 1 and
		// Bottom - 1 keep it inside, because those edges are exclusive.
		Rectangle area = Screen.FromControl(this).WorkingArea;
		return new Point(Math.Max(area.Left, Math.Min(screenPoint.X, area.Right - 1)), Math.Max(area.Top, Math.Min(screenPoint.Y, area.Bottom - 1)));
	}

	public bool PaintEnabled
	{
		get { return _paintEnabled; }
		// Setting this triggers no repaint by itself.
		set { _paintEnabled = value; }
	}
	/// <summary>
	/// Get the tooltip for expression items.
	/// </summary>
	public PopupTooltip ItemPopup
	{
		get { return _warning; }
	}
	/// <summary>
	/// Get the tooltip for errors.
	/// </summary>
	public PopupTooltip ErrorPopup
	{
		get { return _error; }
	}

	public EditorContext EditorContext
	{
		get { return _context; }
		set { _context = value; }
	}

	protected void RaiseWordHovered(WordHoverEventArgs e)
	{
		if (WordHovered != null)
			WordHovered(this, e);
	}

	protected void RaiseWordHoverEnded(EventArgs e)
	{
		if (WordHoverEnded != null)
			WordHoverEnded(this, e);
	}
}

internal class WordEventArgs : EventArgs
{
	private string _word;

	private int _start;

	/// <summary>
	/// Word and start index are set only here; the private setters keep them fixed afterwards.
	/// </summary>
	public WordEventArgs(string word, int start)
	{
		this.Word = word;
		this.CharIndex = start;
	}

	public string Word
	{
		get
		{
			return _word;
		}
		private set
		{
			_word = value;
		}
	}

	public int CharIndex
	{
		get
		{
			return _start;
		}
		private set
		{
			_start = value;
		}
	}
}

internal class WordHoverEventArgs : WordEventArgs
{
	private Point _mousePosition;

	public WordHoverEventArgs(Point mousePosition, string word, int start)
		: base(word, start)
	{
		this.MousePosition = mousePosition;
	}

	/// <summary>
	/// In the text box's client coordinates, taken from the MouseMove location.
	/// </summary>
	public Point MousePosition
	{
		get
		{
			return _mousePosition;
		}
		private set
		{
			_mousePosition = value;
		}
	}
}

/// <summary>
/// Key and mouse events on the host decide when the popup opens, is filtered, is navigated or
/// closes; CommitChange writes the chosen item back.
/// </summary>
class AutoCompleteController : ToggleableBase
{
	#region " ** fields "
	private ExpressionEditorPopup _autoCompleteDropDown;

	private ExpressionCatalog _catalog;

	/// <summary>
	/// Caret index when HandleEditTextChange opened the popup, or -1 while it is closed; Hide
	/// resets it.
	/// </summary>
	private int _popupStart;

	/// <summary>
	/// Set by typing '[' to limit the list to Field items until Hide clears it.
	/// </summary>
	private bool _showField;

	/// <summary>
	/// The word being typed, used to filter and preselect items; it is recomputed on every
	/// KeyPress.
	/// </summary>
	private string _what;
	#endregion

	public AutoCompleteController(EditorHost editingSurface, ExpressionCatalog catalog, EditorContext context)
		: base(editingSurface)
	{
		_catalog = catalog;
		_autoCompleteDropDown = new ExpressionEditorPopup(editingSurface, context, this);
		_autoCompleteDropDown.ItemSelected += new EventHandler(this.ChildControlSelectionChanged);
		_popupStart = -1;
		_showField = false;
		_what = string.Empty;
		// Needed because ToggleableBase starts active without attaching anything.
		this.OnActivate();
	}

	public override void Dispose()
	{
		// The base Dispose detaches the host handlers before the popup is released.
		base.Dispose();
		if (_autoCompleteDropDown != null)
		{
			_autoCompleteDropDown.ItemSelected -= new EventHandler(this.ChildControlSelectionChanged);
			_autoCompleteDropDown.Dispose();
			_autoCompleteDropDown = null;
		}
	}

	public void ApplyTheme()
	{
		_autoCompleteDropDown.ApplyTheme();
	}

	public void ApplyPopupStyle()
	{
		_autoCompleteDropDown.ApplyPopupStyle();
	}

	public void ResetPopup()
	{
		_autoCompleteDropDown.ResetPopup();
	}

	private void ChildControlSelectionChanged(object sender, EventArgs e)
	{
		this.CommitChange();
	}

	void EditingSurface_LostFocus(object sender, EventArgs e)
	{
		this.Hide();
	}

	/// <summary>
	/// Passthrough message pump handler from the parent EditorControl
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	private void EditingSurface_KeyPress(object sender, KeyPressEventArgs args)
	{
		// KeyPress runs before the character reaches the text, so Host.Text and SelectionStart
		// still show the text as it was before this key.
		_what = string.Empty;
		int curIdx = Host.SelectionStart;
		var text = Host.Text;
			
		// With Ctrl held, the popup is left as it is; Ctrl+Space is handled in KeyDown.
		if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
			return;


		// Backspace: the word left before the caret is kept only while the popup is already open.
		if(args.KeyChar == (char)Keys.Back)
		{
			// Backspace will delete the character before the caret, so the word is read from the
			// text without it.
			var subtext = text.Substring(0, Math.Max(curIdx - 1, 0));
			_what = ExpressionTextParser.GetWordToIdx(subtext, curIdx);
				
			if (_autoCompleteDropDown.Visible == false)
			{
				_what = string.Empty;
			}
		}
		else if (!ExpressionTextParser.IsDelimiter(args.KeyChar))
		{
			bool cIsNumeric = char.IsDigit(args.KeyChar);
			string sub = string.Empty;
			if (curIdx > 0)
			{
				sub = text.Substring(0, curIdx);
			}
			string asWas = sub + args.KeyChar;
			// asWas is the text as it will be with the typed character; the word ending at the
			// caret is read from it.
			_what = ExpressionTextParser.GetWordToIdx(asWas, curIdx);

			// Only the first letter of a new word opens the popup: a longer word while the popup
			// is closed (typing inside an existing word) or a lone digit clears _what, so the
			// popup stays closed.
			if ((_what.Length > 1 && _autoCompleteDropDown.Visible == false)
					|| (_what.Length == 1 && cIsNumeric))
			{
				_what = String.Empty;
			}
		}

		// '[' opens the popup with Field items only, whatever _what holds.
		if (args.KeyChar == '[')
		{
			_showField = true;

			HandleEditTextChange();
			return;
		}

		// Delimiters and cleared words close the popup.
		if (string.IsNullOrWhiteSpace(_what) == false)
		{
			HandleEditTextChange();
		}
		else
		{
			Hide();
		}
	}

	/// <summary>
	/// Passthrough message pump handler from the parent EditorControl
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="args"></param>
	private void EditingSurface_KeyDown(object sender, KeyEventArgs args)
	{
		// Ctrl+Space opens the full list, because an empty _what matches every name.
		if (args.KeyData == (Keys.Space | Keys.Control))
		{
			_what = string.Empty;
			this.HandleEditTextChange();
			args.SuppressKeyPress = true;
		}

		// We process these keystrokes only when the drop down control is visible
		// Otherwise, we let it do its thing
		if (_autoCompleteDropDown.Visible)
		{
			if (args.KeyData == Keys.Escape)
			{
				this.Hide();
				args.SuppressKeyPress = true; 
			}
			else if ((args.KeyData == Keys.Return) || (args.KeyData == Keys.Tab))
			{
				// Return and Tab insert the selected item instead of reaching the text box.
				this.CommitChange();
				args.SuppressKeyPress = true;
			}
			else if (args.KeyData == Keys.Up)
			{
				_autoCompleteDropDown.SelectPrevious(); 
				args.SuppressKeyPress = true;
			}
			else if (args.KeyData == Keys.Down)
			{
				_autoCompleteDropDown.SelectNext();
				args.SuppressKeyPress = true;
			}
			else if (args.KeyData == Keys.Left || args.KeyData == Keys.Right)
			{
				// A negative _popupStart means the popup was not opened through
				// HandleEditTextChange, so arrow keys just close it.
				if (_popupStart < 0)
				{
					this.Hide();
					return;
				}

				// Finds the character the caret will sit next to after the move and closes the
				// popup if it is a space: for text "ab c" with the caret at 3, Left checks index
				// 2, a space, so the popup closes.
				var text = Host.Text;

				int idx = Host.SelectionStart;

				if (args.KeyData == Keys.Left)
				{
					idx -= 1;
				}

				// Past the end, the last character is checked; below 0, the first.
				idx = idx >= text.Length ? (idx - 1) : idx;
				idx = idx < 0 ? 0 : idx;
				if (text.Length > idx && text[idx] == ' ')
				{
					this.Hide();
				}
			}
			else if (args.KeyData == Keys.Delete)
			{
				var text = Host.Text;
				int idx = Host.SelectionStart;

				// Deleting all the text (a full selection, or the only character with the caret
				// before it) closes the popup; otherwise the list is refreshed.
				if (Host.SelectionLength == text.Length
					|| (idx == 0 && text.Length == 1))
				{
					this.Hide();
				}
				else
				{
					this.HandleEditTextChange();
				}
			}
		}
	}

	private void EditingSurface_RightToLeftChanged(object sender, EventArgs e)
	{
		_autoCompleteDropDown.RightToLeft = Host.RightToLeft;
	}

	void EditingSurface_MouseDown(object sender, MouseEventArgs e)
	{
		this.Hide();
	}

	protected override void OnActivate()
	{
		this.Host.MouseDown += this.EditingSurface_MouseDown;
		this.Host.KeyDown += this.EditingSurface_KeyDown;
		this.Host.KeyPress += this.EditingSurface_KeyPress;
		this.Host.LostFocus += this.EditingSurface_LostFocus;
		this.Host.RightToLeftChanged += this.EditingSurface_RightToLeftChanged;
	}

	protected override void OnDeactivate()
	{
		this.Host.MouseDown -= this.EditingSurface_MouseDown;
		this.Host.KeyDown -= this.EditingSurface_KeyDown;
		this.Host.KeyPress -= this.EditingSurface_KeyPress;
		this.Host.LostFocus -= this.EditingSurface_LostFocus;
		this.Host.RightToLeftChanged -= this.EditingSurface_RightToLeftChanged;
	}

	private void Hide()
	{
		_autoCompleteDropDown.Hide();
		// Resetting both means arrow keys close any later popup not opened here, and the Field
		// filter ends.
		_popupStart = -1;
		_showField = false;
	}

	/// <summary>
	/// Commits the chosen suggestion to the editor
	/// </summary>
	private void CommitChange()
	{
		// Replaces the selection with the item's Syntax, or the whole word around the caret when
		// nothing is selected.
		ExpressionItem commit = _autoCompleteDropDown.SelectedItem.Item;

		string currentExpression = Host.Text;

		int exprStart = Host.SelectionStart;
		int exprEnd = Host.SelectionStart + Host.SelectionLength;

		if (Host.SelectionLength == 0)
		{
			exprStart = ExpressionTextParser.GetWordStart(currentExpression, Host.SelectionStart);
			exprEnd = ExpressionTextParser.GetWordEnd(currentExpression, Host.SelectionStart);
		}

		string newValue = commit.Syntax;

		// Field names get brackets only on the sides that lack one: for text "[Pri", the caret at
		// 4, a word starting at 1 and Syntax "Price", the '[' is kept and only "]" is appended,
		// giving "[Price]".
		if (commit.ItemType == ItemType.Field)
		{
			if (exprStart - 1 < 0 || (exprStart - 1 >= 0 && currentExpression[exprStart - 1] != '['))
			{
				newValue = "[" + newValue;
			}

			if (exprEnd >= currentExpression.Length || (exprEnd < currentExpression.Length && currentExpression[exprEnd] != ']'))
			{
				newValue += "]";
			}
		}

		currentExpression = currentExpression.Remove(exprStart, exprEnd - exprStart);
		string newExpression = currentExpression.Insert(exprStart, newValue);
		Host.Text = newExpression;
		// The caret lands after the inserted text.
		Host.SelectionStart = exprStart + newValue.Length;
		Hide();
	}

	/// <summary>
	/// computes drop down list and displays if items exist
	/// </summary>
	private void HandleEditTextChange()
	{
		// Case-insensitive substring match against each item's Name; an empty _what matches every
		// item.
		var items = _catalog.GetExpressionItems.Where(x => x.Name.ToLower().Contains(_what.ToLower()));
		// When nothing matches, the whole catalog is used, so an unknown word still shows the full
		// list.
		if (items.Count() == 0)
		{
			items = _catalog.GetExpressionItems;
		}

		if (_showField)
		{
			items = items.Where(x => x.ItemType == ItemType.Field).ToList();
		}

		// With the Field filter on and no field items, this returns and leaves the popup as it
		// was.
		if (items.Count() == 0)
		{
			return;
		}
		this.PopulateDropDown(items);
			
		// Host tooltips are hidden so they do not cover the list, and _popupStart records the
		// caret where this popup opened.
		if (!_autoCompleteDropDown.Visible)
		{
			Host.ErrorPopup.Hide();
			Host.ItemPopup.Hide();
			_autoCompleteDropDown.ShowPopup();
			_popupStart = Host.SelectionStart;
		}
		_autoCompleteDropDown.SelectItemByText(_what);
		_autoCompleteDropDown.RepositionPopup();
		_autoCompleteDropDown.MoveSelectionDown();
	}

	private void PopulateDropDown(IEnumerable<ExpressionItem> items)
	{
		// Each item is paired with an icon for its type, and the list is sorted by
		// CompletionItem.Text.
		_autoCompleteDropDown.SetItems(items
			.Select(x => new CompletionItem(x, GetImage(x.ItemType)))
			.OrderBy(x => x.Text)
			.ToList());
	}

	private System.Drawing.Image GetImage(ItemType itemType)
	{
		// Field, Constant and Operator use an image named after the enum value, all function
		// categories share Function.png, and other types get null; each call decodes the image
		// again.
		System.Drawing.Image res = null;

		switch (itemType)
		{
			case ItemType.Field:
			case ItemType.Constant:
			case ItemType.Operator:
				res = ImageCache.LoadResourceImage(itemType.ToString() + ".png");
				break;

			case ItemType.AggregateFuncs:
			case ItemType.TextFuncs:
			case ItemType.DateTimeFuncs:
			case ItemType.LogicalFuncs:
			case ItemType.MathFuncs:
			case ItemType.ConvertFuncs:
				res = ImageCache.LoadResourceImage("Function.png");
				break;

		}

		return res;
	}

	private bool MatchStartItem(ExpressionItem x)
	{
		// Same case-insensitive Contains test as the filter in HandleEditTextChange.
		return x.Name.ToLower().Contains(_what.ToLower());
	}
}
