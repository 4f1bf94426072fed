/*
 * Holds a status text and a small top-most window that shows it. Show builds the window once, with
 * a setup that adds a centred label holding the current text. Setting Text later passes the label
 * update through the window's Do. Close closes the window and forgets it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.SplashAbout.v2
{
    /// <summary>
    /// A small window with a line of text that stays on screen while a long task runs on the caller's thread
    /// </summary>
    public class Message
    {
        private StatusWindow _window;
        private Label _label;
        private string _text = string.Empty;

        public string Text
        {
            get { return _text; }
            set
            {
                // Null becomes empty, so the label never gets null.
                _text = value ?? string.Empty;
                if (_window != null)
                    _window.Do(delegate { _label.Text = _text; });
            }
        }

        public void Show()
        {
            if (_window != null)
                return;
            _window = new StatusWindow(new Size(360, 80), delegate (Form form)
            {
                form.TopMost = true;

                _label = new Label();
                _label.Dock = DockStyle.Fill;
                _label.TextAlign = ContentAlignment.MiddleCenter;
                _label.Text = _text;
                form.Controls.Add(_label);
            });
        }

        public void Close()
        {
            if (_window == null)
                return;
            _window.Close();
            // Clearing the field lets a later Show open a new window.
            _window = null;
        }
    }
}
