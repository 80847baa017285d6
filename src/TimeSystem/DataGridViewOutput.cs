/*
 * Exports DataGridView contents to text, XML and Excel files. OutputText and OutputXML copy every
 * row except the new-entry row into a string DataTable and into comma-joined text, then save
 * through a SaveFileDialog. Export2Excellist, Export2Excelsimple and Export2ExcelFile load an .xls
 * template chosen by the et code with NPOI, fill it through writesheet and writesheetcol, and
 * write the result to a folder the user picks. The first two write one file per grid row;
 * Export2ExcelFile writes a single file. Export2Excel instead drives Excel itself through
 * late-bound COM calls and leaves it open for the user; template paths are relative, so they
 * resolve against the process's working directory.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Data;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.UserModel;
using NPOI.SS;
using NPOI.HSSF;
using NPOI.POIFS;
using NPOI.HPSF;
using NPOI;

using System.Drawing;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace TimeSystem
{
    /// <summary>
    /// Summary description for DataGridViewOutput.
    /// </summary>
    public partial class DataGridViewOutput
    {

        /// <summary>
        /// Builds comma-separated text: a line of column header texts, then one line per row, with
        /// a comma after each value, so every line ends in a trailing comma. For headers Id and
        /// Name and one row 7, Ann, the text is "Id,Name," then "7,Ann,". The grid is only read,
        /// though it is passed by reference.
        /// </summary>
        public static void OutputText(ref DataGridView datagridView)
        {
            // This table mirrors the same cells as strings; here it is used only for the XML
            // snapshot written before the dialog opens.
            DataTable d = new DataTable();
            StringBuilder sb = new StringBuilder();

            foreach (DataGridViewColumn column in datagridView.Columns)
            {
               
                // DataTable column names must be unique, so two grid columns with the same header
                // text make Add throw, and nothing is exported.
                d.Columns.Add(column.HeaderText);
                sb.Append(column.HeaderText + ",");

            }
            sb.Append(System.Environment.NewLine);

            foreach (DataGridViewRow row in datagridView.Rows)
            {
                // The blank entry row at the bottom of an editable grid is skipped, so it adds no
                // empty line.
                if (row.IsNewRow)
                    continue;
                DataRow dr = d.NewRow();
                // Cells are read by column index, which follows the Columns collection order
                // rather than the on-screen display order, and hidden columns are included.
                for (int i = 0; i < d.Columns.Count ; i++)
                {
                    // An empty cell is written as an empty value. Values are written as they stand,
                    // without quoting, so a value containing a comma or a newline shifts the
                    // columns in the output.
                    dr[i] = Convert.ToString(row.Cells[i].Value);
                    sb.Append(Convert.ToString(row.Cells[i].Value) + ",");

                }
                sb.Append(System.Environment.NewLine);
                d.Rows.Add(dr);

            }

            // DataTable.WriteXml refuses a table without a name; "temp" also becomes the element
            // name of each row in the XML.
            d.TableName = "temp";
            // This XML copy goes to dataset.txt in the working directory on every call and
            // replaces any earlier copy, even if the user then cancels the save dialog.
            d.WriteXml("dataset.txt");

                    // Encoding.UTF8.GetBytes adds no byte-order mark, so the saved file starts
                    // directly with the header text.
                    byte[] datas = Encoding.UTF8.GetBytes(sb.ToString());
                    SaveFileDialog saveFileDialog = new SaveFileDialog();
                    // The file-type filter is read from MainForm's resource manager, which looks
                    // it up for the current UI culture.
                    saveFileDialog.Filter =MainForm.RM.GetString("744");

                    if (saveFileDialog.ShowDialog() == DialogResult.OK)
                    {
                        // FileMode.Create replaces an existing file with the same name; if the
                        // dialog is cancelled, nothing beyond dataset.txt is written.
                        FileStream fs = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.Write);
                        fs.Write(datas, 0, datas.Length);
                        fs.Close();
                    }
        }

        /// <summary>
        /// Builds the same string table as OutputText and saves only that table, as XML, at the
        /// path the user chooses; cancelling the dialog writes nothing.
        /// </summary>
        public static void OutputXML(ref DataGridView datagridView)
        {
            DataTable d = new DataTable();
            StringBuilder sb = new StringBuilder();

            foreach (DataGridViewColumn column in datagridView.Columns)
            {

                // As in OutputText, a repeated header text makes Add throw before the dialog
                // appears.
                d.Columns.Add(column.HeaderText);
                sb.Append(column.HeaderText + ",");

            }
            sb.Append(System.Environment.NewLine);

            foreach (DataGridViewRow row in datagridView.Rows)
            {
                if (row.IsNewRow)
                    continue;
                DataRow dr = d.NewRow();
                for (int i = 0; i < d.Columns.Count ; i++)
                {
                    // An empty cell is stored as an empty string. Every value is stored as a string column.
                    dr[i] = Convert.ToString(row.Cells[i].Value);
                    sb.Append(Convert.ToString(row.Cells[i].Value) + ",");

                }
                sb.Append(System.Environment.NewLine);
                d.Rows.Add(dr);

            }

            // The table name must be set before WriteXml is called, or the call throws; it also
            // names each row element.
            d.TableName = "temp";

            byte[] datas = Encoding.UTF8.GetBytes(sb.ToString());
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter =MainForm.RM.GetString("745");

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // WriteXml with only a path writes the data without a schema, so every value reads
                // back as text.
                d.WriteXml(saveFileDialog.FileName);
            }
        }


        #region 將gridview中的資料轉換成excell的格式

        /// <summary>
        /// Checks characters rather than parsing: after trimming, digits may appear anywhere, at
        /// most one '.' is allowed, and '+' or '-' is accepted only as the first character. "-12.5"
        /// and ".5" pass; "1.2.3", "+", "" and "1e5" fail, the last because any other character
        /// rejects the string. A null argument throws at Trim.
        /// </summary>
        public static bool isNumeric(string inString)
        //--------------------------------------------------------------------------------
        // Tests the input string and returns TRUE if it can be converted
        // to an number
        {
            inString = inString.Trim();
            bool hasDigits = false;
            bool hasDecimal = false;

            // The length check at the bottom of the loop fires once index 21 is reached, so
            // trimmed text of 22 or more characters returns false even if it is all digits.
            for (int i = 0; i < inString.Length; i++)
            {
                // Char.IsNumber accepts any Unicode numeric character, not only ASCII 0 to 9.
                if (Char.IsNumber(inString[i]))
                {
                    hasDigits = true;
                }
                else if (inString[i] == '.')
                {
                    if (hasDecimal)
                        return false;
                    else
                        hasDecimal = true;
                }
                else if (i == 0)
                //if sign char, ignore. Only valid in the first column
                {
                    // A leading sign does not set hasDigits, so "-" or "+" alone still ends as
                    // false.
                    if (inString[i] != '+' && inString[i] != '-')
                        return false;
                }
                else
                    return false;

                //limit length. Probably better to use Int64.tryParse
                if (i > 20)
                    return false;
            }
            // True only if at least one digit was seen, so "." and "-." return false.
            return (hasDigits);
        }

        /// <summary>
        /// For each row of the daily grid, fills a fresh copy of the chosen template: sheet 0
        /// through writesheet from that row, sheet 2 from the leave grid and sheet 1 from the month
        /// grid through writesheetcol, both passed ind and column 2. Each workbook is saved in the
        /// chosen folder as the prefix plus the filename that writesheet receives by reference.
        /// </summary>
        public static void Export2Excellist(ref DataGridView monthGridView,ref DataGridView dailyGridView,ref DataGridView leaveGridView, int et)
        {
           
            FileStream HSSFFileReader = null;
            
            HSSFWorkbook workbook = null;
            string prefex = "";
            
            string folderPath = "";
            string Template="";
            string filename = "";
            int ind = 0;
            // Codes 1 to 3 choose a template and file prefix, and 0 returns at once. Code 4 and
            // any other value leave Template empty, so the File.Exists check below fails and the
            // missing-template message is shown.
            switch (et)
            {
                case 0: //none
                    return;
                case 1://離職
                    Template = "Template/leavetm.xls";
                    prefex = "L_";
                    break;
                case 2:
                    Template = "Template/attenddtm.xls";
                    prefex = "D_";
                    break;
                case 3:
                    Template = "Template/attendtm.xls";
                    prefex = "M_";
                    break;
                case 4:
                    break;

                default:
                    break;

            }

            if (!File.Exists(Template))
            {
                MessageBox.Show("Template file missing or Used by other Processing!" + Template);
                return;
            }
            try
            {
               
                HSSFFileReader = new FileStream(Template, FileMode.Open, FileAccess.Read);
                // The whole template is read into an in-memory workbook; its stream stays open
                // until it is replaced in the loop or closed in finally.
                workbook = new HSSFWorkbook(HSSFFileReader);

                FolderBrowserDialog d = new FolderBrowserDialog();
                d.Description = "please report store Folder";
                // Cancelling the folder dialog returns before the splash screen appears; finally
                // still closes the template stream.
                if (d.ShowDialog() == DialogResult.OK)
                {
                    folderPath = d.SelectedPath;
                }
                else
                {
                    return;
                }



                // The splash screen stays up until the completion message is dismissed or an error
                // message is shown.
                Splasher.Show(typeof(SplashForm));
                Splasher.Status = "Making File,Waiting......";


                // The loop ends at the first new-entry row. ind and filename carry over from pass
                // to pass because they are passed by reference and updated in the loop.
                for(int mrow=0;mrow< dailyGridView.RowCount && !dailyGridView.Rows[mrow].IsNewRow;mrow++)
                {
                 
                 //------write daily 
                    writesheet(ref workbook, 0, ref dailyGridView, "$", ref ind, 2, ref filename, ref mrow);

                 //------write leave
                    writesheetcol(ref workbook, 2, ref leaveGridView, ind, 2, "@");
                 //-------write month
                    writesheetcol(ref workbook, 1, ref monthGridView, ind, 2, "#");
                    


                    if (mrow + 1 < dailyGridView.RowCount && !dailyGridView.Rows[mrow + 1].IsNewRow)
                    {
                        // ind is taken from column 2 of the next row before the current file is
                        // written; the grid's new-entry row is not read. The first pass runs with
                        // ind at 0. Column 2 must hold an integer on every row after the first, or
                        // Convert.ToInt32 throws and the loop stops.
                        ind = Convert.ToInt32(dailyGridView.Rows[mrow+1].Cells[2].Value.ToString());
                    }

                    // The path is joined with a backslash, and FileMode.Create overwrites files,
                    // so two rows that yield the same filename leave only the later workbook.
                    FileStream file = new FileStream(folderPath + "\\" + prefex + filename, FileMode.Create);
                    workbook.Write(file);
                    file.Close();

                    //close
                    HSSFFileReader.Close();
                    HSSFFileReader.Dispose();
                    // The template is reopened here so the next row starts from an unmodified
                    // copy. This also runs after the last row; that reader is closed on the way out.
                    HSSFFileReader = new FileStream(Template, FileMode.Open, FileAccess.Read);
                   
                    workbook = new HSSFWorkbook(HSSFFileReader);
               
                }

                // Reached only when every row has been written; an exception skips the remaining
                // rows, and files already saved stay in the folder.
                MessageBox.Show("ok,Done!");
                Splasher.Close();


            }
            catch (Exception e)
            {
                // Only the exception message is shown; the exception does not reach the caller.
                MessageBox.Show(e.Message);
                Splasher.Close();
            }
            finally
            {
                // Closes whichever template stream is current, including the one reopened after
                // the last row and the one still open when the folder dialog was cancelled.
                if (HSSFFileReader != null)
                    HSSFFileReader.Close();
            }


        }

        //---------------et ,change dir
        public static void Export2Excelsimple(ref DataGridView dataGridView1 ,int et ,int employeecolID)
        {
           
            // Same per-row export as Export2Excellist, but with one grid: each row of
            // dataGridView1 gives one workbook filled on sheet 0 through writesheet, with ind for
            // the next pass read from column 2 of the following row.
            FileStream HSSFFileReader = null;
          
            HSSFWorkbook workbook = null;
            string prefex = "";
            string folderPath = "";
            string Template = "";
            string filename = "";
            int ind = 0;

            // Codes 1 and 3 use the same templates and prefixes as Export2Excellist, and code 2
            // uses the salary output template; other values leave Template empty and stop at the
            // File.Exists check.
            switch(et)
            {
                case 0: //none
                    return;
                case 1://離職
                    Template = "Template/leavetm.xls";
                    prefex = "L_";
                    break;
                case 2://salary out put
                    Template = "Template/salaryoutput.xls";
                    prefex = "sa_";
                    break;
                case 3://出勤整月
                    Template = "Template/attendtm.xls";
                    prefex = "M_";
                    break;
                case 4:
                    break;
               
                default:
                    break;

            }
     
            if(!File.Exists(Template))
            {
                MessageBox.Show("Template file missing or Used by other Processing!" + Template);
                return;
            }
            try
            {
                
                HSSFFileReader = new FileStream(Template, FileMode.Open, FileAccess.Read);
                workbook = new HSSFWorkbook(HSSFFileReader);

                FolderBrowserDialog d = new FolderBrowserDialog();
                d.Description = "please report store Folder";
                if (d.ShowDialog() == DialogResult.OK)
                {
                    folderPath = d.SelectedPath;
                }
                else
                {
                    return;
                }
               


                Splasher.Show(typeof(SplashForm));
                Splasher.Status = "Making File,Waiting......";

             
                // As in Export2Excellist, rows are handled in grid order until the first new-entry
                // row.
                for (int mrow = 0; mrow < dataGridView1.RowCount && !dataGridView1.Rows[mrow].IsNewRow; mrow++)
                {
 
                   writesheet(ref workbook, 0, ref dataGridView1, "$", ref ind, 2, ref filename, ref mrow);

                    if (mrow + 1 < dataGridView1.RowCount && !dataGridView1.Rows[mrow + 1].IsNewRow)
                    {
                        // As in Export2Excellist, a value that is not an integer ends the export;
                        // a null cell in column 2 throws too, at ToString. Either way, files
                        // already saved remain.
                        ind = Convert.ToInt32(dataGridView1.Rows[mrow + 1].Cells[2].Value.ToString());
                    }
                    

                    // Existing files with the same prefix and filename are overwritten.
                    FileStream file = new FileStream(folderPath + "\\" + prefex + filename, FileMode.Create);
                    workbook.Write(file);
                    file.Close();

                    //close
                    HSSFFileReader.Close();
                    HSSFFileReader.Dispose();
                    // Reopening gives the next row an unedited template; the copy reopened after
                    // the last row is closed in finally.
                    HSSFFileReader = new FileStream(Template, FileMode.Open, FileAccess.Read);

                    workbook = new HSSFWorkbook(HSSFFileReader);

                }

                MessageBox.Show("ok,Done!");
                Splasher.Close();


            }
            catch (Exception e)
            {
                 MessageBox.Show(e.Message);
                 Splasher.Close();
            }
            finally
            {
                if (HSSFFileReader != null)
                    HSSFFileReader.Close();
            }


        }

        /// <summary>
        /// Writes a single workbook: the template chosen by et is filled on sheet 0 through
        /// writesheetcol, given 0 and employeeIDCol, and then saved once under a timestamped name.
        /// Unlike the per-row exports, it shows no splash screen.
        /// </summary>
        public static void Export2ExcelFile(ref DataGridView dataGridView1, int et, int employeeIDCol)
        {
            //---新產生excell檔案
            //--et: 0  .none
            //--et: 1 .attendance in out
            //--et: 2 attendance daily
            //--et:3 attendance month
            //--et: 4 employee output
            //--et: 5 worktime update
            //--et : 6 salary list
            FileStream HSSFFileReader = null;
           
         
            HSSFWorkbook workbook = null;
            string prefex = "";
        
            string folderPath = "";
            string Template = "";
            string filename = "";
            // Codes 1 to 6 each choose a template and prefix, and 0 returns at once; any other
            // value leaves Template empty and stops at the File.Exists check.
            switch (et)
            {
                case 0: //none
                    return;
                case 1://attendance change
                    Template = "Template/AttendINOUT.xls";
                    prefex = "IO_";
                    break;
                case 2:
                    Template = "Template/AttendDaily.xls";
                    prefex = "D_";
                    break;
                case 3:
                    Template = "Template/AttendMonth.xls";
                    prefex = "M_";
                    break;
                case 4:
                    Template = "Template/EmployeeOutput.xls";
                    prefex = "EMP_";
                    break;
                case 5:
                    Template = "Template/WorktimeAdd.xls";
                    prefex = "WAdd_";
                    break;
                case 6:
                    Template = "Template/salarylist.xls";
                    prefex = "Sr_";
                    break;
                default:
                    break;

            }

            if (!File.Exists(Template))
            {
                MessageBox.Show("Template file missing or Used by other Processing!" + Template);
                return;
            }
            
            try
            {
               
                HSSFFileReader = new FileStream(Template, FileMode.Open, FileAccess.Read);
                workbook = new HSSFWorkbook(HSSFFileReader);

                FolderBrowserDialog d = new FolderBrowserDialog();
                d.Description = "please report store Folder";
                if (d.ShowDialog() == DialogResult.OK)
                {
                    folderPath = d.SelectedPath;
                }
                else
                {
                    return;
                }
                writesheetcol(ref workbook, 0, ref dataGridView1, 0,employeeIDCol, "#");
                //2013/09/30：因為檔名格式不支援,改為精簡的時間
                 filename = DateTime.Now.ToString("ddMMyyHHmm") + ".xls";
                // The name is the current time as ddMMyyHHmm, ten digits for day, month, two-digit
                // year, hour and minute, plus .xls. With FileMode.Create, a second export with the
                // same prefix in the same minute overwrites the first.
                FileStream file = new FileStream(folderPath + "\\" + prefex + filename, FileMode.Create);
                workbook.Write(file);
                file.Close();
              
                //clouse
                HSSFFileReader.Close();
                // After a successful save the stream is closed here and again in finally; closing
                // a FileStream twice does no harm.
                HSSFFileReader.Dispose();
                MessageBox.Show("ok,Done!");

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
            finally
            {
                if (HSSFFileReader != null)
                    HSSFFileReader.Close();
            }

        }


        /// <summary>
        /// FindColor matches the exact RGB values only. If no palette entry matches, AddColor puts
        /// the colour into the workbook's custom palette and the new index is returned, so the call
        /// can change the workbook. Any exception from these palette calls makes the method return
        /// 0.
        /// </summary>
        private static short GetXLColour(HSSFWorkbook workbook, System.Drawing.Color SystemColour)
        //--------------------------------------------------------------------------------
        // Returns the index of the colour in Excel's pallette which most closely matches the .NET colour
        // The Excel pallette cannot be assumed as in the default constructor, and must
        // be passed in.
        {
          
            try
            {
                short XLColour = 0;
                HSSFPalette Pallette = workbook.GetCustomPalette();
                HSSFColor XLPallette = Pallette.FindColor(SystemColour.R, SystemColour.G, SystemColour.B);
                if (XLPallette == null)
                {
                    XLPallette = Pallette.AddColor(SystemColour.R, SystemColour.G, SystemColour.B);
                    XLColour = XLPallette.Indexed;

                }
                else
                    XLColour = XLPallette.Indexed;

                return (XLColour);
            }
            catch (Exception)
            {
            }
            return 0;
        }

        /// <summary>
        /// Splits a 1-based column number into colNumber / 26 and colNumber % 26; for 28 that gives
        /// 1 and 2, so "A" then "B", which makes "AB". A remainder of 0 means the last letter is Z
        /// and the quotient is one too high, so the second switch moves the prefix back one letter:
        /// 52 gives 2 and 0, so "A" then "Z". The prefix cases stop at a quotient of 9, which
        /// covers columns 1 to 259 ("IY").
        /// </summary>
        private static string ExcelColNumberToColText(int colNumber)
        //--------------------------------------------------------------------------------
        // Given a column number, returns the excel column RefersTo header text
        // eg ColNumber of 28 returns "AB", 5 returns "E" etc
        {
            string TempStr = "";
            int FirstLetterNumber = colNumber / 26;
            int SecondLetterNumber = (colNumber % 26);

            if (SecondLetterNumber != 0)
            {
                switch (FirstLetterNumber)
                {
                    case 0: TempStr = "";
                        break;
                    case 1: TempStr = "A";
                        break;
                    case 2: TempStr = "B";
                        break;
                    case 3: TempStr = "C";
                        break;
                    case 4: TempStr = "D";
                        break;
                    case 5: TempStr = "E";
                        break;
                    case 6: TempStr = "F";
                        break;
                    case 7: TempStr = "G";
                        break;
                    case 8: TempStr = "H";
                        break;
                    case 9: TempStr = "I";
                        break;
                }
            }
            else
            {
                switch (FirstLetterNumber)
                {
                    case 1: TempStr = "";
                        break;
                    case 2: TempStr = "A";
                        break;
                    case 3: TempStr = "B";
                        break;
                    case 4: TempStr = "C";
                        break;
                    case 5: TempStr = "D";
                        break;
                    case 6: TempStr = "E";
                        break;
                    case 7: TempStr = "F";
                        break;
                    case 8: TempStr = "G";
                        break;
                    case 9: TempStr = "H";
                        break;
                }
            }

            switch (SecondLetterNumber)
            {
                // With the shifted prefix above, 26 gives "" plus "Z", and 78 gives "B" plus "Z".
                case 0: TempStr += "Z";
                    break;
                case 1: TempStr += "A";
                    break;
                case 2: TempStr += "B";
                    break;
                case 3: TempStr += "C";
                    break;
                case 4: TempStr += "D";
                    break;
                case 5: TempStr += "E";
                    break;
                case 6: TempStr += "F";
                    break;
                case 7: TempStr += "G";
                    break;
                case 8: TempStr += "H";
                    break;
                case 9: TempStr += "I";
                    break;
                case 10: TempStr += "J";
                    break;
                case 11: TempStr += "K";
                    break;
                case 12: TempStr += "L";
                    break;
                case 13: TempStr += "M";
                    break;
                case 14: TempStr += "N";
                    break;
                case 15: TempStr += "O";
                    break;
                case 16: TempStr += "P";
                    break;
                case 17: TempStr += "Q";
                    break;
                case 18: TempStr += "R";
                    break;
                case 19: TempStr += "S";
                    break;
                case 20: TempStr += "T";
                    break;
                case 21: TempStr += "U";
                    break;
                case 22: TempStr += "V";
                    break;
                case 23: TempStr += "W";
                    break;
                case 24: TempStr += "X";
                    break;
                case 25: TempStr += "Y";
                    break;
            }

            return TempStr;

        }

        /// <summary>
        /// Copies the visible columns, in on-screen order, into a new Excel workbook one Range at a
        /// time through late-bound COM calls. It then makes Excel visible and leaves it with the
        /// user without saving. Headers go in row 1 only when captions is true, but data always
        /// starts at row 2, so row 1 stays empty otherwise.
        /// </summary>
        public static void Export2Excel(ref DataGridView datagridview, bool captions)
        {
            object oExcel = null;
            object Missing = Type.Missing;
            object oBooks;
            object oBook;
            object oSheets;
            object oSheet;


            // iCols counts visible columns; the arrays get two extra slots, which stay null and
            // are skipped when rows are written.
            int iCols = 0;
            int column = 0;
            foreach (DataGridViewColumn column2 in datagridview.Columns)
            {
                if (column2.Visible)
                    iCols++;
            }
            string[] sHeader = new string[iCols + 2];
            string[] sRefersTo = new string[iCols + 2];
            string[] sColumnName = new string[iCols + 2];
            int AsciiValue = 0;
            int col = 0;
            int hiddencols = 0;
            DataGridViewColumn dataGridViewColumn = null;

            // For each display position col, the inner loop finds the column whose DisplayIndex
            // equals col. Visible columns fill slots 0, 1, 2 and so on in display order;
            // hiddencols counts the hidden columns seen so far, so col - hiddencols leaves no
            // gaps.
            for (col = 0; col < datagridview.Columns.Count; col++)
            {

                for (int displayindex = 0; displayindex < datagridview.Columns.Count; displayindex++)
                {
                    dataGridViewColumn = datagridview.Columns[displayindex];
                    if (dataGridViewColumn.DisplayIndex == col)
                    {
                        if (dataGridViewColumn.Visible == true)
                        {
                            sHeader[col - hiddencols] = dataGridViewColumn.HeaderText;
                            // Slots 0 to 25 map straight to A to Z. Slots 26 to 51 subtract 26 and
                            // add the prefix A, so slot 27 gives 92, then 66, which makes "AB".
                            // Slots 52 to 77 subtract 52 and add the prefix B. For later slots, no
                            // reference is set.
                            AsciiValue = 65 + (col - hiddencols); // 65 = 'A'
                            if (AsciiValue >= 65 && AsciiValue < 91)
                            {
                                sRefersTo[col - hiddencols] = Convert.ToString((char)AsciiValue);
                            }
                            else if (AsciiValue >= 91 && AsciiValue < 117)
                            {
                                sRefersTo[col - hiddencols] = "A" + Convert.ToString((char)(AsciiValue - 26));
                            }
                            else if (AsciiValue >= 117 && AsciiValue < 143)
                            {
                                sRefersTo[col - hiddencols] = "B" + Convert.ToString((char)(AsciiValue - 52));
                            }
                            sColumnName[col - hiddencols] = dataGridViewColumn.Name;
                        }
                        else
                        {
                            hiddencols++;
                        }
                        break;
                    }
                }
            }


            try
            {
                //Start a new workbook in Excel

                Type objClassType;
                // GetTypeFromProgID returns null when Excel.Application is not registered;
                // CreateInstance then throws, and the catch below shows the error.
                objClassType = Type.GetTypeFromProgID("Excel.Application");

                //Create an instance of Excel
                oExcel = Activator.CreateInstance(objClassType);

                //Add data to rows and columns:
                oBooks = oExcel.GetType().InvokeMember("Workbooks", BindingFlags.GetProperty, null, oExcel, null);
                oBook = oBooks.GetType().InvokeMember("Add", BindingFlags.InvokeMethod, null, oBooks, null);
                oSheets = oBook.GetType().InvokeMember("Worksheets", BindingFlags.GetProperty, null, oBook, null);
                object[] Parameters = new Object[1];
                Parameters[0] = 1;
                // COM collections in Excel are 1-based, so Item 1 is the new workbook's first
                // worksheet.
                oSheet = oSheets.GetType().InvokeMember("Item", BindingFlags.GetProperty, null, oSheets, Parameters);

                if (captions)
                {
                    for (column = 0; column < iCols; column++)
                    {
                        Parameters = new Object[2];
                        Parameters[0] = sRefersTo[column] + "1";
                        Parameters[1] = Missing; // For the second element of the array, no parameter is used; use Missing to tell the interpreter to use the default value.
                        Object oRange = oSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oSheet, Parameters);

                        Parameters = new Object[1];
                        Parameters[0] = sHeader[column];
                        oRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, oRange, Parameters);
                    }
                }


                // Grid row n goes to sheet row n + 2. RowCount counts every row, so a blank
                // new-entry row, if the grid shows one, is visited as well.
                for (int row = 0; row < datagridview.RowCount; row++)
                {
                    column = 0;
                    // column moves through sRefersTo in step with the visible columns, so each
                    // cell gets the letter assigned to its slot.
                    foreach (string sColumn in sColumnName)
                    {
                        if (sColumn != null)
                        {
                            dataGridViewColumn = datagridview.Columns[sColumn];
                            if (dataGridViewColumn.Visible == true)
                            {



                                Parameters = new Object[2];
                                Parameters[0] = sRefersTo[column] + Convert.ToString(row + 2);
                                Parameters[1] = Missing; // For the second element of the array, no parameter is used; use Missing to tell the interpreter to use the default value.
                                Object oRange = oSheet.GetType().InvokeMember("Range", BindingFlags.GetProperty, null, oSheet, Parameters);


                                Parameters = new Object[1];
                                // Null cells are skipped, which leaves the Excel cell empty; other
                                // values are sent as their ToString text.
                                if (datagridview.Rows[row].Cells[dataGridViewColumn.Name].Value != null)
                                {
                                    Parameters[0] = datagridview.Rows[row].Cells[dataGridViewColumn.Name].Value.ToString();
                                    oRange.GetType().InvokeMember("Value", BindingFlags.SetProperty, null, oRange, Parameters);
                                }
                                column++;
                            }
                        }
                    }
                }
                Parameters = new Object[1];
                Parameters[0] = true;
                // The same one-element array holding true sets both Visible and UserControl, so
                // Excel stays open under the user's control after the method returns.
                oExcel.GetType().InvokeMember("Visible", BindingFlags.SetProperty, null, oExcel, Parameters);
                oExcel.GetType().InvokeMember("UserControl", BindingFlags.SetProperty, null, oExcel, Parameters);
            }
            catch (Exception ex)
            {
                string errorString = "Error: ";
                errorString = errorString + ex.Message;
                // The message is followed by the exception's Source, the name of the component
                // that raised it.
                errorString = errorString + " Line: " + ex.Source;
                MessageBox.Show(errorString, "Error");
            }


        }
        #endregion
    }
}
