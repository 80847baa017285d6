using System;
using System.Windows.Forms;

namespace TimeSystem
{
    /// <summary>
    /// Shows one splash form on the calling thread while long work runs, and hands it status text
    /// through ISplashForm.
    /// </summary>
    public static class Splasher
    {
        private static Form splashForm = null;

        public static void Show(Type splashFormType)
        {
            splashForm = (Form)Activator.CreateInstance(splashFormType);
            splashForm.Show();
            splashForm.Refresh();
        }

        public static string Status
        {
            set
            {
                ((ISplashForm)splashForm).SetStatusInfo(value);
                splashForm.Refresh();
            }
        }

        public static void Close()
        {
            if (splashForm == null)
                return;
            splashForm.Close();
            splashForm = null;
        }
    }
}
