/*
 * Turns a project print request into a printed copy of one stored document. CreatePrintObject
 * picks a subclass from the model's DataType. The caller then sets DbPath, FilePath and IsDelayed
 * and calls Print, which runs the subclass hooks in a fixed order: load the file, apply the
 * settings, then print. Each subclass finds its file the same way: FilePath when it is set,
 * otherwise a path built from DbPath and the model's CellPath. Each keeps what it loaded in its
 * own fields or in a shared library instance, and InnerPrint works from there.
 */
using DebenuPDFLibraryDLL1012;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core.Log;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.Win32;
using System;
using System.IO;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.Bussiness.PrintDocument
{
    /// <summary>
    /// Subclasses supply the three hooks, and Print is the only public member that calls them. The
    /// model and settings given to the constructor stay fixed for the object's life because their
    /// setters are private.
    /// </summary>
    public abstract class PrintObject : IDisposable
    {
        /// <summary>
        /// 打印模型
        /// </summary>
        private ProjectPrintModel _printModel;

        /// <summary>
        /// 打印设置
        /// </summary>
        private PrintSet _printSet;

        /// <summary>
        /// 数据库路径
        /// </summary>
        private string _dbPath;

        /// <summary>
        /// 文件路径
        /// </summary>
        private string _filePath;

        /// <summary>
        /// 是否异步
        /// </summary>
        private bool _isDelayed;

        /// <summary>
        /// 加载打印对象
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected abstract bool LoadPrintObject(ProjectPrintModel obj);

        /// <summary>
        /// 打印
        /// </summary>
        /// <returns></returns>
        protected abstract bool InnerPrint();

        /// <summary>
        /// 设置打印
        /// </summary>
        /// <param name="setting"></param>
        protected abstract void SetPrintSetting(PrintSet setting);
        #region PrintObject构造方法

        protected PrintObject(ProjectPrintModel printModel, PrintSet printSet)
        {
            PrintModel = printModel;
            PrintSet = printSet;
        }
        #endregion

        #region PrintObject属性


        protected ProjectPrintModel PrintModel
        {
            get { return _printModel; }
            private set { _printModel = value; }
        }
        protected PrintSet PrintSet
        {
            get { return _printSet; }
            private set { _printSet = value; }
        }
        /// <summary>
        /// Read by every LoadPrintObject here only when FilePath is null or empty, so in that case
        /// it must be set before Print.
        /// </summary>
        public string DbPath
        {
            get
            {
                return _dbPath;
            }

            set
            {
                _dbPath = value;
            }
        }
        public string FilePath
        {
            get
            {
                return _filePath;
            }

            set
            {
                _filePath = value;
            }
        }
        /// <summary>
        /// Read only by CellPrintObject: when false, a successful open is followed at once by a
        /// DelayedLoading call; the other subclasses ignore it.
        /// </summary>
        public bool IsDelayed
        {
            get
            {
                return _isDelayed;
            }

            set
            {
                _isDelayed = value;
            }
        }
        #endregion

        /// <summary>
        /// 打印Cell
        /// </summary>
        /// <returns></returns>
        public bool Print()
        {
            // If loading fails, settings are not applied and nothing is printed, and Print returns
            // false; for NonePrintObject this is always the result.
            if (LoadPrintObject(PrintModel))
            {
                SetPrintSetting(PrintSet);
                // The result is whatever InnerPrint returns; CellPrintObject and WordPrintObject
                // return true here whatever their print calls did.
                return InnerPrint();
            }
            return false;
        }

        /// <summary>
        /// 创造打印对象
        /// </summary>
        /// <param name="printModel"></param>
        /// <param name="printSet"></param>
        /// <returns></returns>
        public static PrintObject CreatePrintObject(ProjectPrintModel printModel, PrintSet printSet)
        {
            // A null model yields a NonePrintObject, whose Print returns false without reading the
            // model.
            if (printModel == null)
            {
                return new NonePrintObject(null, printSet);
            }
            // Cell and Drawing share the cell printer, and Doc and Picture share the word printer;
            // for example, a DataType equal to FileType.Picture gives a WordPrintObject.
            switch ((FileType)printModel.DataType)
            {
                case FileType.Cell:
                    return new CellPrintObject(printModel, printSet);
                case FileType.Doc:
                    return new WordPrintObject(printModel, printSet);
                case FileType.Drawing:
                    return new CellPrintObject(printModel, printSet);
                case FileType.Pdf:
                    return new PdfPrintobject(printModel, printSet);
                case FileType.Picture:
                    return new WordPrintObject(printModel, printSet);
            }

            // Any DataType not listed above falls through to a NonePrintObject, so callers get an
            // object rather than null.
            return new NonePrintObject(printModel, printSet);
        }

        #region IDisposable Support
        private bool disposedValue = false;

        /// <summary>
        /// Only records that disposal happened, since the base holds nothing to release; the
        /// subclasses that override this call it after their own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            // 不要更改此代码。请将清理代码放入上面的 Dispose(bool disposing) 中。
            Dispose(true);
        }
        #endregion
    }

    /// <summary>
    /// 空打印文件，默认打印文件
    /// </summary>
    public class NonePrintObject : PrintObject
    {
        /// <summary>
        /// Every hook either does nothing or reports failure, so Print on this type returns false.
        /// </summary>
        public NonePrintObject(ProjectPrintModel printModel, PrintSet printSet) : base(printModel, printSet)
        {
        }

        protected override bool LoadPrintObject(ProjectPrintModel obj)
        {
            return false;
        }

        protected override bool InnerPrint()
        {
            return false;
        }

        protected override void SetPrintSetting(PrintSet setting)
        {
        }
    }

    /// <summary>
    /// cell文件格式
    /// </summary>
    public class CellPrintObject : PrintObject
    {

        /// <summary>
        /// cell资料包
        /// </summary>
        private CellPack _cell;

        /// <summary>
        /// Set by LoadPrintObject and read by InnerPrint, so InnerPrint relies on a load having run
        /// first, as Print ensures.
        /// </summary>
        private ProjectPrintModel projectPrintModel;

        public CellPrintObject(ProjectPrintModel printModel, PrintSet printSet) : base(printModel, printSet)
        {
            _cell = new CellPack();
        }

        protected override bool LoadPrintObject(ProjectPrintModel obj)
        {
            string path = string.IsNullOrEmpty(FilePath) ? ProjectOper.GetDataPath(DbPath, obj.CellPath) : FilePath;
            projectPrintModel = obj;
            // The cell instance is resolved from the AOP container by the name PmCell before the
            // file check, so it is created even when the file is missing.
            IPMCell cell = VeldeVo.ZL.Core.AOP.AopClassBuilder.GetInstance().ResolveNamed<IPMCell>("PmCell");
            if (File.Exists(path))
            {
                bool lRet = _cell.Open(path, cell, false, true);
                if (lRet)
                {
                    // When IsDelayed is false, delayed loading runs right after opening, for this
                    // model's DataId and ProjectId; when it is true, that step is skipped.
                    if (!IsDelayed)
                    {
                        VeldeVo.ZL.Bussiness.ConfigOper.DelayedLoad.DelayedLoading(ProjectService.Instance.ProjectOpetation.ProjectMge, _cell, obj.DataId, obj.ProjectId, false);
                    }
                }
                // Returns the Open result whether or not DelayedLoading ran; a missing file gives
                // false without any open.
                return lRet;
            }
            return false;
        }

        protected override bool InnerPrint()
        {
            // Main and origin copies are printed separately. With MainCell 2 and OrignCell 1,
            // PrintCount is set to 2 for the call with true, then to 1 for the call with false.
            // The caller's PrintSet keeps 1 afterwards because the same object is changed.
            if (projectPrintModel.MainCell > 0)
            {
                PrintSet.PrintCount = projectPrintModel.MainCell;
                _cell.PrintContainer.PrintCell(PrintSet, true);
            }
            if (projectPrintModel.OrignCell > 0)
            {
                PrintSet.PrintCount = projectPrintModel.OrignCell;
                _cell.PrintContainer.PrintCell(PrintSet, false);
            }
            // Returns true even when both counts are zero and nothing is printed.
            return true;
        }

        protected override void SetPrintSetting(PrintSet setting)
        {

        }
    }

    /// <summary>
    /// pdf格式
    /// </summary>
    public class PdfPrintobject : PrintObject
    {
        public PdfPrintobject(ProjectPrintModel printModel, PrintSet printSet) : base(printModel, printSet)
        {
        }

        /// <summary>
        /// The PDF is loaded into the shared PmPdfLibrary instance rather than a field, and
        /// InnerPrint prints whatever that instance holds, so the load must come first with no
        /// other load in between. The library signals success with 1, and any other value gives
        /// false.
        /// </summary>
        protected override bool LoadPrintObject(ProjectPrintModel obj)
        {
            // An explicit FilePath takes priority over the path built from DbPath and CellPath.
            string path = string.IsNullOrEmpty(FilePath) ? ProjectOper.GetDataPath(DbPath, obj.CellPath) : FilePath;
            //检测文件是否存在
            if (System.IO.File.Exists(path))
            {
                //加载pdf文件
                return PmPdfLibrary.Instance.LoadFromFile(path, string.Empty) == 1;
            }
            return false;
        }

        /// <summary>
        /// The last page argument is PageCount minus one, read from the document currently loaded
        /// in the shared instance; only a return of 1 counts as success.
        /// </summary>
        protected override bool InnerPrint()
        {
            //打印
            return PmPdfLibrary.Instance.PrintDocument(PrintSet.Printer, 0, PmPdfLibrary.Instance.PageCount() - 1, 0) == 1;
        }

        protected override void SetPrintSetting(PrintSet setting)
        {

        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// word格式
    /// </summary>
    public class WordPrintObject : PrintObject
    {

        /// <summary>
        /// word服务
        /// </summary>
        private RichEditService _service;

        private ProjectPrintModel projectPrintModel;
        public WordPrintObject(ProjectPrintModel printModel, PrintSet printSet) : base(printModel, printSet)
        {
            projectPrintModel = printModel;
        }

        protected override bool LoadPrintObject(ProjectPrintModel obj)
        {
            string path = string.Empty;
            if (string.IsNullOrEmpty(FilePath))
            {
                path = ProjectOper.GetDataPath(DbPath, obj.CellPath);
            }
            else
            {
                path = FilePath;
            }
            if (File.Exists(path))
            {
                // A new service is created on each successful file check, and its LoadFile result
                // becomes the load result.
                _service = new RichEditService();
                return _service.LoadFile(path);
            }
            return false;
        }

        protected override bool InnerPrint()
        {
            // If no service exists, nothing prints, yet the method still returns true.
            _service?.Print(PrintSet);
            return true;
        }

        protected override void SetPrintSetting(PrintSet setting)
        {

        }

        #region IDisposable Support
        private bool disposedValue = false; // 要检测冗余调用

        /// <summary>
        /// Disposes the service only when called with disposing true, but always drops the
        /// reference and then lets the base mark itself disposed; a second call skips the service
        /// step.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    _service?.Dispose();
                }
                _service = null;
                disposedValue = true;
            }

            base.Dispose(disposing);
        }
        #endregion
    }
}
