// Stand-in for Aspose.Words: reads the paragraphs of a .docx package and prints them as plain text lines.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;

namespace Aspose.Words
{
    public enum PaperSize
    {
        A3, A4, A5, B4, B5, Executive, Folio, Ledger, Legal, Letter, Paper10x14, Paper11x17, Quarto, Statement, Tabloid, Custom
    }

    public class Document
    {
        private static readonly XNamespace W = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";

        private readonly List<string> _paragraphs;

        public Document(string fileName)
        {
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                _paragraphs = Read(fs);
            }
        }

        public Document(Stream stream)
        {
            _paragraphs = Read(stream);
        }

        /// <summary>Text of each paragraph of the document body.</summary>
        public IList<string> Paragraphs
        {
            get { return _paragraphs; }
        }

        private static List<string> Read(Stream stream)
        {
            using (ZipArchive zip = new ZipArchive(stream, ZipArchiveMode.Read, true))
            {
                ZipArchiveEntry body = zip.GetEntry("word/document.xml");
                if (body == null)
                {
                    throw new InvalidDataException("not a Word document: word/document.xml is missing");
                }
                using (Stream s = body.Open())
                {
                    return XDocument.Load(s).Descendants(W + "p")
                        .Select(p => string.Concat(p.Descendants(W + "t").Select(t => t.Value))).ToList();
                }
            }
        }

        /// <summary>Prints the paragraphs on the named printer, one line each, page after page.</summary>
        public void Print(string printerName)
        {
            using (PrintDocument pd = new PrintDocument())
            {
                pd.PrinterSettings.PrinterName = printerName;
                if (!pd.PrinterSettings.IsValid)
                {
                    throw new InvalidPrinterException(pd.PrinterSettings);
                }
                int next = 0;
                using (Font font = new Font(FontFamily.GenericSerif, 10.5f))
                {
                    pd.PrintPage += (s, e) =>
                    {
                        float y = e.MarginBounds.Top;
                        float lineHeight = font.GetHeight(e.Graphics);
                        while (next < _paragraphs.Count && y + lineHeight <= e.MarginBounds.Bottom)
                        {
                            e.Graphics.DrawString(_paragraphs[next++], font, Brushes.Black, e.MarginBounds.Left, y);
                            y += lineHeight;
                        }
                        e.HasMorePages = next < _paragraphs.Count;
                    };
                    pd.Print();
                }
            }
        }
    }
}
