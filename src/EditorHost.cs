using System;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.ExpressionEditor.UI;

/// <summary>
/// The text surface the completion popup and its controller work on (ExpressionTextBox).
/// </summary>
interface EditorHost
{
	Point Location { get; set; }
	int SelectionStart { get; set; }
	int SelectionLength { get; }
	bool Enabled { get; set; }
	string Text { get; set; }
	RightToLeft RightToLeft { get; }
	Rectangle ClientArea { get; }
	/// <summary>The text before the caret.</summary>
	string ExpressionText { get; }
	/// <summary>The editor's top-left corner on the screen.</summary>
	Point EditorLocation { get; }
	PopupTooltip ErrorPopup { get; }
	PopupTooltip ItemPopup { get; }

	event KeyEventHandler KeyDown;
	event KeyPressEventHandler KeyPress;
	event EventHandler LostFocus;
	event EventHandler RightToLeftChanged;
	event EventHandler TextChanged;
	event MouseEventHandler MouseMove;
	event MouseEventHandler MouseDown;

	Form FindForm();
	Form GetOwnerForm();
	Point PointToScreen(Point pt);
	Graphics CreateGraphics();
	void Invalidate();
	/// <summary>The client point just below the character at charIndex.</summary>
	Point GetPosition(int charIndex);
	/// <summary>A screen point moved into the working area of its screen.</summary>
	Point AdjustToBounds(Point screenPoint);
}

/// <summary>What the editor's parts share: the theme they draw with.</summary>
interface EditorContext
{
	ExpressionEditorTheme Theme { get; }
}

delegate void WordHoverHandler(object sender, WordHoverEventArgs e);
