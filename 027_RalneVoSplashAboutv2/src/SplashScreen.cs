using System;
using System.Drawing;
using System.Windows.Forms;

namespace RalneVo.SplashAbout.v2
{
    /// <summary>
    /// The start-up window of a program: its logo, what it is doing now and how far it has gone.
    /// It is painted again at each change, so it stays up to date while the main window is being built.
    /// </summary>
    public static class SplashScreen
    {
        private static StatusWindow _window;
        private static Label _status;
        private static ProgressBar _progress;
        private static string _statusText = string.Empty;
        private static int _progressValue;

        /// <summary>
        /// The picture shown in the window (set before Show)
        /// </summary>
        public static Image ExternalLogo { get; set; }

        public static string Status
        {
            get { return _statusText; }
            set
            {
                _statusText = value ?? string.Empty;
                if (_window != null)
                    _window.Do(delegate { _status.Text = _statusText; });
            }
        }

        /// <summary>
        /// Progress in percent, 0 to 100
        /// </summary>
        public static int Progress
        {
            get { return _progressValue; }
            set
            {
                _progressValue = Math.Max(0, Math.Min(100, value));
                if (_window != null)
                    _window.Do(delegate { _progress.Value = _progressValue; });
            }
        }

        public static void Show()
        {
            if (_window != null)
                return;
            _window = new StatusWindow(new Size(420, 260), delegate (Form form)
            {
                PictureBox logo = new PictureBox();
                logo.Dock = DockStyle.Fill;
                logo.SizeMode = PictureBoxSizeMode.Zoom;
                logo.Image = ExternalLogo;

                _status = new Label();
                _status.Dock = DockStyle.Bottom;
                _status.Height = 24;
                _status.TextAlign = ContentAlignment.MiddleLeft;
                _status.Text = _statusText;

                _progress = new ProgressBar();
                _progress.Dock = DockStyle.Bottom;
                _progress.Height = 16;
                _progress.Value = _progressValue;

                form.Controls.Add(logo);
                form.Controls.Add(_status);
                form.Controls.Add(_progress);
            });
        }

        public static void Close()
        {
            if (_window == null)
                return;
            _window.Close();
            _window = null;
        }
    }
}
