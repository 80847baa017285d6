/*
 * Reads comma-separated files into DataGridViews and passes them to the DataGridViewOutput export
 * that the first argument chooses. It returns 0 after an export, and prints the usage text and
 * returns 1 otherwise. The data file is always the last argument. For file, simple and list, the
 * second argument goes through int.Parse. list also loads args[2] and args[3] as the month and
 * daily grids, and the last file is the leave grid.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TimeSystem;

namespace GridExport
{
    /// <summary>
    /// Loads comma-separated files (first line the headers) into report grids and hands them to the
    /// DataGridViewOutput method that the first argument names. Column 2 is the employee id.
    /// </summary>
    static class Program
    {
        const string Usage = "GridExport text|xml|excel FILE, file|simple ET FILE, list ET MONTH DAILY LEAVE";

        [STAThread]
        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine(Usage);
                return 1;
            }
            // The file is loaded before the command is checked, so an unknown command still reads
            // its file first.
            DataGridView grid = LoadGrid(args[args.Length - 1]);
            switch (args[0])
            {
                case "text":
                    DataGridViewOutput.OutputText(ref grid);
                    break;
                case "xml":
                    DataGridViewOutput.OutputXML(ref grid);
                    break;
                case "excel":
                    DataGridViewOutput.Export2Excel(ref grid, true);
                    break;
                case "file":
                    DataGridViewOutput.Export2ExcelFile(ref grid, int.Parse(args[1]), 2);
                    break;
                case "simple":
                    DataGridViewOutput.Export2Excelsimple(ref grid, int.Parse(args[1]), 2);
                    break;
                case "list":
                    DataGridView month = LoadGrid(args[2]);
                    DataGridView daily = LoadGrid(args[3]);
                    DataGridViewOutput.Export2Excellist(ref month, ref daily, ref grid, int.Parse(args[1]));
                    break;
                default:
                    Console.WriteLine(Usage);
                    return 1;
            }
            return 0;
        }

        static DataGridView LoadGrid(string path)
        {
            string[] lines = File.ReadAllLines(path);
            DataGridView grid = new DataGridView();
            // There is no new-entry row, so Rows.Count equals the number of data lines after the
            // header.
            grid.AllowUserToAddRows = false;
            foreach (string header in lines[0].Split(','))
                grid.Columns.Add(header, header);
            // This is a plain split with no quoting: the line "Chen Wei,8" becomes the two string
            // values "Chen Wei" and "8".
            for (int i = 1; i < lines.Length; i++)
                grid.Rows.Add(lines[i].Split(','));
            return grid;
        }
    }
}
