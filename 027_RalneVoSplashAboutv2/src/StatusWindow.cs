using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.SplashAbout.v2
{
    /// <summary>
    /// A fixed window in the middle of the screen, with the program's name as title and no buttons, shown on the
    /// caller's thread and painted again at each change, so that it is up to date while the caller is busy
    /// </summary>
    internal sealed class StatusWindow
    {
        private readonly Form _form = new Form();

        /// <summary>
        /// Builds the window, lets <paramref name="fill"/> add its content and shows it
        /// </summary>
        internal StatusWindow(Size clientSize, Action<Form> fill)
        {
            _form.FormBorderStyle = FormBorderStyle.FixedSingle;
            _form.ControlBox = false;
            _form.ShowInTaskbar = false;
            _form.StartPosition = FormStartPosition.CenterScreen;
            _form.ClientSize = clientSize;
            _form.Text = Application.ProductName;
            fill(_form);
            _form.Show();
            _form.Refresh();
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the window and paints it again
        /// </summary>
        internal void Do(Action<Form> action)
        {
            action(_form);
            _form.Refresh();
        }

        internal void Close()
        {
            _form.Close();
        }
    }
}
