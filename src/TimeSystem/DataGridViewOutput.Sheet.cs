using System;
using System.Globalization;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace TimeSystem
{
    /// <summary>
    /// Fills the Template/*.xls workbooks: marker cells in a template sheet stand where the grid's
    /// values go.
    /// </summary>
    public partial class DataGridViewOutput
    {
        /// <summary>
        /// Each cell of the sheet whose text is mark followed by a column number ("$0", "$3") gets
        /// grid row mrow's value in that column. ind becomes the row's idCol value, and filename
        /// that value plus ".xls".
        /// </summary>
        private static void writesheet(ref HSSFWorkbook workbook, int sheetIndex, ref DataGridView datagridView, string mark, ref int ind, int idCol, ref string filename, ref int mrow)
        {
            ISheet sheet = workbook.GetSheetAt(sheetIndex);
            DataGridViewRow gridRow = datagridView.Rows[mrow];
            int col;

            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                foreach (ICell cell in row.Cells)
                {
                    if (cell.CellType == CellType.String && cell.StringCellValue.StartsWith(mark)
                        && int.TryParse(cell.StringCellValue.Substring(mark.Length), out col))
                    {
                        writecell(cell, gridRow.Cells[col].Value);
                    }
                }
            }

            ind = Convert.ToInt32(gridRow.Cells[idCol].Value);
            filename = gridRow.Cells[idCol].Value + ".xls";
        }

        /// <summary>
        /// From the cell whose text is mark down, one sheet row per grid row whose idCol value is
        /// ind (every row when ind is 0; never the new-entry row), the grid's columns left to right
        /// from the marker's column.
        /// </summary>
        private static void writesheetcol(ref HSSFWorkbook workbook, int sheetIndex, ref DataGridView datagridView, int ind, int idCol, string mark)
        {
            ISheet sheet = workbook.GetSheetAt(sheetIndex);
            ICell markCell = null;

            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum && markCell == null; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                foreach (ICell cell in row.Cells)
                {
                    if (cell.CellType == CellType.String && cell.StringCellValue == mark)
                    {
                        markCell = cell;
                        break;
                    }
                }
            }
            if (markCell == null)
                return;

            int sheetRow = markCell.RowIndex;
            foreach (DataGridViewRow gridRow in datagridView.Rows)
            {
                if (gridRow.IsNewRow || (ind != 0 && Convert.ToInt32(gridRow.Cells[idCol].Value) != ind))
                    continue;

                IRow row = sheet.GetRow(sheetRow) ?? sheet.CreateRow(sheetRow);
                for (int i = 0; i < datagridView.Columns.Count; i++)
                {
                    int c = markCell.ColumnIndex + i;
                    writecell(row.GetCell(c) ?? row.CreateCell(c), gridRow.Cells[i].Value);
                }
                sheetRow++;
            }
        }

        /// <summary>
        /// Writes a value as a number where isNumeric says it is one and as text otherwise; a null
        /// value leaves the cell blank.
        /// </summary>
        private static void writecell(ICell cell, object value)
        {
            if (value == null || value == DBNull.Value)
                cell.SetCellType(CellType.Blank);
            else if (isNumeric(value.ToString()))
                cell.SetCellValue(Convert.ToDouble(value.ToString(), CultureInfo.InvariantCulture));
            else
                cell.SetCellValue(value.ToString());
        }
    }
}
