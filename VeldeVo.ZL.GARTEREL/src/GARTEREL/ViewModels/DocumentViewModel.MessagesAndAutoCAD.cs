/*
 * Wires the document view model to the MVVM Light messenger and handles the messages it receives:
 * filling safe score summaries, releasing open document browsers, forwarding judge and variable
 * requests, and a CAD drawing workflow. The three CAD messages (open, create, edit) each make a
 * unique folder under the application's "tempimg" directory, place or name a .dwg file there, run
 * CADEdit, and delete the folder in a finally block. CADEdit needs a selected cell and picks a CAD
 * product, either the remembered one or one chosen in a dialog. It screenshots the cell control,
 * launches CAD and shows a mask window over the cell. If the user confirms, it writes a WMF float
 * image into the cell, copies the drawing into the project's "files" folder and records an
 * attachment row. The handlers share cellOper, _curNode, _projectOperation and Config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Bussiness.Message;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Entity.Constant;
using static VeldeVo.ZL.Entity.Constant.Constant;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.Entity;
using DevExpress.Xpf.CodeView;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.Bussiness;
using DevExpress.Utils;
using VeldeVo.ZL.Entity.Entities.Project;
using System.Drawing;
using System.Runtime.InteropServices;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.Bussiness.AutoCADEdit;
using VeldeVo.ZL.GARTEREL.Bussiness.CellDataOper;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.GARTEREL.Pack;
using System.Drawing.Imaging;
using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
using System.IO;
using System.Windows.Media;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Win32;
using VeldeVo.ZL.Service.Configuration.ConfigModel;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using VeldeVo.ZL.DBSqlite.DbContexts;
using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 文档视图模型
    /// </summary>
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        /// <summary>
        /// 通过文件文件初始化文件浏览器
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private IPmDocumentBrowser GetDocumentBrowser(FileType type)
        {
            // ExplainWord and ExplainCell both get the cell browser and ExplainPDF gets the PDF
            // browser; any other FileType throws ArgumentOutOfRangeException.
            switch (type)
            {
                case FileType.ExplainWord:
                    return GetCellBrowser();
                case FileType.ExplainCell:
                    return GetCellBrowser();
                case FileType.ExplainPDF:
                    return GetPdfBrowser();
                default:
                    throw new ArgumentOutOfRangeException(nameof(type), type, null);
            }

        }

        /// <summary>
        /// Each handler is bound to a message type plus a token, so the token picks the handler:
        /// the two JudgeCellMessage and three OpenAutoCADMessage registrations differ only by
        /// token.
        /// </summary>
        public void Register()
        {
            Messenger.Default.Register<LoadDocumentMessage>(this, MessageTokens.LoadDocumentMessageToken, LoadDocument);
            Messenger.Default.Register<SaveCellMessage>(this, MessageTokens.SaveDataMessageToken, SaveCell);
            Messenger.Default.Register<LoadExampleOrExplainMessage>(this, MessageTokens.LoadExampleOrExplainToken, LoadExampleOrExplain);
            Messenger.Default.Register<OriginalMessage>(this, MessageTokens.ShowBuildOriginalMessageToken, ShowBuildOriginalView);
            Messenger.Default.Register<DisposeOpenedFileMessage>(this, MessageTokens.DisposeOpenedFileMessageToken, DisposeFile);
            Messenger.Default.Register<JudgeCellMessage>(this, MessageTokens.JudgeCellOperToken, JudgeCellOper);
            Messenger.Default.Register<JudgeCellMessage>(this, MessageTokens.LearningDataOperToken, CreateLearnData);
            Messenger.Default.Register<string>(this, MessageTokens.VarSetOperToken, VarSetOper);
            Messenger.Default.Register<EditProjectNodeFileMessage>(this, MessageTokens.SaveProjectNodeFileToken, SaveProjectNode);
            Messenger.Default.Register<ConcreteJudgeMessage>(this, MessageTokens.ConcreteJudgeToken, ConcreteJudge);
            Messenger.Default.Register<OpenAutoCADMessage>(this, MessageTokens.OpenAutoCADMessageToken, OpenAutoCAD);
            Messenger.Default.Register<OpenAutoCADMessage>(this, MessageTokens.CreatedAutoCADMessageToken, CreatedAutoCAD);
            Messenger.Default.Register<OpenAutoCADMessage>(this, MessageTokens.EditAutoCADMessageToken, EditAutoCAD);
            Messenger.Default.Register<CapacitySamplingOperMessage>(this, MessageTokens.CapacitySamplingOperToken, CapacitySamplingOperFromMsd);
            Messenger.Default.Register<SafeScoreSummaryMessage>(this, MessageTokens.SafeScoreSummaryOperToken, FillSafeScoreSummary);
            Messenger.Default.Register<string>(this, MessageTokens.DramwerCellImageMessageToken, CreatedDramwerCellImage);
        }

        /// <summary>
        /// Mirrors Register with the same type, token and handler for every entry; a registration
        /// added to Register without a matching line here stays active after Unregister.
        /// </summary>
        public void Unregister()
        {
            Messenger.Default.Unregister<LoadDocumentMessage>(this, MessageTokens.LoadDocumentMessageToken, LoadDocument);
            Messenger.Default.Unregister<SaveCellMessage>(this, MessageTokens.SaveDataMessageToken, SaveCell);
            Messenger.Default.Unregister<LoadExampleOrExplainMessage>(this, MessageTokens.LoadExampleOrExplainToken, LoadExampleOrExplain);
            Messenger.Default.Unregister<OriginalMessage>(this, MessageTokens.ShowBuildOriginalMessageToken, ShowBuildOriginalView);
            Messenger.Default.Unregister<DisposeOpenedFileMessage>(this, MessageTokens.DisposeOpenedFileMessageToken, DisposeFile);
            Messenger.Default.Unregister<JudgeCellMessage>(this, MessageTokens.JudgeCellOperToken, JudgeCellOper);
            Messenger.Default.Unregister<JudgeCellMessage>(this, MessageTokens.LearningDataOperToken, CreateLearnData);
            Messenger.Default.Unregister<string>(this, MessageTokens.VarSetOperToken, VarSetOper);
            Messenger.Default.Unregister<EditProjectNodeFileMessage>(this, MessageTokens.SaveProjectNodeFileToken, SaveProjectNode);
            Messenger.Default.Unregister<ConcreteJudgeMessage>(this, MessageTokens.ConcreteJudgeToken, ConcreteJudge);
            Messenger.Default.Unregister<OpenAutoCADMessage>(this, MessageTokens.OpenAutoCADMessageToken, OpenAutoCAD);
            Messenger.Default.Unregister<OpenAutoCADMessage>(this, MessageTokens.CreatedAutoCADMessageToken, CreatedAutoCAD);
            Messenger.Default.Unregister<OpenAutoCADMessage>(this, MessageTokens.EditAutoCADMessageToken, EditAutoCAD);
            Messenger.Default.Unregister<CapacitySamplingOperMessage>(this, MessageTokens.CapacitySamplingOperToken, CapacitySamplingOperFromMsd);
            Messenger.Default.Unregister<SafeScoreSummaryMessage>(this, MessageTokens.SafeScoreSummaryOperToken, FillSafeScoreSummary);
            Messenger.Default.Unregister<string>(this, MessageTokens.DramwerCellImageMessageToken, CreatedDramwerCellImage);
        }

        /// <summary>
        /// 填充安全等级系数
        /// </summary>
        /// <param name="msg"></param>
        public void FillSafeScoreSummary(SafeScoreSummaryMessage msg)
        {
            // A null or empty score dictionary is skipped without any action.
            if (msg.DicScoresInfo != null && msg.DicScoresInfo.Count > 0)
            {
                // When the message targets the node already open, the scores go through the
                // existing _configOperation so the open document sees them; a null _curNode or a
                // different node takes the else branch instead.
                if (_curNode != null && _curNode.Id == msg.node.Id)
                {
                    _configOperation.FillSummarySafeScore(msg.DicScoresInfo);
                }
                else
                {
                    // Opens the target node's cell file by its project database file and cell
                    // path, so the node does not have to be the one displayed.
                    ICellOper cellOper = CellOperFactory.GetCellOper(msg.node.ProjectMge.DbFile, msg.node.CellPath);
                    CellConfigOperation operation = new CellConfigOperation(cellOper.PmPack, msg.node.DataId.ToString());
                    operation.FillSummarySafeScore(msg.DicScoresInfo);
                    // Save runs before Dispose so the filled scores reach the cell file before the
                    // configuration operation is released.
                    cellOper.Save();
                    operation.Dispose();
                }
            }
        }

        /// <summary>
        /// 释放文件
        /// </summary>
        public void DisposeFile(DisposeOpenedFileMessage msg)
        {
            // The content control is reset before the browsers are disposed; null-conditional
            // calls let browsers that were never created pass, and the fields are cleared so
            // disposed instances are not kept or disposed again.
            InitializationContentControl();
            _cellBrowser?.Dispose();
            _wordBrowser?.Dispose();
            _exampleCellBrowser?.Dispose();
            _explainWordBrowser?.Dispose();
            _cellBrowser = null;
            _wordBrowser = null;
            _exampleCellBrowser = null;
            _explainWordBrowser = null;
        }

        /// <summary>
        /// 计算明细
        /// </summary>
        /// <param name="message"></param>
        public void JudgeCellOper(JudgeCellMessage message)
        {
            // Delegates to the cell judge operation, passing the message through unchanged.
            _cellJudgeOper.JudgeCellOper(message, true);
        }

        /// <summary>
        /// 设置变量
        /// </summary>
        /// <param name="msg"></param>
        private void VarSetOper(string msg)
        {
            _cellLearningDataOper.ShowSetVarconfigView();
        }

        /// <summary>
        /// 打开Cad
        /// </summary>
        /// <param name="mes"></param>
        private void OpenAutoCAD(OpenAutoCADMessage mes)
        {
            // A fresh GUID folder per call keeps repeated or overlapping CAD sessions from sharing
            // temp files.
            string tmpPaths = Path.Combine(FileHelper.GetAppPath(),"tempimg", Guid.NewGuid().ToString());
            // Nothing happens unless the file returned by FileHelper.GetFileByExt exists.
            string fileName = FileHelper.GetFileByExt("jpg", "tmp2_0", null);
            if (File.Exists(fileName))
            {
                // The folder is created only once the source is known to exist; the finally block
                // removes it with everything CADEdit wrote there, such as the screenshot and WMF.
                Directory.CreateDirectory(tmpPaths);
                try
                {
                    // The source is copied under a new GUID name with a .dwg extension, so CAD
                    // works on a copy and never on the source.
                    string tmpFile = Path.Combine(tmpPaths, Guid.NewGuid().ToString()) + ".dwg";
                    File.Copy(fileName, tmpFile, true);
                    CADEdit(tmpPaths, tmpFile, EditCADType.Open);
                }
                finally
                {
                    if (Directory.Exists(tmpPaths))
                    {
                        FileHelper.DeleteDirectoryAll(tmpPaths);
                    }
                }
            }
        }

        /// <summary>
        /// 创建Cad
        /// </summary>
        /// <param name="obj"></param>
        private void CreatedAutoCAD(OpenAutoCADMessage obj)
        {
            // No source file exists for a new drawing; CADEdit skips its existence check for
            // EditCADType.New and the path is handed to CAD to create.
            string tmpPaths = Path.Combine(FileHelper.GetAppPath(),"tempimg", Guid.NewGuid().ToString());
            string newDwg = Path.Combine(tmpPaths, Guid.NewGuid().ToString()) + ".dwg";
            try
            {
                Directory.CreateDirectory(tmpPaths);
                CADEdit(tmpPaths, newDwg, EditCADType.New);
            }
            finally
            {
                if (Directory.Exists(tmpPaths))
                {
                    FileHelper.DeleteDirectoryAll(tmpPaths);
                }
            }
        }

        /// <summary>
        /// 编辑浮动图CAD
        /// </summary>
        /// <param name="obj"></param>
        private void EditAutoCAD(OpenAutoCADMessage obj)
        {
            // The float file name comes from the cell's currently selected float image and is
            // resolved inside the "files" folder beside the project database file.
            string floagFile = cellOper.GetCurSelectedFloatFile();
            string tmpPaths = Path.Combine(FileHelper.GetAppPath(), "tempimg", Guid.NewGuid().ToString());
            string floagOldPath = Path.Combine(Path.GetDirectoryName(_projectOperation.ProjectMge.DbFile), "files", floagFile);
            if (File.Exists(floagOldPath))
            {
                Directory.CreateDirectory(tmpPaths);
                try
                {
                    // The copy keeps the original file name because CADEdit's Edit branch reuses
                    // that name to overwrite the stored drawing and rebuild the same attachment
                    // id.
                    string tmpFile = Path.Combine(tmpPaths, floagFile);
                    File.Copy(floagOldPath, tmpFile, true);
                    CADEdit(tmpPaths, tmpFile, EditCADType.Edit);
                }
                finally
                {
                    if (Directory.Exists(tmpPaths))
                    {
                        FileHelper.DeleteDirectoryAll(tmpPaths);
                    }
                }
            }
        }

        #region DRAMWERCADIMG

        /// <summary>
        /// CAD编辑
        /// </summary>
        /// <param name="tempPath"></param>
        /// <param name="dwgFile"></param>
        /// <param name="type"></param>
        private void CADEdit(string tempPath, string dwgFile, EditCADType type)
        {
            // Open and Edit need the copied drawing on disk; New is exempt because its file does
            // not exist yet.
            if (type != EditCADType.New && !File.Exists(dwgFile))
            {
                return;
            }
            // A selected cell position is required; with none the user gets the prompt in the else
            // branch and nothing else runs.
            var cell = cellOper.GetSelectedPosition();
            if (cell != null)
            {
                // A new config is built on each call, loaded from the user ini file when present
                // and from system defaults otherwise.
                Config = new CADSetConfig();
                if (File.Exists(Variable.UserConfigIniFile))
                {
                    Config.SetConfigData();
                }
                else
                {
                    Config.InitSystemConfig();
                }

                // historyStrings keeps only registry entries that also have a known install
                // location, so every name offered or accepted below can be used as a
                // LocationStrings key.
                List<string> historyStrings = new List<string>();
                AutoCADHelper autoCADHelper = new AutoCADHelper();
                List<string> allStrings = autoCADHelper.GetRegistryDic();
                // If the registry lookup returns null, the method ends silently with no message.
                if (allStrings != null)
                {
                    foreach (var allString in allStrings)
                    {
                        if (autoCADHelper.LocationStrings.ContainsKey(allString))
                        {
                            historyStrings.Add(allString);
                        }
                    }

                    // selected means the product came from the remembered config; noCad true means
                    // carry on with CAD. Remembered and installed gives true/true and skips the
                    // dialog; remembered but missing gives true/false and the warning below; no
                    // memory and a cancelled dialog gives false/false and nothing happens.
                    bool selected = false;
                    bool noCad = true;
                    string sIndex = Config.CadOleId;
                    if (Config.RememberOpenCAD)
                    {
                        selected = true;
                        if (!historyStrings.Contains(sIndex))
                        {
                            noCad = false;
                        }
                    }
                    if (!selected)
                    {
                        // The dialog lists only installed products; the choice is saved only when
                        // it is non-empty and the remember option is ticked.
                        AutoCADListView view = WindowsLoadManager.CreateWindow<AutoCADListView>();
                        view.ViewModel.ProductNameList.AddRange(historyStrings);
                        var bo = view.ShowDialog();
                        if (bo == true)
                        {
                            sIndex = view.ViewModel.SelectProductName;
                            // Confirming with an empty selection leaves noCad true, so the
                            // screenshot below is still taken, but the empty name stops the CAD
                            // launch.
                            if (!string.IsNullOrEmpty(sIndex) && view.ViewModel.IsRemCAD)
                            {
                                SaveConfig(view.ViewModel.IsRemCAD, sIndex);
                            }
                        }
                        else
                        {
                            noCad = false;
                        }
                    }
                    if (noCad)
                    {
                        // The cell control's window rectangle is in screen coordinates, e.g. Left
                        // 100 and Right 900 give a width of 800, and the screenshot and mask
                        // window use the same origin and size.
                        Rect rect = new Rect();
                        User32.GetWindowRect(cellOper.PmCell.CellHandle, ref rect);
                        int screenX = rect.Left;
                        int screenY = rect.Top;
                        int width = rect.Right - rect.Left;
                        int height = rect.Bottom - rect.Top;
                        Bitmap img = new Bitmap(width, height);
                        string tempFile = Path.Combine(tempPath, Guid.NewGuid().ToString()) + ".bmp";
                        using (Graphics g = Graphics.FromImage(img))
                        {
                            g.CopyFromScreen(screenX, screenY, 0, 0, new Size(width, height));
                            // A darkened copy of the screenshot (brightness -100) is saved as a
                            // .bmp in the temp folder and later used as the mask background.
                            Bitmap bitmap = ImageOper.ChangeBrightness(img, -100);
                            bitmap.Save(tempFile);
                            bitmap.Dispose();
                        }
                        string cadSelectedProduceName = sIndex;
                        if (!string.IsNullOrEmpty(cadSelectedProduceName))
                        {
                            // -1 marks failure; only a result above -1 from the CAD launch
                            // continues to the mask window.
                            int paththis = -1;
                            // The waiting view covers the CAD start-up, and the finally block
                            // closes it even if the launch throws.
                            DXSplashScreen.WaitingView.Show($"用户选择的CAD名称：{cadSelectedProduceName}");
                            try
                            {
                                if (type == EditCADType.New)
                                {
                                    // New creates the drawing at dwgFile and Open/Edit open the
                                    // existing copy, both with the install location of the chosen
                                    // product.
                                    paththis = autoCADHelper.OnNewDwg(dwgFile, autoCADHelper.LocationStrings[cadSelectedProduceName]);
                                }
                                else
                                {
                                    paththis = autoCADHelper.OnOpenDwg(dwgFile, autoCADHelper.LocationStrings[cadSelectedProduceName]);
                                }
                            }
                            finally
                            {
                                DXSplashScreen.WaitingView.Close();
                            }

                            if (paththis > -1)
                            {
                                // The mask window sits exactly over the cell control with the
                                // darkened screenshot stretched to fill it, so the user sees the
                                // cell while working with CAD.
                                ImageBrush brush = new ImageBrush();
                                brush.ImageSource = ImageOper.GetImage(tempFile);
                                brush.Stretch = Stretch.Fill;
                                Rectangle cellScreenRect = cellOper.GetCellRect(cell);
                                LoadAutoCADMaskView maskView = WindowsLoadManager.CreateWindow<LoadAutoCADMaskView>();
                                maskView.Background = brush;
                                maskView.Height = height;
                                maskView.Width = width;
                                maskView.Top = screenY;
                                maskView.Left = screenX;
                                maskView.ViewModel.ImageFormsHostChild = maskView.ImageFormsHost.Child;
                                // The mask view model gets the cell's screen rectangle, the CAD
                                // helper and the temp folder, which it uses to produce Img and
                                // PicRect.
                                maskView.ViewModel.LoadData(cellScreenRect, autoCADHelper, tempPath);
                                var resbo = maskView.ShowDialog();
                                // Cancelling the mask, or confirming with no image, closes CAD and
                                // nothing is written to the cell or the project.
                                if (resbo == true)
                                {
                                    string temp = Path.Combine(tempPath, Guid.NewGuid().ToString()) + ".wmf";
                                    if (maskView.ViewModel.Img != null)
                                    {
                                        // The WMF is built from the picture rectangle relative to
                                        // the cell rectangle and written inside the temp folder,
                                        // so the finally cleanup removes it afterwards.
                                        ImageOper.CreatedInsertWmf(maskView.ViewModel.PicRect, cellScreenRect,
                                            maskView.ViewModel.Img, temp);
                                        if (File.Exists(temp))
                                        {
                                            // New and Open store the drawing under a fresh GUID
                                            // name such as "abc.dwg"; Edit keeps the original file
                                            // name so the stored drawing is overwritten and the
                                            // attachment id stays the same.
                                            string guidName = Guid.NewGuid().ToString();
                                            string tempDwgFile = guidName + ".dwg";
                                            if (type == EditCADType.Edit)
                                            {
                                                guidName = Path.GetFileNameWithoutExtension(dwgFile);
                                                tempDwgFile = Path.GetFileName(dwgFile);
                                            }

                                            // The cell receives the float image together with the
                                            // drawing's file name, and the drawing is copied and
                                            // recorded only when this returns above -1.
                                            if (cellOper.SetCellFloatImageCAD(temp, tempDwgFile) > -1)
                                            {
                                                // 如果已经收图像转换了。能够保存了。则保存dwg文件
                                                autoCADHelper.OnCloseCad();
                                                // CAD is closed before this copy, so the file copied
                                                // into the project's "files" folder is the drawing
                                                // left after the CAD session ends.
                                                string dwgNewFile = Path.Combine(Path.GetDirectoryName(_projectOperation.ProjectMge.DbFile), "files", tempDwgFile);
                                                File.Copy(dwgFile, dwgNewFile, true);
                                                // The id is DataId, the drawing name and the
                                                // attachment type joined by dashes, e.g. DataId 15
                                                // and name "abc" give "15-abc-2"; AttachType 2
                                                // matches the suffix.
                                                string attachId = _curNode.DataId + "-" + guidName + "-" + 2;
                                                DbProjectDataAttach projectAttach = new DbProjectDataAttach()
                                                {
                                                    Id = attachId,
                                                    DataId = _curNode.DataId.ToString(),
                                                    AttachType = 2,
                                                    UpdateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")
                                                };
                                                var projectAttachMge = _projectOperation.ProjectMge.DataAttachMge;
                                                // An edited drawing keeps its name and therefore its
                                                // id, so it finds its earlier row and takes the
                                                // Update path; new drawings get a new id and are
                                                // added.
                                                var existAttach = projectAttachMge.Get(p => p.Id == attachId).FirstOrDefault();
                                                if (existAttach == null)
                                                {
                                                    ((ITableOperationBase<string, DbProjectDataAttach>)_projectOperation.ProjectMge.DataAttachMge).Add(projectAttach);
                                                }
                                                else
                                                {
                                                    ((ITableOperationBase<string, DbProjectDataAttach>)_projectOperation.ProjectMge.DataAttachMge).Update(projectAttach);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Confirming without an image still closes CAD.
                                        autoCADHelper.OnCloseCad();
                                    }
                                }
                                else
                                {
                                    autoCADHelper.OnCloseCad();
                                }
                            }
                        }
                    }
                    else if (selected)
                    {
                        // Shown only when the remembered product is no longer among the installed
                        // ones.
                        PmShowBox.ShowConfirmBox(MessageBoxType.OK, $"无法打开历史打开版本，请选择其他CAD版本");
                    }
                }
            }
            else
            {
                // Shown when no cell is selected, before any CAD product is looked up.
                PmShowBox.ShowConfirmBox(MessageBoxType.Message, "请选择要写入CAD的单元格");
            }
        }
        #endregion

        /// <summary>
        /// 保存用户配置
        /// </summary>
        /// <param name="isRemCAD"></param>
        /// <param name="cadOleId"></param>
        private void SaveConfig(bool isRemCAD, string cadOleId)
        {
            // The flag and product id are written into Config and then persisted through
            // SaveConfigData; a later CADEdit reads RememberOpenCAD and CadOleId from its new
            // config to decide whether to skip the dialog.
            Config.RememberOpenCAD = isRemCAD;
            Config.CadOleId = cadOleId;
            Config.SaveConfigData();
        }
    }
}
