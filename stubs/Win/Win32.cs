// Stand-in for the maker's Win32 interop class (C1.Util.Win.Win32); not this product's code.
// Mono has no user32: each call does its work on the managed control behind the handle.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Util.Win
{
    public static class Win32
    {
        public const int EM_CHARFROMPOS = 0x00D7;
        const int WM_SYSCOMMAND = 0x0112;
        const int SC_CLOSE = 0xF060;
        const int SW_HIDE = 0;
        const int HWND_TOPMOST = -1;

        public struct POINT
        {
            public int x;
            public int y;

            public POINT(Point pt)
            {
                x = pt.X;
                y = pt.Y;
            }
        }

        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public struct CHARRANGE
        {
            public int cpMin;
            public int cpMax;
        }

        public struct FORMATRANGE
        {
            public IntPtr hdc;
            public IntPtr hdcTarget;
            public RECT rc;
            public RECT rcPage;
            public CHARRANGE chrg;
        }

        /// <summary>EM_CHARFROMPOS: the index of the character nearest to the point.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, ref POINT lParam)
        {
            var box = Control.FromHandle(hWnd) as TextBoxBase;
            if (msg != EM_CHARFROMPOS || box == null)
                return IntPtr.Zero;
            string text = box.Text;
            int best = 0, lineTop = int.MinValue;
            for (int i = 0; i < text.Length; i++)
            {
                Point p = box.GetPositionFromCharIndex(i);
                if (p.Y > lParam.y && i > 0 && p.Y > lineTop)
                    break;
                if (p.Y != lineTop)
                {
                    lineTop = p.Y;
                    best = i;
                }
                else if (p.X <= lParam.x)
                    best = i;
            }
            return (IntPtr)best;
        }

        /// <summary>WM_SYSCOMMAND with SC_CLOSE closes the form; other messages are not handled.</summary>
        public static IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam)
        {
            var form = Control.FromHandle(hWnd) as Form;
            if (form != null && msg == WM_SYSCOMMAND && wParam.ToInt32() == SC_CLOSE)
                form.Close();
            return IntPtr.Zero;
        }

        /// <summary>EM_FORMATRANGE measuring only: the height of the range in twips.</summary>
        public static int FormatRange(IntPtr hWnd, ref FORMATRANGE fr)
        {
            var box = Control.FromHandle(hWnd) as TextBoxBase;
            if (box == null)
                return 0;
            string text = box.Text;
            int start = Math.Max(0, Math.Min(fr.chrg.cpMin, text.Length));
            int end = Math.Max(start, Math.Min(fr.chrg.cpMax + 1, text.Length));
            int width = fr.rc.right - fr.rc.left;
            using (Graphics g = box.CreateGraphics())
            {
                var flags = TextFormatFlags.NoPrefix | (width == int.MaxValue ? TextFormatFlags.SingleLine : TextFormatFlags.WordBreak);
                Size size = TextRenderer.MeasureText(g, end > start ? text.Substring(start, end - start) : " ", box.Font, new Size(width, int.MaxValue), flags);
                return (int)(size.Height * 1440f / g.DpiY);
            }
        }

        /// <summary>Shows or hides the window; SW_SHOWNOACTIVATE keeps the focus where it is.</summary>
        public static bool ShowWindow(IntPtr hWnd, int nCmdShow)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            bool was = c.Visible;
            if (nCmdShow == SW_HIDE)
                c.Visible = false;
            else
            {
                // A form that becomes visible takes the focus unless it is disabled at that moment.
                bool enabled = c.Enabled;
                c.Enabled = false;
                c.Visible = true;
                c.Enabled = enabled;
            }
            return was;
        }

        /// <summary>Moves the window; HWND_TOPMOST puts a form above the others.</summary>
        public static bool SetWindowPos(IntPtr hWnd, int hWndInsertAfter, int x, int y, int cx, int cy, uint flags)
        {
            Control c = Control.FromHandle(hWnd);
            if (c == null)
                return false;
            c.SetBounds(x, y, cx, cy);
            if (hWndInsertAfter == HWND_TOPMOST && c is Form)
                ((Form)c).TopMost = true;
            return true;
        }
    }
}
