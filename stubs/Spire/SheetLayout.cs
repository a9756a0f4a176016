// Part of the Spire.Xls stand-in: lays the filled cells of an NPOI sheet out as a table of boxes
// in points, page by page, for SaveToPdf and PrintDocument.
using System;
using System.Collections.Generic;
using System.Linq;
using NPOI.SS.UserModel;

namespace Spire.Xls
{
    internal static class SheetLayout
    {
        internal class Cell
        {
            public float X, Y, Width, Height, Size;
            public string Text;
            public bool Bold;
        }

        const float Margin = 36;

        /// <summary>
        /// Only each filled cell's text, bold flag and font size are laid out, scaled down to fit
        /// the page width. The fills, borders, merged cells and pictures that Spire.Xls renders are
        /// dropped.
        /// </summary>
        internal static List<List<Cell>> Pages(ISheet sheet, float pageWidth, float pageHeight)
        {
            var formatter = new DataFormatter();
            var rows = Enumerable.Range(sheet.FirstRowNum, sheet.LastRowNum - sheet.FirstRowNum + 1)
                .Select(sheet.GetRow).Where(r => r != null)
                .Select(r => (row: r, cells: r.Cells.Where(c => formatter.FormatCellValue(c).Trim() != "").ToList()))
                .Where(r => r.cells.Count > 0).ToList();
            int columns = rows.Count == 0 ? 1 : rows.Max(r => r.cells.Max(c => c.ColumnIndex)) + 1;
            // column widths are in 1/256 of a character, about 5.25 points
            var widths = Enumerable.Range(0, columns).Select(c => (float)sheet.GetColumnWidth(c) / 256f * 5.25f).ToArray();
            float scale = Math.Min(1, (pageWidth - 2 * Margin) / Math.Max(1, widths.Sum()));

            var pages = new List<List<Cell>> { new List<Cell>() };
            float y = Margin;
            foreach (var (row, cells) in rows)
            {
                float height = Math.Max(row.HeightInPoints, 12) * scale;
                if (y + height > pageHeight - Margin && pages.Last().Count > 0)
                {
                    pages.Add(new List<Cell>());
                    y = Margin;
                }
                foreach (var c in cells)
                {
                    IFont font = c.CellStyle.GetFont(sheet.Workbook);
                    pages.Last().Add(new Cell
                    {
                        X = Margin + widths.Take(c.ColumnIndex).Sum() * scale, Y = y,
                        Width = widths[c.ColumnIndex] * scale, Height = height,
                        Text = formatter.FormatCellValue(c), Bold = font.IsBold,
                        Size = (float)Math.Max(6, font.FontHeightInPoints * scale),
                    });
                }
                y += height;
            }
            return pages;
        }
    }
}
