/*
 * Test helpers: Grids builds report grids at their default settings. Dialogs runs code that opens
 * modal dialogs, answers each one from a timer tick and logs what it met, in order.
 * Application.OpenForms spans the whole process, so the assembly runs tests one at a time; this
 * keeps one test from answering another test's dialogs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using TimeSystem;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TimeSystem.Tests
{
    internal static class Grids
    {
        /// <summary>A report grid at its defaults: the rows, then the new-entry row.</summary>
        public static DataGridView Make(string[] headers, params object[][] rows)
        {
            DataGridView grid = new DataGridView();
            foreach (string header in headers)
                grid.Columns.Add(header, header);
            foreach (object[] row in rows)
                grid.Rows.Add(row);
            return grid;
        }
    }

    /// <summary>
    /// Answers the dialogs that a call opens, from a timer on the test's own thread whose Tick runs
    /// inside the dialog's modal loop, and tells what it saw: "Save As: filter", "Browse For Folder",
    /// "Message: text", "Splash: status" (a SplashForm open while a message box is up).
    /// </summary>
    internal static class Dialogs
    {
        public static List<string> Answer(Action call, string saveAs = null, string folder = null, string saveButton = "Save")
        {
            List<string> seen = new List<string>();
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // The forms are copied to a list first, because clicking a dialog closes it and
                // changes OpenForms while it is being walked.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form.Text == "Save As")
                        AnswerSave(form, saveAs, saveButton, seen);
                    else if (form.Text == "Browse For Folder")
                        AnswerFolder(form, folder, seen);
                    else if (form.GetType().Name == "MessageBoxForm")
                    {
                        // Any splash entry is added before the message itself. An export that
                        // shows its final box while the splash is still open therefore logs
                        // Splash, then Message.
                        foreach (SplashForm splash in Application.OpenForms.OfType<SplashForm>())
                            seen.Add("Splash: " + splash.Controls[0].Text);
                        seen.Add("Message: " + form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form));
                        Click(form, "OK");
                    }
                }
            };
            timer.Start();
            try
            {
                // call runs on this thread and returns only once its dialogs are closed. A dialog
                // that no handler closes, such as a folder dialog without the wanted node, stays
                // open and is tried again on every 100 ms tick.
                call();
            }
            finally
            {
                // The timer is stopped even when call throws, so no later tick answers dialogs
                // opened by another test.
                timer.Stop();
                timer.Dispose();
            }
            return seen;
        }

        public static string NewDesktopFolder()
        {
            // The "N" format gives 32 hex digits without hyphens, so each call gets a new, empty
            // folder directly in the desktop directory. AnswerFolder looks for it there, among the
            // children of the tree's first node, matching on the full path.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "TimeSystemTest" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        private static void AnswerSave(Form form, string saveAs, string button, List<string> seen)
        {
            List<ComboBox> boxes = Controls<ComboBox>(form).ToList();
            // The file-type combo is taken to be the one whose text contains a parenthesis, and
            // the first other combo receives the file name.
            ComboBox filter = boxes.First(b => b.Text.Contains("("));
            seen.Add("Save As: " + filter.Text);
            boxes.First(b => b != filter).Text = saveAs;
            Click(form, button);
        }

        private static void AnswerFolder(Form form, string folder, List<string> seen)
        {
            TreeView tree = Controls<TreeView>(form).First();
            TreeNode node = tree.Nodes.Count == 0 ? null : tree.Nodes[0].Nodes.Cast<TreeNode>().FirstOrDefault(n => (n.Tag as string) == folder);
            if (node == null)
                return;
            seen.Add("Browse For Folder");
            tree.SelectedNode = node;
            Click(form, "OK");
        }

        private static void Click(Form form, string button)
        {
            Controls<Button>(form).First(b => b.Text == button).PerformClick();
        }

        private static IEnumerable<T> Controls<T>(Control parent) where T : Control
        {
            foreach (Control control in parent.Controls)
            {
                if (control is T)
                    yield return (T)control;
                foreach (T child in Controls<T>(control))
                    yield return child;
            }
        }
    }
}
