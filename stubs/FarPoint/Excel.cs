// Stand-in for FarPoint (GrapeCity Spread for ASP.NET): the Excel export of a spread. Writes a real .xlsx
// through DocumentFormat.OpenXml: cell texts, fonts, colours, alignment, column widths, frozen panes and
// spanned cells of each sheet.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;
using SheetView = FarPoint.Web.Spread.SheetView;
using FarPoint.Web.Spread.Model;
using WebAlign = System.Web.UI.WebControls.HorizontalAlign;
using WebVAlign = System.Web.UI.WebControls.VerticalAlign;

namespace FarPoint.Excel
{
    [Flags]
    public enum ExcelSaveFlags
    {
        NoFlagsSet = 0,
        SaveCustomColumnHeaders = 1,
        SaveCustomRowHeaders = 2,
        UseOOXMLFormat = 4096,
    }

    internal static class XlsxWriter
    {
        public static void Write(IList<SheetView> sheets, Stream stream)
        {
            using (var document = SpreadsheetDocument.Create(stream, SpreadsheetDocumentType.Workbook))
            {
                var workbookPart = document.AddWorkbookPart();
                workbookPart.Workbook = new Workbook(new Sheets());
                var styles = new StyleTable();
                uint sheetId = 1;
                foreach (var sheet in sheets)
                {
                    var worksheetPart = workbookPart.AddNewPart<WorksheetPart>();
                    worksheetPart.Worksheet = BuildSheet(sheet, styles);
                    workbookPart.Workbook.Sheets.Append(new Sheet
                    {
                        Id = workbookPart.GetIdOfPart(worksheetPart),
                        SheetId = sheetId,
                        Name = sheets.Count > 1 ? sheet.SheetName + sheetId : sheet.SheetName,
                    });
                    sheetId++;
                }
                workbookPart.AddNewPart<WorkbookStylesPart>().Stylesheet = styles.Build();
            }
        }

        private static Worksheet BuildSheet(SheetView sheet, StyleTable styles)
        {
            var worksheet = new Worksheet();
            if (sheet.FrozenRowCount > 0 || sheet.FrozenColumnCount > 0)
            {
                var pane = new Pane
                {
                    TopLeftCell = Reference(sheet.FrozenRowCount, sheet.FrozenColumnCount),
                    State = PaneStateValues.Frozen,
                    ActivePane = PaneValues.BottomRight,
                };
                if (sheet.FrozenRowCount > 0) pane.VerticalSplit = sheet.FrozenRowCount;
                if (sheet.FrozenColumnCount > 0) pane.HorizontalSplit = sheet.FrozenColumnCount;
                worksheet.Append(new SheetViews(new DocumentFormat.OpenXml.Spreadsheet.SheetView(pane) { WorkbookViewId = 0 }));
            }
            var widths = sheet.Columns.Items.Where(c => c.Value.Width > 0 && c.Key < sheet.ColumnCount).OrderBy(c => c.Key).ToList();
            if (widths.Count > 0)
                worksheet.Append(new DocumentFormat.OpenXml.Spreadsheet.Columns(widths.Select(c => new DocumentFormat.OpenXml.Spreadsheet.Column
                {
                    Min = (uint)c.Key + 1, Max = (uint)c.Key + 1, Width = c.Value.Width / 7.0, CustomWidth = true,
                })));

            var data = new SheetData();
            for (int r = 0; r < sheet.RowCount; r++)
            {
                var row = new DocumentFormat.OpenXml.Spreadsheet.Row { RowIndex = (uint)r + 1 };
                for (int c = 0; c < sheet.ColumnCount; c++)
                {
                    var cell = sheet.Cells.Find(r, c);
                    var style = styles.IndexOf(cell, sheet.Rows.Find(r), sheet.Columns.Find(c));
                    if (cell?.Text == null && style == 0) continue;
                    var xcell = new DocumentFormat.OpenXml.Spreadsheet.Cell { CellReference = Reference(r, c) };
                    if (style != 0) xcell.StyleIndex = style;
                    if (cell?.Text != null)
                    {
                        // Every cell is written as an inline string in this stub, so numbers reach
                        // Excel as text; FarPoint's export keeps a cell's value with its type.
                        xcell.DataType = CellValues.InlineString;
                        xcell.InlineString = new InlineString(new Text(cell.Text) { Space = SpaceProcessingModeValues.Preserve });
                    }
                    row.Append(xcell);
                }
                if (row.HasChildren) data.Append(row);
            }
            worksheet.Append(data);
            if (sheet.SpanCells.Count > 0)
                worksheet.Append(new MergeCells(sheet.SpanCells.Select(s => new MergeCell
                {
                    Reference = Reference(s.Row, s.Column) + ":" + Reference(s.Row + s.RowCount - 1, s.Column + s.ColumnCount - 1),
                })));
            return worksheet;
        }

