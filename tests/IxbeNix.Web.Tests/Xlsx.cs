using System.Collections.Generic;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Spreadsheet;

/// <summary>Opens an .xlsx that came back from the site and returns its first sheet's cell texts, row by row.</summary>
public static class Xlsx
{
    public static List<List<string>> Rows(byte[] file)
    {
        using (var document = SpreadsheetDocument.Open(new MemoryStream(file), false))
        {
            var sheet = document.WorkbookPart.WorksheetParts.First().Worksheet;
            return sheet.Descendants<Row>().Select(row => row.Elements<Cell>().Select(cell => cell.InnerText).ToList()).ToList();
        }
    }
}
