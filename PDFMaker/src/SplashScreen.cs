using System;
using System.Windows.Forms;
using PDFMaker.Properties;

namespace PDFMaker
{
    /// <summary>
    /// Borderless form showing the about picture while the main window is built. Program shows
    /// it before building the main window and closes it in form_Load.
    /// </summary>
    public class SplashScreen : Form
    {
        /// <summary>
        /// Sizes the form to the picture and centres it on the screen.
        /// </summary>
        public SplashScreen()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            BackgroundImage = Resource.pdfmaker_about;
            ClientSize = BackgroundImage.Size;
        }

        /// <summary>
        /// Paints at once when shown, since no message loop runs until the main window is built.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                Refresh();
            }
        }
    }
}
