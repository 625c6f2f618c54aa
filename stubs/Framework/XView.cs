// Stand-in for the maker's element framework (C1.Framework): the control that hosts an element
// tree, and the tooltip it shows. Not this product's code.
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace C1.Framework
{
    /// <summary>Hosts an element: lays it out, paints it and routes the mouse to its elements.</summary>
    public class XView : Control
    {
        Element _element, _hot, _pressed;
        BorderStyle _borderStyle;

        public XView()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
        }

        public Element Element
        {
            get { return _element; }
            set
            {
                if (_element != null)
                    _element.HostControl = null;
                _element = value;
                _hot = _pressed = null;
                if (_element != null)
                    _element.HostControl = this;
                Invalidate();
            }
        }

        /// <summary>Both (or Width/Height) makes the element fill the client area; None keeps its preferred size.</summary>
        public AutoSizeElement AutoSizeElement { get; set; }

        /// <summary>The view's own scroll bars; elements scroll themselves (Element.Scrollable).</summary>
        public ScrollBars ScrollBars { get; set; }

        public BorderStyle BorderStyle
        {
            get { return _borderStyle; }
            set
            {
                _borderStyle = value;
                Invalidate();
            }
        }

        /// <summary>When true, a click gives the view the focus, so it receives the wheel.</summary>
        public bool HandleElementFocus { get; set; }

        public TextRenderingHint TextRenderingHint { get; set; }

        public SuperTooltip SuperTooltip { get; set; }

        public void HideToolTip() => SuperTooltip?.Hide();

        public Element HitTest(Point pt) => _element?.HitTest(pt);

        public Rectangle GetBounds(Element element) => element == null ? Rectangle.Empty : element.Bounds;

        /// <summary>Updates the hot element from the mouse's current position.</summary>
        public void CheckHover() => SetHot(IsHandleCreated && Visible ? HitTest(PointToClient(Cursor.Position)) : null);

        void LayoutElement(Graphics g)
        {
            Rectangle r = ClientRectangle;
            if (_borderStyle != BorderStyle.None)
                r.Inflate(-1, -1);
            if (AutoSizeElement == AutoSizeElement.None)
                r.Size = _element.GetPreferredSize(g, int.MaxValue);
            _element.Layout(g, r);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            if (_element != null)
            {
                e.Graphics.TextRenderingHint = TextRenderingHint;
                LayoutElement(e.Graphics);
                _element.Paint(e.Graphics);
            }
            if (_borderStyle != BorderStyle.None)
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
            base.OnPaint(e);
        }

        void SetHot(Element hot)
        {
            if (hot == _hot)
                return;
            for (Element e = _hot; e != null; e = e.Parent)
                e.IsHot = false;
            _hot = hot;
            for (Element e = _hot; e != null; e = e.Parent)
                e.IsHot = true;
            Invalidate();
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            SetHot(HitTest(e.Location));
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            SetHot(null);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (HandleElementFocus)
                Focus();
            _pressed = HitTest(e.Location);
            if (_pressed != null)
            {
                _pressed.IsPressed = true;
                _pressed.OnMouseDown(e);
                Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (_pressed != null)
            {
                _pressed.IsPressed = false;
                _pressed = null;
                Invalidate();
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            HitTest(e.Location)?.OnClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            HitTest(e.Location)?.OnDoubleClick(e);
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            HitTest(e.Location)?.OnMouseWheel(e);
        }
    }

    /// <summary>A tooltip window that shows HtmlText markup.</summary>
    public class SuperTooltip : IDisposable
    {
        TipWindow _window;

        public Font Font { get; set; }
        public Color BackColor { get; set; } = SystemColors.Info;
        public Color ForeColor { get; set; } = SystemColors.InfoText;
        public Color BorderColor { get; set; } = SystemColors.ControlDark;

        /// <summary>The text last shown, while the window is visible.</summary>
        public string Text => _window != null && _window.Visible ? _window.Markup : null;

        /// <summary>Shows the text at location, in the control's client coordinates.</summary>
        public virtual void Show(string text, Control control, Point location)
        {
            if (string.IsNullOrEmpty(text) || control == null || !control.IsHandleCreated)
            {
                Hide();
                return;
            }
            if (_window == null || _window.IsDisposed)
                _window = new TipWindow();
            _window.Owner = control.FindForm();
            _window.Markup = text;
            _window.Font = Font ?? control.Font;
            _window.BackColor = BackColor;
            _window.ForeColor = ForeColor;
            _window.BorderColor = BorderColor;
            _window.Location = control.PointToScreen(location);
            _window.ClientSize = _window.Measure();
            if (!_window.Visible)
            {
                // Mono focuses a form that becomes visible unless it is disabled at that moment.
                _window.Enabled = false;
                _window.Show();
                _window.Enabled = true;
            }
            _window.Invalidate();
        }

        public virtual void Hide()
        {
            if (_window != null && !_window.IsDisposed && _window.Visible)
                _window.Hide();
        }

        public void Dispose()
        {
            if (_window != null)
                _window.Dispose();
            _window = null;
        }

        sealed class TipWindow : Form
        {
            public string Markup;
            public Color BorderColor;

            public TipWindow()
            {
                FormBorderStyle = FormBorderStyle.None;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.Manual;
                SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            }

            protected override bool ShowWithoutActivation => true;

            protected override CreateParams CreateParams
            {
                get
                {
                    CreateParams cp = base.CreateParams;
                    cp.ExStyle |= 0x08000080; // WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW
                    return cp;
                }
            }

            public Size Measure()
            {
                using (Graphics g = CreateGraphics())
                    return HtmlText.Render(g, Markup, Font, ForeColor, new Rectangle(4, 4, int.MaxValue, int.MaxValue), false) + new Size(8, 8);
            }

            protected override void OnPaint(PaintEventArgs e)
            {
                e.Graphics.Clear(BackColor);
                HtmlText.Render(e.Graphics, Markup, Font, ForeColor, new Rectangle(4, 4, int.MaxValue, int.MaxValue), true);
                ControlPaint.DrawBorder(e.Graphics, ClientRectangle, BorderColor, ButtonBorderStyle.Solid);
            }
        }
    }

    /// <summary>
    /// Text with a small HTML subset: &lt;b&gt;, &lt;i&gt;, &lt;font color="..."&gt;, &lt;br&gt;
    /// and the entities &amp;lt; &amp;gt; &amp;amp; &amp;quot;.
    /// </summary>
    public static class HtmlText
    {
        /// <summary>
        /// Lays the markup out in bounds, wrapping words at its width; draws it when draw is set.
        /// Returns the size it takes.
        /// </summary>
        public static Size Render(Graphics g, string markup, Font font, Color foreColor, Rectangle bounds, bool draw)
        {
            int x = bounds.X, y = bounds.Y, lineHeight = font.Height, width = 0;
            bool bold = false, italic = false;
            var colors = new System.Collections.Generic.Stack<Color>();
            var flags = TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding | TextFormatFlags.SingleLine;
            string s = markup ?? "";
            int i = 0;
            while (i < s.Length)
            {
                if (s[i] == '<')
                {
                    int end = s.IndexOf('>', i);
                    if (end < 0)
                        end = s.Length - 1;
                    string tag = s.Substring(i + 1, end - i - 1).Trim().ToLowerInvariant();
                    i = end + 1;
                    if (tag == "b") bold = true;
                    else if (tag == "/b") bold = false;
                    else if (tag == "i") italic = true;
                    else if (tag == "/i") italic = false;
                    else if (tag.StartsWith("br"))
                    {
                        width = Math.Max(width, x - bounds.X);
                        x = bounds.X;
                        y += lineHeight;
                    }
                    else if (tag.StartsWith("font"))
                    {
                        int q = tag.IndexOf("color=");
                        string name = q < 0 ? "" : tag.Substring(q + 6).Trim('"', '\'', ' ');
                        Color c = colors.Count > 0 ? colors.Peek() : foreColor;
                        try { c = ColorTranslator.FromHtml(name); } catch (Exception) { }
                        colors.Push(c);
                    }
                    else if (tag == "/font" && colors.Count > 0)
                        colors.Pop();
                    continue;
                }
                if (s[i] == '\n')
                {
                    width = Math.Max(width, x - bounds.X);
                    x = bounds.X;
                    y += lineHeight;
                    i++;
                    continue;
                }
                int next = i;
                while (next < s.Length && s[next] != '<' && s[next] != '\n' && (next == i || s[next - 1] != ' '))
                    next++;
                string run = System.Net.WebUtility.HtmlDecode(s.Substring(i, next - i));
                i = next;
                using (var f = new Font(font, (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0)))
                {
                    // Trailing spaces are not measured: add their width.
                    string word = run.TrimEnd(' ');
                    Size size = TextRenderer.MeasureText(g, word, f, new Size(int.MaxValue, int.MaxValue), flags);
                    if (word.Length < run.Length)
                        size.Width += (run.Length - word.Length) * (TextRenderer.MeasureText(g, "x x", f, Size.Empty, flags).Width - TextRenderer.MeasureText(g, "xx", f, Size.Empty, flags).Width);
                    if (x > bounds.X && bounds.Width != int.MaxValue && x + size.Width > bounds.Right)
                    {
                        width = Math.Max(width, x - bounds.X);
                        x = bounds.X;
                        y += lineHeight;
                    }
                    if (draw)
                        TextRenderer.DrawText(g, word, f, new Point(x, y), colors.Count > 0 ? colors.Peek() : foreColor, flags);
                    x += size.Width;
                }
            }
            return new Size(Math.Max(width, x - bounds.X), y + lineHeight - bounds.Y);
        }
    }
}