        private static string Reference(int row, int column)
        {
            string letters = "";
            for (int c = column + 1; c > 0; c = (c - 1) / 26)
                letters = (char)('A' + (c - 1) % 26) + letters;
            return letters + (row + 1);
        }

        /// <summary>Collects the distinct cell styles (cell over row over column) into the workbook's stylesheet.</summary>
        private class StyleTable
        {
            private readonly List<string> fonts = new List<string> { "||11|" };
            private readonly List<string> fills = new List<string> { "none", "gray125" };
            private readonly List<(int font, int fill, WebAlign h, WebVAlign v)> formats = new List<(int, int, WebAlign, WebVAlign)> { (0, 0, WebAlign.NotSet, WebVAlign.NotSet) };

            public uint IndexOf(StyleInfo cell, StyleInfo row, StyleInfo column)
            {
                var layers = new[] { cell, row, column }.Where(s => s != null).ToList();
                string name = layers.Select(s => s.Font.Name).FirstOrDefault(n => n != null) ?? "";
                double size = layers.Select(s => s.Font.Size).FirstOrDefault(n => n > 0);
                bool bold = layers.Select(s => s.Font.Bold).FirstOrDefault(b => b != null) ?? false;
                var fore = layers.Select(s => s.ForeColor).FirstOrDefault(c => !c.IsEmpty);
                var back = layers.Select(s => s.BackColor).FirstOrDefault(c => !c.IsEmpty);
                var h = layers.Select(s => s.HorizontalAlign).FirstOrDefault(a => a != WebAlign.NotSet);
                var v = layers.Select(s => s.VerticalAlign).FirstOrDefault(a => a != WebVAlign.NotSet);
                string font = name + "|" + (bold ? "b" : "") + "|" + (size > 0 ? size : 11) + "|" + (fore.IsEmpty ? "" : Argb(fore));
                string fill = back.IsEmpty ? "none" : Argb(back);
                var key = (Add(fonts, font), Add(fills, fill), h, v);
                int index = formats.IndexOf(key);
                if (index < 0) { formats.Add(key); index = formats.Count - 1; }
                return (uint)index;
            }

            private static int Add(List<string> list, string item)
            {
                int index = list.IndexOf(item);
                if (index < 0) { list.Add(item); index = list.Count - 1; }
                return index;
            }

            private static string Argb(System.Drawing.Color c) => c.ToArgb().ToString("X8");

            public Stylesheet Build()
            {
                var xfonts = new Fonts(fonts.Select(f =>
                {
                    var parts = f.Split('|');
                    var font = new Font();
                    if (parts[1] == "b") font.Append(new Bold());
                    font.Append(new FontSize { Val = double.Parse(parts[2]) });
                    if (parts[3] != "") font.Append(new DocumentFormat.OpenXml.Spreadsheet.Color { Rgb = parts[3] });
                    font.Append(new FontName { Val = parts[0] == "" ? "Calibri" : parts[0] });
                    return font;
                }));
                var xfills = new Fills(fills.Select(f => f == "none" || f == "gray125"
                    ? new Fill(new PatternFill { PatternType = f == "none" ? PatternValues.None : PatternValues.Gray125 })
                    : new Fill(new PatternFill(new ForegroundColor { Rgb = f }) { PatternType = PatternValues.Solid })));
                var xformats = new CellFormats(formats.Select(x =>
                {
                    var format = new CellFormat { FontId = (uint)x.font, FillId = (uint)x.fill, BorderId = 0, FormatId = 0 };
                    if (x.font != 0) format.ApplyFont = true;
                    if (x.fill != 0) format.ApplyFill = true;
                    if (x.h != WebAlign.NotSet || x.v != WebVAlign.NotSet)
                    {
                        format.ApplyAlignment = true;
                        format.Alignment = new Alignment();
                        if (x.h == WebAlign.Left) format.Alignment.Horizontal = HorizontalAlignmentValues.Left;
                        if (x.h == WebAlign.Center) format.Alignment.Horizontal = HorizontalAlignmentValues.Center;
                        if (x.h == WebAlign.Right) format.Alignment.Horizontal = HorizontalAlignmentValues.Right;
                        if (x.v == WebVAlign.Top) format.Alignment.Vertical = VerticalAlignmentValues.Top;
                        if (x.v == WebVAlign.Middle) format.Alignment.Vertical = VerticalAlignmentValues.Center;
                        if (x.v == WebVAlign.Bottom) format.Alignment.Vertical = VerticalAlignmentValues.Bottom;
                    }
                    return format;
                }));
                return new Stylesheet(xfonts, xfills, new Borders(new Border()),
                    new CellStyleFormats(new CellFormat()), xformats);
            }
        }
    }
}
