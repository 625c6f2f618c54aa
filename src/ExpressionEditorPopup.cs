/*
 * Shows the auto-completion list as a borderless, non-activating tool window next to the caret in
 * the editor host. The form wraps a PopupView that renders a PopupElement holding the
 * CompletionItem list. The owner drives the list through SetItems, SelectNext, SelectPrevious and
 * SelectItemByText, and a double-click on an item raises ItemSelected. ShowPopup subscribes to the
 * owner form's move and resize events and clears a topmost host's TopMost flag, and Hide undoes
 * both. Becoming visible positions the window from the caret, sizes it from the panel's layout
 * and, when the theme sets corners, gives it a rounded region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using C1.Framework;
using C1.Win.ExpressionEditor.UI;
using C1.Util.Win;

class ExpressionEditorPopup : Form
{
	/// <summary>
	/// Win32 message, command, style and window-position values used by WndProc, CreateParams and
	/// ShowForm.
	/// </summary>
	const int WM_MOUSEACTIVATE = 0x0021;
	const int MA_NOACTIVATE = 3;
	const int WM_SYSCOMMAND = 0x0112;
	const int SC_CLOSE = 0xF060;
	const int SC_KEYMENU = 0xF100;
	const int WM_NCHITTEST = 0x0084;
	const int HTCLIENT = 1;
	const int WS_CLIPSIBLINGS = 0x04000000;
	const int WS_EX_TOOLWINDOW = 0x00000080;
	const int SW_SHOWNOACTIVATE = 4;
	const int HWND_TOPMOST = -1;
	const uint SWP_NOACTIVATE = 0x0010;

	Form _owner;
	PopupElement _panel;
	Form _ownerTopmost;
	PopupView _view;
	
	/// <summary>
	/// Shared slot for a shown popup: ShowPopup hides whatever it holds first, and Dispose clears
	/// it when it points at this form.
	/// </summary>
	static ExpressionEditorPopup _instance =null;

	EditorHost _host;
	AutoCompleteController _controller;
	EditorContext _context;

	ExpressionEditorTheme Theme
	{
		get { return _context.Theme; }
	}

	public ExpressionEditorPopup(EditorHost host, EditorContext context, AutoCompleteController controller)
	{
		_context = context;
		_controller = controller;
		_host = host;

		_panel = new PopupElement();
		_panel.Theme = Theme;
		// With the Opaque style the form skips painting its background; SetPosition sizes the
		// child view to cover the whole client area.
		SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		SetStyle(ControlStyles.Opaque, true);
		KeyPreview = true;
		StartPosition = FormStartPosition.Manual;
		FormBorderStyle = FormBorderStyle.None;
		ShowInTaskbar = false;

		_view = new PopupView(this, context, _panel);
		_view.BorderStyle = BorderStyle.None;
		_view.Cursor = Cursors.Default;
		_view.ScrollBars = ScrollBars.None;
		_view.Element = _panel;
		_view.Dock = DockStyle.None;
		_view.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		// When the panel is already hosted in an XView, the popup copies that view's text
		// rendering hint and font so the list text matches.
		XView xview = _panel.HostControl as XView;
		if (xview != null)
		{
			_view.TextRenderingHint = xview.TextRenderingHint;
			_view.Font = xview.Font;
		}
		Controls.Add(_view);
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (_instance == this)
				_instance = null;
			// Unsubscribes from the owner form, so moving it later reaches no disposed popup.
			Hide();
			if (_view!=null)
				if (_view.Element!=null)			
					_view.Element = null;
		}
		base.Dispose(disposing);
	}

	public event EventHandler ItemSelected;

	public void ApplyTheme()
	{
		_view.ApplyTooltipStyle();
	}
	public void ApplyPopupStyle()
	{
		// The Style is created on the first call only; the theme's popup settings are written into
		// it on every call.
		if (_panel.Style == null)
			_panel.Style = new Style();
		Theme.Popup.ApplyToStyle(_panel.Style);
		Theme.Popup.ScrollBar.Initialize(_panel);
	}
	public void ResetPopup()
	{
		_panel.Clear();
	}
	public void OnItemSelected(EventArgs args)
	{
		if (ItemSelected != null)
			ItemSelected(this, args);
	}

	public CompletionItem SelectedItem
	{
		get { return _panel.SelectedItem; }
	}
	public void SelectNext()
	{
		_panel.SelectNext();
	}
	public void SelectPrevious()
	{
		_panel.SelectPrevious();
	}
	//項目選択のためにサーチを行う。
	public void SelectItemByText(string strSearching)
	{
		_panel.CaptionSearch(strSearching);
	}
	public void MoveSelectionDown()
	{
		_panel.MoveSelectionDown();
	}
	public PopupElement PopupElement
	{
		get { return _panel; }
	}
	public void SetItems(List<CompletionItem> items)
	{
		_panel.Assign(items);
	}
	public void ShowPopup()
	{
		// Without a form the panel isn't hosted anywhere, so there is nothing to anchor to and the
		// call does nothing.
		Form topLevel = HostForm;
		if (topLevel == null)
			return;

		if (_instance != null)
			_instance.Hide();

		// The host's TopMost flag is cleared while the popup shows and remembered so Hide can
		// restore it.
		if (topLevel.TopMost)
		{
			_ownerTopmost = topLevel;
			topLevel.TopMost = false;
		}
		DialogResult = DialogResult.None;
		WindowState = FormWindowState.Normal;

		// Moving or resizing the owner form hides the popup, because its screen position is
		// computed once, from the caret, when it becomes visible.
		_owner = _host.GetOwnerForm();

		if (_owner != null)
		{
			_owner.LocationChanged += new EventHandler(OnParentLocationChanged);
			_owner.SizeChanged += new EventHandler(OnSizeChanged);
		}
		ShowForm(topLevel);
	}

	public void RepositionPopup()
	{
		SetPosition(Location);
	}
	/// <summary>
	/// Layout must run first because PreferredWidth and GetPreferredHeight read the sizes it
	/// computes. SetBounds must come before ApplyRegion, which builds the region from the form's
	/// new Width and Height.
	/// </summary>
	void SetPosition(Point startPT)
	{
		int iWidth, iHeight;

		using (Graphics g = _view.CreateGraphics())
		{
			_panel.Layout(g);
		}
		iWidth = _panel.PreferredWidth;
		iHeight = _panel.GetPreferredHeight();

		SetBounds(startPT.X, startPT.Y, iWidth, iHeight);
		_view.ApplyRegion();
		_view.SetBounds(0, 0, iWidth, iHeight);
		UpdateBounds();
		_view.CheckHover();
	}

	protected override void OnRightToLeftChanged(EventArgs e)
	{
		base.OnRightToLeftChanged(e);
		// Mirrors the form's right-to-left setting onto the panel's bool flag.
		_panel.RightToLeft = RightToLeft == RightToLeft.Yes;
	}
	protected override CreateParams CreateParams
	{
		[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		get
		{
			CreateParams cp = base.CreateParams;
			cp.ClassStyle |= 0x00000800;
			if (IsWindowsVistaOrHigher())
				cp.ClassStyle |= 0x00020000;
			cp.Style |= WS_CLIPSIBLINGS;
			// The tool-window extended style keeps the popup out of the taskbar and the Alt+Tab
			// list.
			cp.ExStyle |= WS_EX_TOOLWINDOW;
			return cp;
		}
	}

	protected override void OnVisibleChanged(EventArgs e)
	{
		base.OnVisibleChanged(e);
		if (!Visible)
			_view.DismissTooltip();
		else
		{
			// The caret's character index is found from the host text and the expression text. It
			// is turned into a point inside the editor, offset by EditorLocation and clamped by
			// AdjustToBounds before the window is sized and placed there.
			int nCharIndex = ExpressionTextParser.GetCursorPosIndex(_host.Text, _host.ExpressionText);
			// Determine location
			Point loc = _host.GetPosition(nCharIndex);
			loc.Offset(_host.EditorLocation.X, _host.EditorLocation.Y);
			loc = _host.AdjustToBounds(loc);
			SetPosition(loc);
			// In right-to-left mode the window moves left by its own width so its right edge sits
			// at the caret point; for example, X 400 with a 150-wide popup gives Location.X 250.
			if (RightToLeft == RightToLeft.Yes)
				Location = new Point(Location.X - Width, Location.Y);
		}
	}

	[System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
	protected override void WndProc(ref Message m)
	{
		int part;
		switch (m.Msg)
		{
			// System close and keyboard-menu commands never reach the default handler. Close is
			// forwarded to the host form, so Alt+F4 closes the host rather than the popup, and the
			// menu command is swallowed.
			case WM_SYSCOMMAND:
				part = m.WParam.ToInt32();
				if (part == SC_CLOSE || part == SC_KEYMENU)
				{
					if (part == SC_CLOSE)
					{
						Form ownerForm = HostForm;
						if (ownerForm != null)
							Win32.SendMessage(ownerForm.Handle, m.Msg, m.WParam, IntPtr.Zero);
					}
					m.Result = IntPtr.Zero;
					return;
				}
				break;
		}
		base.WndProc(ref m);
		// These results replace the default handler's answers. MA_NOACTIVATE lets clicks reach the
		// list without taking focus from the editor, and HTCLIENT reports every point as client
		// area, so the frame can't be used to drag or resize the window.
		switch (m.Msg)
		{
			case WM_MOUSEACTIVATE:
				m.Result = (IntPtr)MA_NOACTIVATE;
				break;
			case WM_NCHITTEST:
				m.Result = (IntPtr)HTCLIENT;
				break;
		}
	}

	void OnSizeChanged(object sender, EventArgs e)
	{
		Hide();
	}

	void OnParentLocationChanged(object sender, EventArgs e)
	{
		Hide();
	}

	/// <summary>
	/// Shows the host form without activating it and places it in the topmost band at its current
	/// bounds.
	/// </summary>
	void ShowForm(Form topLevel)
	{
		Win32.ShowWindow(topLevel.Handle, SW_SHOWNOACTIVATE);
		Win32.SetWindowPos(topLevel.Handle, HWND_TOPMOST, topLevel.Left, topLevel.Top, topLevel.Width, topLevel.Height, SWP_NOACTIVATE);
	}
	static bool IsWindowsVistaOrHigher()
	{
		Version v = Environment.OSVersion.Version;
        // Returns true for any major version above 5, and for 5.x only when Minor and
        // MajorRevision are both at least 1.
        if (v.Major > 5)
            return true;
        else if (v.Major == 5 && v.Minor >= 1 && v.MajorRevision >= 1)
            return true;
        else
            return false;
    }
	/// <summary>
	/// Unsubscribing works with new delegate instances because delegates compare equal by target
	/// and method.
	/// </summary>
	void Hide()
	{
		if (_owner != null)
		{
			_owner.LocationChanged -= new EventHandler(OnParentLocationChanged);
			_owner.SizeChanged -= new EventHandler(OnSizeChanged);
		}
		_owner = null;

		Visible = false;

		// Restore 'topmost' property of parent form, if was topmost
		if (_ownerTopmost != null && _ownerTopmost.IsHandleCreated)
			_ownerTopmost.TopMost = true;
		_ownerTopmost = null;
	}

	Form HostForm
	{
		get
		{
			// This is the form containing the panel's host control, or null when the panel has no
			// host.
			Control c = _panel.HostControl;
			if (c == null)
				return null;

			return c.FindForm();
		}
	}

	internal class PopupView : XView
	{
		ExpressionEditorPopup _dropDown;
		PopupElement _panel;
		Timer _showItemTooltip;
		EditorContext _context;

		public PopupView(ExpressionEditorPopup dropDown, EditorContext context, PopupElement panel)
		{
			_context = context;
			this.SuperTooltip = new PopupTooltip();
			_panel = panel;
			_dropDown = dropDown;
			AutoSizeElement = AutoSizeElement.Both;
			ScrollBars = ScrollBars.None;

			// Selection changes in the panel drive the tooltip timer; Dispose removes this handler
			// again.
			_panel.ItemSelected += new EventHandler(OnParentItemSelected);

			// One-shot delay: each selection restarts the timer, and after 600 ms with no further
			// selection the tick shows a tooltip and stops the timer.
			_showItemTooltip = new Timer();
			_showItemTooltip.Interval = 600;
			_showItemTooltip.Enabled = false;
			_showItemTooltip.Tick += new EventHandler(OnToolTipTick);

			_dropDown.FormBorderStyle = FormBorderStyle.None;

			this.ApplyRegion();
		}
		internal void ApplyRegion()
		{
			// Apply rounded corners
			if ((Corners)_context.Theme.Popup.Corners != Corners.Empty)
			{
				Rectangle r = new Rectangle(0, 0, _dropDown.Width, _dropDown.Height);
				r.Width -= 1;
				r.Height -= 1;
				int round = _context.Theme.Popup.Corners * 2;
				Rectangle block = new Rectangle(r.X, r.Y, round, round);
				GraphicsPath path = new GraphicsPath();
				path.StartFigure();

				// TL - Arc
				path.AddArc(block, 180, 90);

				// TR - Arc
				block.X = r.Right - round;
				path.AddArc(block, 270, 90);

				// BR - Arc
				block.Y = r.Bottom - round;
				path.AddArc(block, 0f, 90);

				// BL - Arc
				block.X = r.X;
				path.AddArc(block, 90, 90);

				path.CloseFigure();

				_dropDown.Region = new Region(path);
				path.Dispose();
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_panel.ItemSelected -= new EventHandler(OnParentItemSelected);
				_showItemTooltip.Tick -= new EventHandler(OnToolTipTick);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The tick first calls MoveSelectionDown, then shows the selected item's tooltip to the
		/// right of the view with its Y clamped to the view. For example, with the view at Y 0 and
		/// 200 high, an item at Y 190 and 20 high gets Y 180.
		/// </summary>
		void OnToolTipTick(object sender, EventArgs e)
		{
			_dropDown.MoveSelectionDown();
			CompletionItem item = _panel.SelectedItem;
			Rectangle r = GetBounds(item);

			Point pt = new Point(r.X + this.Width, r.Y);
			if (pt.Y < this.Location.Y)
				pt.Y = this.Location.Y;
			if (pt.Y > this.Location.Y + this.Height - r.Height)
				pt.Y = this.Location.Y + this.Height - r.Height;

			this.SuperTooltip.Show(ExpressionFormatter.GetTooltipText(item.Item, Theme.SyntaxStyles), this, pt);
			_showItemTooltip.Stop();
		}

		/// <summary>
		/// Each new selection closes the open tooltip and restarts the delay, so only a selection
		/// that stays unchanged for the full interval gets a tooltip.
		/// </summary>
		void OnParentItemSelected(object sender, EventArgs e)
		{
			DismissTooltip();
			if (_panel.SelectedItem != null)
				_showItemTooltip.Start();
		}

		ExpressionEditorTheme Theme
		{
			get { return _context.Theme; }
		}
		public void ApplyTooltipStyle()
		{
			Style style = new Style();
			Theme.Tooltip.ApplyToStyle(style);
			((PopupTooltip)this.SuperTooltip).ApplyStyle(style);
			Theme.Popup.ScrollBar.Initialize(_panel);
		}
		public void DismissTooltip()
		{
			HideToolTip();
			_showItemTooltip.Stop();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// Mouse-down goes straight to the element; the base handler isn't called.
			Element.OnMouseDown(e);
		}
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			// A wheel turn hides any open tooltip after the base handler has run.
			this.SuperTooltip.Hide();
		}
		protected override void OnMouseDoubleClick(MouseEventArgs e)
		{
			// Only a double-click that the panel accepts as selecting the hit element raises the
			// base event and the popup's ItemSelected. The pending tooltip is cancelled so it
			// can't appear after the choice is made.
			Element elem = this.HitTest(e.Location);
			if (_panel.MouseItemSelect(elem))
			{
				base.OnMouseDoubleClick(e);
				_showItemTooltip.Stop();
				_dropDown.OnItemSelected(EventArgs.Empty);
			}
		}
	}
}
