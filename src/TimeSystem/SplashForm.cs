/*
 * A borderless 320 by 60 window, centred and kept off the taskbar, filled by one label that shows
 * the text SetStatusInfo last set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TimeSystem
{
    /// <summary>
    /// The splash screen shown while the workbook exports write their files.
    /// </summary>
    public class SplashForm : Form, ISplashForm
    {
        private Label lblStatusInfo = new Label();

        public SplashForm()
        {
            FormBorderStyle = FormBorderStyle.None;
            StartPosition = FormStartPosition.CenterScreen;
            ShowInTaskbar = false;
            Size = new Size(320, 60);
            lblStatusInfo.Dock = DockStyle.Fill;
            lblStatusInfo.TextAlign = ContentAlignment.MiddleCenter;
            // The label is the form's only control, and the tests rely on that when they read it
            // as Controls[0].
            Controls.Add(lblStatusInfo);
        }

        public void SetStatusInfo(string NewStatusInfo)
        {
            lblStatusInfo.Text = NewStatusInfo;
        }
    }
}
