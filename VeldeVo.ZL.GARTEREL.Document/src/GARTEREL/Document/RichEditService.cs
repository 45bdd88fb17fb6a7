/*
 * Wraps an Aspose.Words document that is loaded from a path or a non-empty stream and then sent to
 * the printer named in a print setting. Each successful load replaces the held document, while a
 * failed check returns false and keeps the previous one. Print must follow a successful load,
 * because it uses the field without a null check. A private helper maps the paper the printer
 * library reports for the setting to an Aspose paper size. Disposal drops the document reference.
 */
using System;
using System.IO;
using System.Drawing.Printing;
using VeldeVo.ZL.Library.WinSystem;
using VeldeVo.ZL.Cell.WinCell.Base;
using Aspose.Words;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.GARTEREL.Document
{
    public class RichEditService : IDocumentService, IDisposable
    {
        /// <summary>
        /// Null until a load succeeds, and again after Dispose.
        /// </summary>
        Aspose.Words.Document _document;

        public RichEditService()
        {
            disposedValue = false;
        }

        /// <summary>
        /// Asks the printer library for the paper matching the setting's printer and paper, then
        /// maps its kind to an Aspose size. Kinds with a counterpart map directly, so Standard11x17
        /// yields Paper11x17 and A4 yields A4. CSheet, DSheet, ESheet, LetterSmall, A4Small and any
        /// unlisted kind give Custom.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Aspose.Words.PaperSize GetPaperSize(VeldeVo.ZL.Cell.WinCell.Base.PrintSet setting)
        {
            System.Drawing.Printing.PaperSize ps = VeldeVo.ZL.Library.WinSystem.Printer.GetPaper(setting.Printer, setting.PrintPaper);
            // Custom is the starting value, so the cases that only break leave it as Custom.
            Aspose.Words.PaperSize size = Aspose.Words.PaperSize.Custom;

            switch (ps.Kind)
            {
                case System.Drawing.Printing.PaperKind.Letter:
                    size = Aspose.Words.PaperSize.Letter;
                    break;
                case System.Drawing.Printing.PaperKind.Legal:
                    size = Aspose.Words.PaperSize.Legal;
                    break;
                case System.Drawing.Printing.PaperKind.A4:
                    size = Aspose.Words.PaperSize.A4;
                    break;
                case System.Drawing.Printing.PaperKind.CSheet:
                    break;
                case System.Drawing.Printing.PaperKind.DSheet:
                    break;
                case System.Drawing.Printing.PaperKind.ESheet:
                    break;
                case System.Drawing.Printing.PaperKind.LetterSmall:
                    break;
                case System.Drawing.Printing.PaperKind.Tabloid:
                    size = Aspose.Words.PaperSize.Tabloid;
                    break;
                case System.Drawing.Printing.PaperKind.Ledger:
                    size = Aspose.Words.PaperSize.Ledger;
                    break;
                case System.Drawing.Printing.PaperKind.Statement:
                    size = Aspose.Words.PaperSize.Statement;
                    break;
                case System.Drawing.Printing.PaperKind.Executive:
                    size = Aspose.Words.PaperSize.Executive;
                    break;
                case System.Drawing.Printing.PaperKind.A3:
                    size = Aspose.Words.PaperSize.A3;
                    break;
                case System.Drawing.Printing.PaperKind.A4Small:
                    break;
                case System.Drawing.Printing.PaperKind.A5:
                    size = Aspose.Words.PaperSize.A5;
                    break;
                case System.Drawing.Printing.PaperKind.B4:
                    size = Aspose.Words.PaperSize.B4;
                    break;
                case System.Drawing.Printing.PaperKind.B5:
                    size = Aspose.Words.PaperSize.B5;
                    break;
                case System.Drawing.Printing.PaperKind.Folio:
                    size = Aspose.Words.PaperSize.Folio;
                    break;
                case System.Drawing.Printing.PaperKind.Quarto:
                    size = Aspose.Words.PaperSize.Quarto;
                    break;
                case System.Drawing.Printing.PaperKind.Standard10x14:
                    size = Aspose.Words.PaperSize.Paper10x14;
                    break;
                case System.Drawing.Printing.PaperKind.Standard11x17:
                    size = Aspose.Words.PaperSize.Paper11x17;
                    break;
                default:
                    size = Aspose.Words.PaperSize.Custom;
                    break;
            }

            return size;
        }
        /// <summary>
        /// 打开Word文档
        /// </summary>
        public bool LoadFile(string fileName)
        {
            if (File.Exists(fileName))
            {
                // A missing file returns false without touching the document already held.
                _document = new Aspose.Words.Document(fileName);
                return true;
            }
            return false;
        }

        public bool LoadFile(System.IO.Stream fileStream)
        {
            // Null and zero-length streams are rejected. Reading Length throws on a stream that
            // cannot seek.
            if (fileStream != null && fileStream.Length > 0)
            {
                _document = new Aspose.Words.Document(fileStream);
                return true;
            }
            return false;
        }
        /// <summary>
        /// 打印已加载的Word文档
        /// </summary>
        /// <param name="setting">打印设置</param>
        /// <returns></returns>
        public bool Print(VeldeVo.ZL.Cell.WinCell.Base.PrintSet setting)
        {
            // Only the setting's printer name is passed, and the result is true whenever this call
            // returns.
            _document.Print(setting.Printer);
            return true;
        }

        #region IDisposable Support
        private bool disposedValue; // 要检测冗余调用        

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }
                // Because of the flag, the reference is cleared only on the first call, whether or
                // not disposing is true.
                _document = null;

                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 请勿更改此代码。将清理代码放入以上 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion
    }
}
