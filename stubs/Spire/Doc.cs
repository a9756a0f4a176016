// Stand-in for Spire.Doc (the members that ucDesigner.Print calls): a Word document over NPOI XWPF.
// It reads and writes Office Open XML (.docx content, whatever the file's extension), since no
// served package writes the Word 97 format; LibreOffice and Word open it by its content.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using NPOI.OpenXmlFormats.Wordprocessing;
using NPOI.XWPF.UserModel;
using Spire.Doc.Documents;
using Spire.Doc.Fields;

namespace Spire.Doc
{
    public enum FileFormat { Doc, Docx }

    public class Document
    {
        internal readonly XWPFDocument Word;
        internal readonly List<DocPicture> Pictures = new List<DocPicture>();

        public Document(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                Word = new XWPFDocument(stream);
        }

        /// <summary>A new section starts on a new page when the document already has content.</summary>
        public Section AddSection() => new Section(this, Word.BodyElements.Count > 0);

        /// <summary>
        /// The format argument is ignored, so FileFormat.Doc writes .docx content, while Spire.Doc
        /// writes the Word 97 binary format for it.
        /// </summary>
        public void SaveToFile(string fileName, FileFormat format)
        {
            foreach (DocPicture picture in Pictures)
                picture.Embed();
            Pictures.Clear();
            using (var stream = File.Create(fileName))
                Word.Write(stream);
        }
    }

    public class Section
    {
        readonly Document document;
        bool newPage;

        internal Section(Document document, bool newPage)
        {
            this.document = document;
            this.newPage = newPage;
        }

        /// <summary>
        /// The section's first paragraph starts a new page with a page break, where Spire.Doc
        /// starts a new section. All sections therefore share one set of page settings.
        /// </summary>
        public Paragraph AddParagraph()
        {
            XWPFParagraph p = document.Word.CreateParagraph();
            if (newPage)
                p.IsPageBreak = true;
            newPage = false;
            return new Paragraph(document, p);
        }

        public Table AddTable(bool showBorder)
        {
            if (newPage)
                AddParagraph();
            XWPFTable table = document.Word.CreateTable();
            table.Width = 5000;
            table.GetCTTbl().tblPr.tblW.type = ST_TblWidth.pct;
            if (!showBorder)
                table.GetCTTbl().tblPr.tblBorders = null;
            return new Table(document, table);
        }
    }

    public class Table
    {
        readonly Document document;
        readonly XWPFTable table;

        internal Table(Document document, XWPFTable table)
        {
            this.document = document;
            this.table = table;
        }

        public TableCell this[int row, int column] => new TableCell(document, table.GetRow(row).GetCell(column));

        public TableRow LastRow => new TableRow(document, table.Rows[table.Rows.Count - 1]);

        public void ResetCells(int rows, int columns)
        {
            while (table.Rows.Count > rows)
                table.RemoveRow(table.Rows.Count - 1);
            while (table.Rows.Count < rows)
                table.CreateRow();
            foreach (XWPFTableRow row in table.Rows)
                while (row.GetTableCells().Count < columns)
                    row.AddNewTableCell();
        }

        public TableRow AddRow() => new TableRow(document, table.CreateRow());
    }

    public class TableRow
    {
        internal TableRow(Document document, XWPFTableRow row)
        {
            Cells = row.GetTableCells().ConvertAll(c => new TableCell(document, c));
        }

        public List<TableCell> Cells { get; }
    }

    public class TableCell
    {
        readonly Document document;
        readonly XWPFTableCell cell;

        internal TableCell(Document document, XWPFTableCell cell)
        {
            this.document = document;
            this.cell = cell;
        }

        /// <summary>A new cell's own empty paragraph is used first.</summary>
        public Paragraph AddParagraph()
        {
            var first = cell.Paragraphs.Count == 1 && cell.Paragraphs[0].Runs.Count == 0 ? cell.Paragraphs[0] : null;
            return new Paragraph(document, first ?? cell.AddParagraph());
        }
    }
}

namespace Spire.Doc.Documents
{
    public enum BuiltinStyle { Normal, Heading1, Heading3, Strong }

    public enum TextWrappingStyle { Inline }

    public class Paragraph
    {
        readonly Document document;
        readonly XWPFParagraph paragraph;

        internal Paragraph(Document document, XWPFParagraph paragraph)
        {
            this.document = document;
            this.paragraph = paragraph;
        }

        public void ApplyStyle(BuiltinStyle style)
        {
            string id = style.ToString();
            XWPFStyles styles = document.Word.GetStyles() ?? document.Word.CreateStyles();
            if (!styles.StyleExist(id))
            {
                var ct = new CT_Style { styleId = id, type = ST_StyleType.paragraph, name = new CT_String { val = Names[(int)style] } };
                ct.basedOn = style == BuiltinStyle.Normal ? null : new CT_String { val = "Normal" };
                ct.rPr = new CT_RPr();
                if (style != BuiltinStyle.Normal)
                    ct.rPr.b = new CT_OnOff { val = true };
                if (style == BuiltinStyle.Heading1 || style == BuiltinStyle.Heading3)
                {
                    ct.rPr.sz = new CT_HpsMeasure { val = style == BuiltinStyle.Heading1 ? 32ul : 26ul };
                    ct.pPr = new CT_PPr { outlineLvl = new CT_DecimalNumber { val = style == BuiltinStyle.Heading1 ? "0" : "2" } };
                }
                styles.AddStyle(new XWPFStyle(ct, styles));
            }
            paragraph.Style = id;
        }

        static readonly string[] Names = { "Normal", "heading 1", "heading 3", "Strong" };

        /// <summary>Appends a run; each "\n" becomes a line break.</summary>
        public void AppendText(string text)
        {
            XWPFRun run = paragraph.CreateRun();
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                if (i > 0)
                    run.AddBreak(BreakType.TEXTWRAPPING);
                if (lines[i] != "")
                    run.AppendText(lines[i]);
            }
        }

        public DocPicture AppendPicture(Image image)
        {
            var picture = new DocPicture(paragraph.CreateRun(), image);
            document.Pictures.Add(picture);
            return picture;
        }
    }
}

namespace Spire.Doc.Fields
{
    /// <summary>An inline picture, embedded at its final Width/Height (points) when the document is saved.</summary>
    public class DocPicture
    {
        readonly XWPFRun run;
        readonly Image image;

        internal DocPicture(XWPFRun run, Image image)
        {
            this.run = run;
            this.image = image;
            Width = image.Width * 72f / 96;
            Height = image.Height * 72f / 96;
        }

        public float Width { get; set; }
        public float Height { get; set; }
        /// <summary>
        /// This value is only stored and every picture is embedded inline, whereas Spire.Doc
        /// applies the wrapping style it is given.
        /// </summary>
        public TextWrappingStyle TextWrappingStyle { get; set; }

        internal void Embed()
        {
            var png = new MemoryStream();
            image.Save(png, ImageFormat.Png);
            png.Position = 0;
            run.AddPicture(png, (int)PictureType.PNG, "picture.png", (int)(Width * 12700), (int)(Height * 12700));
        }
    }
}
