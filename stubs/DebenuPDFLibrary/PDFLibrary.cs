// Stand-in for the Debenu PDF Library 10.12 import class: file lists, merging, outlines and page counts done with PDFsharp; a printer is a device, so nothing is printed.
using System;
using System.Collections.Generic;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace DebenuPDFLibraryDLL1012
{
    /// <summary>
    /// Functions answer 1 for success and 0 for failure, as the library does; LastErrorCode tells
    /// why the last call failed (0 after a success).
    /// </summary>
    public class PDFLibrary
    {
        private readonly Dictionary<string, List<string>> _fileLists = new Dictionary<string, List<string>>();
        private readonly Dictionary<int, int> _directAccessPageCounts = new Dictionary<int, int>();
        private readonly List<PdfOutline> _outlines = new List<PdfOutline>();
        private PdfDocument _selected;
        private int _lastError;
        private int _lastHandle;

        public PDFLibrary(string dllFileName)
        {
        }

        public int LastErrorCode()
        {
            return _lastError;
        }

        public int ClearFileList(string listName)
        {
            _fileLists[listName] = new List<string>();
            return 1;
        }

        public int AddToFileList(string listName, string fileName)
        {
            List<string> list;
            if (!_fileLists.TryGetValue(listName, out list))
            {
                _fileLists[listName] = list = new List<string>();
            }
            list.Add(fileName);
            return list.Count;
        }

        public int FileListCount(string listName)
        {
            List<string> list;
            return _fileLists.TryGetValue(listName, out list) ? list.Count : 0;
        }

        /// <summary>Writes the pages of every file of the list, in list order, to one new file.</summary>
        public int MergeFileList(string listName, string outputFileName)
        {
            List<string> list;
            if (!_fileLists.TryGetValue(listName, out list) || list.Count == 0)
            {
                return Fail(1);
            }
            try
            {
                using (PdfDocument merged = new PdfDocument())
                {
                    foreach (string file in list)
                    {
                        using (PdfDocument part = PdfReader.Open(file, PdfDocumentOpenMode.Import))
                        {
                            foreach (PdfPage page in part.Pages)
                            {
                                merged.AddPage(page);
                            }
                        }
                    }
                    merged.Save(outputFileName);
                }
                return Succeed();
            }
            catch (Exception)
            {
                return Fail(2);
            }
        }

        /// <summary>Opens a document and makes it the selected one.</summary>
        public int LoadFromFile(string fileName, string password)
        {
            try
            {
                PdfDocument doc = string.IsNullOrEmpty(password)
                    ? PdfReader.Open(fileName, PdfDocumentOpenMode.Modify)
                    : PdfReader.Open(fileName, password, PdfDocumentOpenMode.Modify);
                _selected?.Dispose();
                _selected = doc;
                _outlines.Clear();
                AddOutlines(doc.Outlines);
                return Succeed();
            }
            catch (Exception)
            {
                return Fail(3);
            }
        }

        private void AddOutlines(PdfOutlineCollection outlines)
        {
            foreach (PdfOutline outline in outlines)
            {
                _outlines.Add(outline);
                AddOutlines(outline.Outlines);
            }
        }

        public int SaveToFile(string fileName)
        {
            if (_selected == null)
            {
                return Fail(4);
            }
            try
            {
                _selected.Save(fileName);
                return Succeed();
            }
            catch (Exception)
            {
                return Fail(2);
            }
        }

        public int PageCount()
        {
            return _selected == null ? 0 : _selected.PageCount;
        }

        /// <summary>Id of the outline at a one-based index of the selected document's outlines, 0 when there is none.</summary>
        public int GetOutlineID(int outlineIndex)
        {
            return outlineIndex >= 1 && outlineIndex <= _outlines.Count ? outlineIndex : 0;
        }

        /// <summary>Adds an outline under the given parent id (0: top level) that opens the given one-based page.</summary>
        public int NewOutline(int parent, string title, int destPage, double destPosition)
        {
            if (_selected == null || _selected.PageCount == 0)
            {
                return Fail(4);
            }
            PdfPage page = _selected.Pages[Math.Max(0, Math.Min(destPage, _selected.PageCount) - 1)];
            PdfOutlineCollection owner = parent >= 1 && parent <= _outlines.Count ? _outlines[parent - 1].Outlines : _selected.Outlines;
            _outlines.Add(owner.Add(title, page, true));
            Succeed();
            return _outlines.Count;
        }

        /// <summary>Opens a file for reading; the handle answers DAGetPageCount.</summary>
        public int DAOpenFile(string fileName, string password)
        {
            try
            {
                using (PdfDocument doc = string.IsNullOrEmpty(password)
                    ? PdfReader.Open(fileName, PdfDocumentOpenMode.Import)
                    : PdfReader.Open(fileName, password, PdfDocumentOpenMode.Import))
                {
                    int handle = ++_lastHandle;
                    _directAccessPageCounts[handle] = doc.PageCount;
                    Succeed();
                    return handle;
                }
            }
            catch (Exception)
            {
                return Fail(3);
            }
        }

        public int DAGetPageCount(int fileHandle)
        {
            int count;
            return _directAccessPageCounts.TryGetValue(fileHandle, out count) ? count : 0;
        }

        /// <summary>Closes a file opened by DAOpenFile; its handle is no longer valid.</summary>
        public int DACloseFile(int fileHandle)
        {
            return _directAccessPageCounts.Remove(fileHandle) ? Succeed() : Fail(6);
        }

        /// <summary>No printer is driven here: the call fails.</summary>
        public int PrintDocument(string printerName, int startPage, int endPage, int options)
        {
            return Fail(5);
        }

        private int Succeed()
        {
            _lastError = 0;
            return 1;
        }

        private int Fail(int code)
        {
            _lastError = code;
            return 0;
        }
    }
}
