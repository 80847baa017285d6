/*
 * Runs the workbook exports against their templates and opens what they write with NPOI's HSSF
 * reader. xUnit builds a new instance for each test, so each test gets its own desktop folder.
 * That folder is picked in the folder dialog and deleted with its contents in Dispose. Done and
 * Splash are the entries Dialogs.Answer logs for the final message box and for a splash open
 * behind it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace TimeSystem.Tests
{
    /// <summary>
    /// The templates put their "$n" cells at B3 down (column n of the row at sheet row 2 + n) and
    /// their "#" and "@" cells at A3.
    /// </summary>
    public class WorkbookTests : IDisposable
    {
        private readonly string folder = Dialogs.NewDesktopFolder();
        private static readonly string[] Headers = { "Date", "Name", "EmployeeID", "Department", "Hours" };
        private const string Done = "Message: ok,Done!";
        private const string Splash = "Splash: Making File,Waiting......";

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static ISheet Sheet(string path, int index)
        {
            // HSSFWorkbook reads the whole file in its constructor, so the sheet stays usable
            // after the stream is closed.
            using (FileStream file = File.OpenRead(path))
                return new HSSFWorkbook(file).GetSheetAt(index);
        }

        /// <summary>The cells of sheet rows first.. on, as text, numbers prefixed with "n:".</summary>
        private static List<string> Rows(ISheet sheet, int first)
        {
            List<string> rows = new List<string>();
            for (int r = first; r <= sheet.LastRowNum; r++)
                rows.Add(string.Join(",", sheet.GetRow(r).Cells.Select(c => c.CellType == CellType.Numeric ? "n:" + c.NumericCellValue : c.ToString())));
            return rows;
        }

        /// <summary>The "$n" cells of sheet 0, in column order.</summary>
        private static string Marked(string path)
        {
            ISheet sheet = Sheet(path, 0);
            // Rows 2 to 6 of column B hold "$0" to "$4", so this lists the marked values in grid
            // column order. ToString prints numbers without the "n:" prefix, so 101 shows as
            // "101".
            return string.Join(",", Enumerable.Range(2, Headers.Length).Select(r => sheet.GetRow(r).GetCell(1).ToString()));
        }

        [Fact]
        public void Export2ExcelFile_writes_the_whole_grid_into_one_workbook()
        {
            DataGridView grid = Grids.Make(Headers,
                new object[] { "2026-12-01", "Chen Wei", "101", "Sales", "8" },
                new object[] { "2026-12-01", "Lin Mei", "102", "Office", "7.5" },
                new object[] { "2026-12-02", "Chen Wei", "101", "Sales", null });

            // Both numbers are 2: the second argument, and the id column, which here is
            // EmployeeID.
            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.Export2ExcelFile(ref grid, 2, 2), folder: folder);

            Assert.Equal(new[] { "Browse For Folder", Done }, seen);
            string file = Assert.Single(Directory.GetFiles(folder));
            Assert.StartsWith("D_", Path.GetFileName(file));
            ISheet sheet = Sheet(file, 0);
            // Dates stay text because isNumeric rejects them, while "101" and "7.5" become
            // numbers. The null Hours cell ends the last row with an empty field, and the
            // new-entry row adds no sheet row.
            Assert.Equal(new[] {
                "2026-12-01,Chen Wei,n:101,Sales,n:8",
                "2026-12-01,Lin Mei,n:102,Office,n:7.5",
                "2026-12-02,Chen Wei,n:101,Sales," }, Rows(sheet, 2));
            // RETURN_NULL_AND_BLANK returns a blank cell as it is, which shows that the null value
            // left a Blank cell there.
            Assert.Equal(CellType.Blank, sheet.GetRow(4).GetCell(4, MissingCellPolicy.RETURN_NULL_AND_BLANK).CellType);
        }

        [Fact]
        public void Export2Excelsimple_writes_one_workbook_per_row_under_the_splash()
        {
            DataGridView grid = Grids.Make(Headers,
                new object[] { "2026-12", "Chen Wei", "101", "Sales", "32000" },
                new object[] { "2026-12", "Lin Mei", "102", "Office", "28500.5" });

            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.Export2Excelsimple(ref grid, 2, 2), folder: folder);

            // The splash is still open when the Done box appears, and it is closed after that box.
            Assert.Equal(new[] { "Browse For Folder", Splash, Done }, seen);
            Assert.Empty(Application.OpenForms.OfType<SplashForm>());
            // One file is written per grid row, named "sa_" plus the row's EmployeeID value.
            Assert.Equal("2026-12,Chen Wei,101,Sales,32000", Marked(Path.Combine(folder, "sa_101.xls")));
            Assert.Equal("2026-12,Lin Mei,102,Office,28500.5", Marked(Path.Combine(folder, "sa_102.xls")));
        }

        [Fact]
        public void Export2Excellist_gives_each_employee_only_its_own_month_and_leave_rows()
        {
            DataGridView month = Grids.Make(Headers,
                new object[] { "2026-12-01", "Chen Wei", "101", "Sales", "8" },
                new object[] { "2026-12-01", "Lin Mei", "102", "Office", "7" },
                new object[] { "2026-12-02", "Chen Wei", "101", "Sales", "9" });
            DataGridView daily = Grids.Make(Headers,
                new object[] { "2026-12", "Chen Wei", "101", "Sales", "17" },
                new object[] { "2026-12", "Lin Mei", "102", "Office", "7" });
            DataGridView leave = Grids.Make(Headers,
                new object[] { "2026-12-03", "Lin Mei", "102", "Office", "sick" },
                new object[] { "2026-12-04", "Chen Wei", "101", "Sales", "annual" });

            // Each file is named "M_" plus an EmployeeID. Sheet 0 carries that employee's daily
            // row, sheet 1 only their month rows and sheet 2 only their leave rows.
            List<string> seen = Dialogs.Answer(() => DataGridViewOutput.Export2Excellist(ref month, ref daily, ref leave, 3), folder: folder);

            Assert.Equal(new[] { "Browse For Folder", Splash, Done }, seen);
            Assert.Empty(Application.OpenForms.OfType<SplashForm>());
            string first = Path.Combine(folder, "M_101.xls");
            Assert.Equal("2026-12,Chen Wei,101,Sales,17", Marked(first));
            Assert.Equal(new[] { "2026-12-01,Chen Wei,n:101,Sales,n:8", "2026-12-02,Chen Wei,n:101,Sales,n:9" }, Rows(Sheet(first, 1), 2));
            Assert.Equal(new[] { "2026-12-04,Chen Wei,n:101,Sales,annual" }, Rows(Sheet(first, 2), 2));
            string second = Path.Combine(folder, "M_102.xls");
            Assert.Equal(new[] { "2026-12-01,Lin Mei,n:102,Office,n:7" }, Rows(Sheet(second, 1), 2));
            Assert.Equal(new[] { "2026-12-03,Lin Mei,n:102,Office,sick" }, Rows(Sheet(second, 2), 2));
        }

        [Fact]
        public void An_export_with_no_template_writes_nothing_and_asks_no_folder()
        {
            DataGridView grid = Grids.Make(Headers, new object[] { "2026-12", "Chen Wei", "101", "Sales", "8" });
            // With 7 or 4 as the number argument no template is found, so only this message
            // appears and no folder dialog opens.
            string missing = "Message: Template file missing or Used by other Processing!";

            Assert.Equal(new[] { missing }, Dialogs.Answer(() => DataGridViewOutput.Export2ExcelFile(ref grid, 7, 2)));
            Assert.Equal(new[] { missing }, Dialogs.Answer(() => DataGridViewOutput.Export2Excellist(ref grid, ref grid, ref grid, 4)));
        }

        [Fact]
        public void Export2Excel_shows_its_error_box_where_the_spreadsheet_application_cannot_be_started()
        {
            DataGridView grid = Grids.Make(Headers, new object[] { "2026-12", "Chen Wei", "101", "Sales", "8" });

            // On a machine where the spreadsheet application cannot be started, the export shows a
            // single box whose text begins with "Error: ".
            string seen = Assert.Single(Dialogs.Answer(() => DataGridViewOutput.Export2Excel(ref grid, true)));

            Assert.StartsWith("Message: Error: ", seen);
        }

        [Fact]
        public void isNumeric_takes_digits_with_one_point_and_a_leading_sign()
        {
            // Leading zeros, surrounding spaces, a leading sign and a point with no digit before
            // it all pass. A second point, a trailing sign, no digit at all or any other character
            // fails, which keeps dates such as "2026-12-01" as text.
            Assert.True(DataGridViewOutput.isNumeric("0123"));
            Assert.True(DataGridViewOutput.isNumeric(" -7.5 "));
            Assert.True(DataGridViewOutput.isNumeric("+.5"));
            Assert.False(DataGridViewOutput.isNumeric("1.2.3"));
            Assert.False(DataGridViewOutput.isNumeric("5-"));
            Assert.False(DataGridViewOutput.isNumeric(""));
            Assert.False(DataGridViewOutput.isNumeric("-"));
            Assert.False(DataGridViewOutput.isNumeric("12a"));
            Assert.False(DataGridViewOutput.isNumeric("2026-12-01"));
        }
    }
}
