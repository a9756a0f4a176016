// Stand-in for Spire.Xls (the members that ucBillingList.Print calls): a workbook over NPOI HSSF
// (real .xls); SaveToPdf writes the sheet's cells as a table with PDFsharp, PrintDocument prints
// the same table with GDI+.
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using Spire.Xls.Core.Spreadsheet;

namespace Spire.Xls
{
    public class Workbook
    {
        HSSFWorkbook book;
        string path;

        public List<Worksheet> Worksheets { get; } = new List<Worksheet>();
        public PrintDialog PrintDialog { get; set; }

        /// <summary>
        /// Only the binary .xls format loads here, because HSSFWorkbook throws on an .xlsx file,
        /// while Spire.Xls reads both.
        /// </summary>
        public void LoadFromFile(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                book = new HSSFWorkbook(stream);
            path = fileName;
            Worksheets.Clear();
            for (int i = 0; i < book.NumberOfSheets; i++)
                Worksheets.Add(new Worksheet(book.GetSheetAt(i)));
        }

        public void Save()
        {
            using (var stream = File.Create(path))
                book.Write(stream);
        }

        /// <summary>Prints the first sheet on the printer chosen in PrintDialog.</summary>
        public PrintDocument PrintDocument
        {
            get
            {
                var document = new PrintDocument();
                if (PrintDialog != null)
                    document.PrinterSettings = PrintDialog.PrinterSettings;
                List<List<SheetLayout.Cell>> pages = null;
                int page = 0;
                document.BeginPrint += (s, e) => pages = null;
                document.PrintPage += (s, e) =>
                {
                    if (pages == null)
                    {
                        pages = SheetLayout.Pages(Worksheets[0].Sheet, e.PageBounds.Width * 0.72f, e.PageBounds.Height * 0.72f);
                        page = 0;
                    }
                    const float k = 100 / 72f; // points to the printer's 1/100 inch
                    foreach (var cell in pages[page])
                        using (var font = new System.Drawing.Font("Arial", cell.Size, cell.Bold ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular))
                        {
                            e.Graphics.DrawRectangle(System.Drawing.Pens.Gray, cell.X * k, cell.Y * k, cell.Width * k, cell.Height * k);
                            e.Graphics.DrawString(cell.Text, font, System.Drawing.Brushes.Black, (cell.X + 2) * k, (cell.Y + 1) * k);
                        }
                    e.HasMorePages = ++page < pages.Count;
                };
                return document;
            }
        }
    }

    public class Worksheet
    {
        static Worksheet() { GlobalFontSettings.FallbackFontResolver = new SystemFonts(); }

        internal Worksheet(ISheet sheet) { Sheet = sheet; }

        internal ISheet Sheet { get; }

        /// <summary>The whole sheet; index it with "A14" or with (row, column) from 1.</summary>
        public XlsRange Range => new XlsRange(Sheet, 0, 0);

        public void SaveToPdf(string fileName)
        {
            using (var pdf = new PdfDocument())
            {
                // Pages are always A4 portrait here, whatever the sheet's page setup asks for,
                // while Spire.Xls follows that setup.
                foreach (var cells in SheetLayout.Pages(Sheet, (float)XUnit.FromMillimeter(210).Point, (float)XUnit.FromMillimeter(297).Point))
                {
                    var page = pdf.AddPage();
                    using (var g = XGraphics.FromPdfPage(page))
                        foreach (var cell in cells)
                        {
                            g.DrawRectangle(XPens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                            var font = new XFont("Arial", cell.Size, cell.Bold ? XFontStyleEx.Bold : XFontStyleEx.Regular);
                            g.DrawString(cell.Text, font, XBrushes.Black, new XRect(cell.X + 2, cell.Y, cell.Width, cell.Height), XStringFormats.CenterLeft);
                        }
                }
                pdf.Save(fileName);
            }
        }
    }

    /// <summary>Where PDFsharp finds no font (Linux), any family is a sans face found by fontconfig.</summary>
    sealed class SystemFonts : IFontResolver
    {
        public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) => new FontResolverInfo(bold ? "sans:bold" : "sans");

        public byte[] GetFont(string faceName)
        {
            var info = new ProcessStartInfo("fc-match", "-f %{file} " + faceName + ":fontformat=TrueType") { RedirectStandardOutput = true, UseShellExecute = false };
            using (var process = Process.Start(info))
                return File.ReadAllBytes(process.StandardOutput.ReadToEnd().Trim());
        }
    }
}

namespace Spire.Xls.Core.Spreadsheet
{
    using NPOI.SS.Util;

    public class XlsRange
    {
        readonly ISheet sheet;
        readonly int row, column;

        internal XlsRange(ISheet sheet, int row, int column)
        {
            this.sheet = sheet;
            this.row = row;
            this.column = column;
        }

        public XlsRange this[string address]
        {
            get { var reference = new CellReference(address); return new XlsRange(sheet, reference.Row, reference.Col); }
        }

        public XlsRange this[int row, int column] => new XlsRange(sheet, row - 1, column - 1);

        public string Value
        {
            get => sheet.GetRow(row)?.GetCell(column)?.ToString() ?? "";
            set
            {
                IRow r = sheet.GetRow(row) ?? sheet.CreateRow(row);
                (r.GetCell(column) ?? r.CreateCell(column)).SetCellValue(value);
            }
        }
    }
}
