/*
 * Checks the two file exports through the Save As dialog. Each test builds a two-row grid, answers
 * the dialog with a fresh temporary path and reads the result back: text as raw lines, XML through
 * DataSet.ReadXml into a table named "temp".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TimeSystem.Tests
{
    public class OutputTests
    {
        private static readonly string NL = Environment.NewLine;

        /// <summary>Two rows, one with an empty cell, and the new-entry row.</summary>
        private static DataGridView TwoByTwo()
        {
            return Grids.Make(new[] { "Name", "Hours" }, new object[] { "Chen Wei", "8" }, new object[] { "Lin Mei", null });
        }

        private static string[] Values(DataTable table)
        {
            // Cast<string> holds only while every value comes back as a string. The empty cell
            // reads back as "" rather than DBNull, which would make the cast throw.
            return table.Rows.Cast<DataRow>().SelectMany(r => r.ItemArray.Cast<string>()).ToArray();
        }

        [Fact]
        public void OutputText_writes_comma_separated_rows_to_the_chosen_file_and_dataset_txt()
        {
            DataGridView grid = TwoByTwo();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");

            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.OutputText(ref grid), saveAs: path);

            // The dialog's filter shows the part of resource string 744 before the first '|',
            // which is the description half of a FileDialog filter.
            Assert.Equal(new[] { "Save As: " + MainForm.RM.GetString("744").Split('|')[0] }, seen);
            // Every cell, header cells included, is followed by a comma. The null Hours cell
            // leaves an empty field, and the new-entry row writes no line.
            Assert.Equal("Name,Hours," + NL + "Chen Wei,8," + NL + "Lin Mei,," + NL, File.ReadAllText(path));
            DataSet dataset = new DataSet();
            // OutputText also writes dataset.txt, which is read here relative to the current
            // directory.
            dataset.ReadXml("dataset.txt");
            Assert.Equal(new[] { "Chen Wei", "8", "Lin Mei", "" }, Values(dataset.Tables["temp"]));
        }

        [Fact]
        public void OutputXML_writes_a_file_that_reads_back_to_the_same_rows()
        {
            DataGridView grid = TwoByTwo();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.OutputXML(ref grid), saveAs: path);

            Assert.Equal(new[] { "Save As: " + MainForm.RM.GetString("745").Split('|')[0] }, seen);
            DataSet dataset = new DataSet();
            dataset.ReadXml(path);
            Assert.Equal(new[] { "Name", "Hours" }, dataset.Tables["temp"].Columns.Cast<DataColumn>().Select(c => c.ColumnName));
            Assert.Equal(new[] { "Chen Wei", "8", "Lin Mei", "" }, Values(dataset.Tables["temp"]));
        }

        [Fact]
        public void Cancel_in_the_save_dialog_writes_no_file()
        {
            DataGridView grid = TwoByTwo();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.OutputXML(ref grid), saveAs: path, saveButton: "Cancel");

            // Only the Save As entry is logged, because cancelling shows no message box.
            Assert.Single(seen);
            Assert.False(File.Exists(path));
        }
    }
}
