// Stand-in for FarPoint (GrapeCity Spread for ASP.NET): the spread control and its sheet, with only the
// members that the site and FarPoint.Mvc.Spread call. A sheet keeps its cells, rows and columns in memory and is
// written to a real .xlsx file by FarPoint.Excel.XlsxWriter.
using System.Collections.Generic;
using System.IO;
using System.Web;
using FarPoint.Excel;
using FarPoint.Web.Spread.Model;

namespace FarPoint.Web.Spread
{
    public class FpSpread : System.Web.UI.Control
    {
        public List<SheetView> Sheets { get; } = new List<SheetView>();
        public bool EnableAjaxCall { get; set; }
        public bool EnableClientScript { get; set; }
        public SheetView ActiveSheetView => Sheets.Count > 0 ? Sheets[0] : null;

        /// <summary>Takes a posted spread: its sheet's rows on lines, the cells of a row separated by tabs.</summary>
        public void LoadPostData(string postedCells)
        {
            string[] lines = postedCells.Replace("\r", "").Split('\n');
            var sheet = new SheetView { RowCount = lines.Length };
            for (int row = 0; row < lines.Length; row++)
            {
                string[] cells = lines[row].Split('\t');
                sheet.ColumnCount = System.Math.Max(sheet.ColumnCount, cells.Length);
                for (int column = 0; column < cells.Length; column++)
                    sheet.Cells[row, column].Text = cells[column];
            }
            Sheets.Clear();
            Sheets.Add(sheet);
        }

        public void SaveExcel(string fileName, ExcelSaveFlags flags)
        {
            using (var stream = File.Create(fileName))
                SaveExcel(stream, flags);
        }

        /// <summary>
        /// flags is ignored in this stub, which always writes .xlsx; FarPoint saves the binary .xls
        /// format unless UseOOXMLFormat is set.
        /// </summary>
        public void SaveExcel(Stream stream, ExcelSaveFlags flags)
        {
            XlsxWriter.Write(Sheets, stream);
        }

        /// <summary>Sends the workbook to the browser as an attachment named fileName.</summary>
        public void SaveExcelToResponse(string fileName, ExcelSaveFlags flags)
        {
            var response = HttpContext.Current.Response;
            var buffer = new MemoryStream();
            SaveExcel(buffer, flags);
            response.Clear();
            response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            response.AddHeader("Content-Disposition", "attachment; filename=" + fileName);
            response.BinaryWrite(buffer.ToArray());
            response.Flush();
            // The page goes on rendering after this call; nothing of it may follow the workbook.
            response.SuppressContent = true;
            HttpContext.Current.ApplicationInstance.CompleteRequest();
        }
    }

    public class SheetView
    {
        public string SheetName { get; set; } = "Sheet1";
        public int RowCount { get; set; }
        public int ColumnCount { get; set; }
        public int PageSize { get; set; }
        public int FrozenRowCount { get; set; }
        public int FrozenColumnCount { get; set; }
        public HeaderInfo RowHeader { get; } = new HeaderInfo();
        public HeaderInfo ColumnHeader { get; } = new HeaderInfo();
        public Cells Cells { get; }
        public Rows Rows { get; } = new Rows();
        public Columns Columns { get; } = new Columns();
        public List<CellRange> SpanCells { get; } = new List<CellRange>();

        public SheetView()
        {
            Cells = new Cells(this);
        }

        public void AddSpanCell(int row, int column, int rowCount, int columnCount)
        {
            SpanCells.Add(new CellRange(row, column, rowCount, columnCount));
        }
    }
}

namespace FarPoint.Web.Spread.Model
{
    public class HeaderInfo
    {
        public bool Visible { get; set; } = true;
    }

    public class CellFont
    {
        public string Name { get; set; }
        public double Size { get; set; }
        public bool? Bold { get; set; }
    }

    /// <summary>Style of a cell, row or column; unset values fall back to the row, then the column.</summary>
    public class StyleInfo
    {
        public CellFont Font { get; } = new CellFont();
        public System.Drawing.Color ForeColor { get; set; }
        public System.Drawing.Color BackColor { get; set; }
        public System.Web.UI.WebControls.HorizontalAlign HorizontalAlign { get; set; }
        public System.Web.UI.WebControls.VerticalAlign VerticalAlign { get; set; }
    }

    public class Cell : StyleInfo
    {
        public string Text { get; set; }
    }

    public class Row : StyleInfo
    {
    }

    public class Column : StyleInfo
    {
        public int Width { get; set; }
    }

    public class CellRange
    {
        public int Row, Column, RowCount, ColumnCount;
        public CellRange(int row, int column, int rowCount, int columnCount)
        {
            Row = row; Column = column; RowCount = rowCount; ColumnCount = columnCount;
        }
    }

    public class Cells
    {
        private readonly SheetView sheet;
        internal readonly Dictionary<(int, int), Cell> Items = new Dictionary<(int, int), Cell>();
        public Cells(SheetView sheet) { this.sheet = sheet; }

        public Cell this[int row, int column]
        {
            get
            {
                if (row < 0 || column < 0 || row >= sheet.RowCount || column >= sheet.ColumnCount)
                    throw new System.ArgumentOutOfRangeException(nameof(row), "Cell " + row + "," + column + " is outside the sheet.");
                if (!Items.TryGetValue((row, column), out var cell))
                    Items[(row, column)] = cell = new Cell();
                return cell;
            }
        }

        public Cell Find(int row, int column) => Items.TryGetValue((row, column), out var cell) ? cell : null;
    }

    public class Rows
    {
        internal readonly Dictionary<int, Row> Items = new Dictionary<int, Row>();
        public Row this[int index] => Items.TryGetValue(index, out var row) ? row : Items[index] = new Row();
        public Row Find(int index) => Items.TryGetValue(index, out var row) ? row : null;
    }

    public class Columns
    {
        internal readonly Dictionary<int, Column> Items = new Dictionary<int, Column>();
        public Column this[int index] => Items.TryGetValue(index, out var column) ? column : Items[index] = new Column();
        public Column Find(int index) => Items.TryGetValue(index, out var column) ? column : null;
    }
}
