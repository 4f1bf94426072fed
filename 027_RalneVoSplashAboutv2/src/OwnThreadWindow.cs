using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace RalneVo.SplashAbout.v2
{
    /// <summary>
    /// A fixed window in the middle of the screen, with the program's name as title, no buttons and its own thread and
    /// message loop, so that it is painted while the caller's thread is busy
    /// </summary>
    internal sealed class OwnThreadWindow
    {
        private readonly Form _form;

        /// <summary>
        /// Builds the window on a new thread, lets <paramref name="fill"/> add its content and returns once it is on screen
        /// </summary>
        internal OwnThreadWindow(Size clientSize, Action<Form> fill)
        {
            Form form = null;
            ManualResetEvent shown = new ManualResetEvent(false);
            Thread thread = new Thread(delegate ()
            {
                form = new Form();
                form.FormBorderStyle = FormBorderStyle.FixedSingle;
                form.ControlBox = false;
                form.ShowInTaskbar = false;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.ClientSize = clientSize;
                form.Text = Application.ProductName;
                fill(form);
                form.Shown += delegate { shown.Set(); };
                Application.Run(form);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            shown.WaitOne();
            _form = form;
        }

        /// <summary>
        /// Runs <paramref name="action"/> on the window's thread and waits for it
        /// </summary>
        internal void Do(Action<Form> action)
        {
            _form.Invoke(new MethodInvoker(delegate { action(_form); }));
        }

        internal void Close()
        {
            Do(delegate (Form form) { form.Close(); });
        }
    }
}
