/*
 * Handles the document area of the main view model: it saves the open cell document, loads another
 * one, captures the cell control for a drawing dialog, and writes edited values back into cells.
 * LoadDocument and SaveCell both call SaveCurrentCell first. SaveCurrentCell reads the
 * ContentControlTag stored in ContentControl.Tag to decide whether anything needs saving. For
 * calculation-book nodes it rebuilds the JSON CellData field with GetNewCellData before the
 * browser saves, then records a cloud sync update. Each long step shows a wait message on
 * MainViewWaitMessageToken and hides it in a finally block. The shared state is cellOper,
 * _curNode, _projectOperation and ContentControl.
 */
using DevExpress.Xpf.Core;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.AutoCADEdit;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Cell.WinCell.Base;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.DBSqlite.DbHelper;
using VeldeVo.ZL.Entity.Entities.CellConfig;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.Library.IO;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Pack.ConfigOper;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Model;
using VeldeVo.ZL.Service.TreeListOper;
using VeldeVo.ZL.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Collections.ObjectModel;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Objects.Convert;
using CommonServiceLocator;
using VeldeVo.ZL.DBSqlite.DbContexts.Project;
using System.Linq.Expressions;
using ProjectOper = VeldeVo.ZL.GARTEREL.Pack.ProjectOper;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {
        /// <summary>
        /// 创建拖拽图片
        /// </summary>
        private void CreatedDramwerCellImage(string msg)
        {
            //获取拖拽图标
            CellSign cellSign = cellOper.GetSelectedPosition();
            // A null position means no cell is selected, so the else branch only shows the error
            // box.
            if (cellSign != null)
            {
                //创建文件目录
                string tmpPath = Path.Combine(FileHelper.GetAppPath(), "tmp", Guid.NewGuid().ToString());
                // Each call gets its own GUID-named temp folder, so calls never share files. The
                // finally block deletes it after SetCellImage has run, whether the dialog was
                // accepted, cancelled or threw.
                Directory.CreateDirectory(tmpPath);
                try
                {
                    //获取单元格截图
                    VeldeVo.ZL.Win32.Rect rect = new VeldeVo.ZL.Win32.Rect();
                    // GetWindowRect returns the control window's screen rectangle in physical
                    // pixels. For example, Left=100 and Right=900 give w=800.
                    User32.GetWindowRect(cellOper.PmCell.CellHandle, ref rect);
                    int x = rect.Left, y = rect.Top;
                    int w = rect.Right - rect.Left, h = rect.Bottom - rect.Top;
                    Bitmap bitmap = new Bitmap(w, h);
                    string imagePath = Path.Combine(tmpPath, Guid.NewGuid().ToString()) + ".jpg";
                    using (Graphics g = Graphics.FromImage(bitmap))
                    {
                        // CopyFromScreen copies whatever is visible at that screen rectangle, so
                        // any window lying over the cell control also appears in the capture.
                        g.CopyFromScreen(x, y, 0, 0, new System.Drawing.Size(w, h));
                        //设置图片明度
                        Bitmap newBitmap = ImageOper.ChangeBrightness(bitmap, -100);
                        newBitmap.Save(imagePath);
                        newBitmap.Dispose();
                    }
                    ImageBrush imgBrush = new ImageBrush();
                    // The brush image is read back from the saved file, which is why the file must
                    // exist until the dialog closes.
                    imgBrush.ImageSource = ImageOper.GetImage(imagePath);
                    imgBrush.Stretch = Stretch.Fill;
                    //获取单元格在屏幕上的值
                    Rectangle r1 = cellOper.GetCellRect(cellSign);
                    System.Drawing.Point p = new System.Drawing.Point(r1.Left, r1.Top);
                    User32.ClientToScreen(cellOper.PmCell.CellHandle, ref p);
                    Rectangle r2 = Rectangle.FromLTRB(p.X, p.Y, p.X + (r1.Right - r1.Left), p.Y + (r1.Bottom - r1.Top));
                    //创建矩形绘制窗体
                    CellImageDrawerView win = WindowsLoadManager.CreateWindow<CellImageDrawerView>();
                    win.Background = imgBrush;
                    double sx, sy;
                    // WPF sizes use 1/96-inch units, so pixel values are scaled by 96/DPI. At 144
                    // DPI, sx is 0.667 and an 800-pixel width becomes about 533 units.
                    using (Graphics sg = Graphics.FromHwnd(IntPtr.Zero))
                    {
                        sx = 96.0 / sg.DpiX;
                        sy = 96.0 / sg.DpiY;
                    }
                    // Size and position are scaled the same way, so the dialog sits exactly over
                    // the captured control.
                    win.Height = h * sy;
                    win.Width = w * sx;
                    win.Top = y * sy;
                    win.Left = x * sx;
                    // The dialog's view model receives the view and its hosted controls before
                    // LoadData, which uses them.
                    win.ViewModel.View = win;
                    win.ViewModel.ImageFormsHostChild = win.ImageFormsHost.Child;
                    win.ViewModel.BoxEditSettings = win.BoxEditSettings;
                    string exportPicturePath = Path.Combine(tmpPath, "cell.png");
                    // LoadData receives the unscaled pixel size, the cell's screen rectangle and
                    // the path where the accepted result is expected as cell.png.
                    win.ViewModel.LoadData(w, h, r2, exportPicturePath);
                    // Only a true dialog result applies the exported image to the selected cell.
                    // Cancel or close leaves the cell unchanged.
                    if (win.ShowDialog() == true)
                    {
                        cellOper.SetCellImage(exportPicturePath, cellSign);
                    }
                }
                finally
                {
                    // This checks that the folder still exists before deleting, so the finally
                    // block works even if the folder is already gone.
                    if (Directory.Exists(tmpPath))
                        FileHelper.DeleteDirectoryAll(tmpPath);
                }
            }
            else
            {
                // This runs when no cell position is selected.
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "请选择要绘制矩形框的单元格！");
            }
        }

        /// <summary>
        /// 加载范例或说明
        /// </summary>
        public void LoadExampleOrExplain(LoadExampleOrExplainMessage msg)
        {
            string message = msg.fileType == FileType.范例 ? "正在加载文档范例,请稍候..." : "正在加载文档说明,请稍候...";
            Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() =>
            {
            }));
        }

        /// <summary>
        /// 加载文档
        /// </summary>
        /// <param name="msg"></param>
        private void LoadDocument(LoadDocumentMessage msg)
        {
            // A null message is ignored without saving or loading anything.
            if (msg != null)
            {
                // The open document is saved before switching. If SaveCurrentCell returns false,
                // an error is shown and both _curNode and the shown document stay unchanged.
                if (!SaveCurrentCell())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, "保存文档出错，请稍后重试！");
                    return;
                }
                // The setting is read once, so the wait text and both example-message checks use
                // the same value.
                bool IsDisplayExplainWindow = EditRibbonPageViewModel.IsDisplayExplainWindow;
                // A node with an empty DataId has no cell data. The container width is reset and
                // the example list is cleared, but no file is loaded and no wait message is shown.
                if (msg.Node.DataId == Guid.Empty)//爲空的gid
                {
                    _curNode = msg.Node;
                    //這個消息文檔欄位的大小，說明寬度
                    Messenger.Default.Send(new SetExampleContainerWidthMessage()
                    {
                        Width = "214,*",
                        IsDisplayProjectTree = MainViewModel.IsDisplayProjectTreeContainer
                    }, Constant.MessageTokens.SetConatinerWidthMessageToken);
                    // InitializationContentControl is called before the example list is reset.
                    InitializationContentControl();
                    //初始化范例界面的参数
                    ExampleListViewModel exampleListVM = ((FrameworkElement)SingleExampleListWin.GetInstance()).DataContext as ExampleListViewModel;
                    if (exampleListVM != null)
                    {
                        // The null-conditional on ExampleList means a list that was never created
                        // is skipped rather than cleared.
                        exampleListVM.ExampleList?.Clear();
                        exampleListVM.CurrentProjectNode = null;
                        exampleListVM.CurrentTemplateNode = null;
                        exampleListVM.CurrentTemplateId = Guid.Empty;
                        exampleListVM.CurrentItem = null;
                    }
                    // The example panel is notified only if the message asks for it or the explain
                    // window is shown. The notification carries a template node only for design
                    // mode with a TemplateTreeNode; otherwise it is sent with default values.
                    if (msg.IsChangeDocumentLoadExample || IsDisplayExplainWindow)
                    {
                        ChangeDocumentLoadExampleMessage changeDocumentLoadExampleMessage = new ChangeDocumentLoadExampleMessage();
                        if (msg.Mode == DocumentEditMode.模板设计)
                        {
                            if (msg.Node is TemplateTreeNode)
                            {
                                changeDocumentLoadExampleMessage.CurrentTemplateNode = msg.Node as TemplateTreeNode;
                                changeDocumentLoadExampleMessage.Mode = DocumentEditMode.模板设计;
                            }
                        }
                        Messenger.Default.Send(changeDocumentLoadExampleMessage, Constant.MessageTokens.ChangeDocumentLoadExampleMessageToken);
                    }
                    return;
                }
                // _curNode is set before loading, so it already points to the new node if LoadCell
                // throws.
                _curNode = msg.Node;
                // The wait text depends on the explain-window setting. The finally block below
                // hides the message even when loading fails.
                Messenger.Default.Send(new WaitViewMessage()
                { Message = IsDisplayExplainWindow ? "注意:正在加载要加载范例和说明。。。" : "请稍等，正在加载文档数据，文档加载完成后可正常编辑。", Visible = true },
                   Constant.MessageTokens.MainViewWaitMessageToken);
                try
                {
                    ChangeDocumentLoadExampleMessage changeDocumentLoadExampleMessage = new ChangeDocumentLoadExampleMessage();
                    ContentControlTag contentControlTag = new ContentControlTag() { Node = msg.Node, Mode = msg.Mode };
                    // The branch is chosen by mode and node type. Design mode with a
                    // TemplateTreeNode uses the template's DbFile. Design mode with a
                    // ProjectTreeNode, and 校审 mode with a ProjectTreeNode, use the project's
                    // DbFile. Any other combination loads nothing.
                    if (msg.Mode == DocumentEditMode.模板设计 && msg.Node is TemplateTreeNode)
                    {
                        //加载模板
                        string dbPath = ProjectOper.GetDataPath(
                            (msg.Node as TemplateTreeNode).TemplateMge.DbFile, 
                            msg.Node.CellPath);
                        // In every branch, the path comes from GetDataPath with the owner's DbFile
                        // and the node's CellPath. The tag holding the node and mode goes to
                        // LoadCell.
                        LoadCell(dbPath, contentControlTag);
                        // Only this branch fills in the example message. The project branches send
                        // it with default properties.
                        changeDocumentLoadExampleMessage.CurrentTemplateNode = msg.Node as TemplateTreeNode;
                        changeDocumentLoadExampleMessage.Mode = DocumentEditMode.模板设计;
                    }
                    else
                    if (msg.Mode == DocumentEditMode.模板设计 && msg.Node is ProjectTreeNode)
                    {
                        //加载文档
                        string dbPath = ProjectOper.GetDataPath(
                            (msg.Node as ProjectTreeNode).ProjectMge.DbFile, 
                            msg.Node.CellPath);
                        LoadCell(dbPath, contentControlTag);
                    }
                    else
                    if (msg.Mode == DocumentEditMode.校审)
                    {
                        if (msg.Node is ProjectTreeNode)
                        {
                            string dbPath = ProjectOper.GetDataPath(
                                (msg.Node as ProjectTreeNode).ProjectMge.DbFile, 
                                msg.Node.CellPath);
                            LoadCell(dbPath, contentControlTag);
                        }
                    }
                    // The example message is sent after loading finishes, and only under the same
                    // condition as the empty-node branch.
                    if (msg.IsChangeDocumentLoadExample || IsDisplayExplainWindow)
                    {
                        Messenger.Default.Send(changeDocumentLoadExampleMessage, Constant.MessageTokens.ChangeDocumentLoadExampleMessageToken);
                    }
                }
                finally
                {
                    // This hides the wait view whatever the outcome of the load.
                    Messenger.Default.Send(new WaitViewMessage()
                    { Message = string.Empty, Visible = false }, Constant.MessageTokens.MainViewWaitMessageToken);
                }
            }
        }

        /// <summary>
        /// 保存当前的表格文档
        /// </summary>
        private bool SaveCurrentCell()
        {
            // A missing tag means no document is shown, so the method reports success without
            // saving.
            ContentControlTag contentControlTag = ContentControl.Tag as ContentControlTag;
            if (contentControlTag != null)
            {
                // True means either "saved" or "nothing to save". Template modes, a missing
                // browser, a read-only browser and a deleted node all return true, so callers go
                // on without an error.
                if (contentControlTag.Mode == DocumentEditMode.模板查看 || contentControlTag.Mode == DocumentEditMode.模板设计)
                    return true;
                IPmDocumentBrowser documentBrowser = GetDocumentBrowser(ContentControl);
                if (documentBrowser == null)
                    return true;
                if (documentBrowser.ReadOnly)
                    return true;
                //添加判断文档是否为已删除的文档，如果是不执行保存操作并且返回真
                if (!_projectOperation.ProjectMge.NodesMge.RecordExists(contentControlTag.Node.Id.ToString()))
                {
                    return true;
                }
                // The wait message is shown only when a real save will happen. The finally block
                // hides it.
                Messenger.Default.Send(
                    new WaitViewMessage() { Message = "请稍等，正在保存文档数据。", Visible = true },
                    Constant.MessageTokens.MainViewWaitMessageToken);
                try
                {
                    //处理计算书调整页数CellData字段问题
                    DbProjectDatas projectDatas = null;
                    bool cellDataAdjustOption = false;
                    // The CellData adjustment applies only to a PmCellViewer showing a
                    // calculation-book node. Other documents go straight to Save.
                    if (documentBrowser.BrowserType == BrowserType.PmCellViewer && contentControlTag.Node.TypeId == Functions.GetCldNodeType((byte)NodeType.计算书))
                    {
                        projectDatas = _projectOperation?.ProjectMge.DatasMge.Get(contentControlTag.Node.DataId.ToString());
                        if (projectDatas != null)
                        {
                            ICellOper cellOper = (documentBrowser as PmCellViewer)?.CellOper;
                            // OpenCellConfig is called before CellConfig is read, so
                            // GetNewCellData works on the loaded configuration.
                            cellOper.PmPack.OpenCellConfig();
                            // The stored CellData JSON is merged with the current cell texts. The
                            // result is kept in memory and written only after a successful save.
                            projectDatas.CellData = DocumentViewModel.GetNewCellData(cellOper, cellOper.PmPack.CellConfig, projectDatas?.CellData);
                            cellDataAdjustOption = true;
                        }
                    }
                    //保存
                    bool result = documentBrowser.Save();
                    if (result && documentBrowser.BrowserType == BrowserType.PmCellViewer)
                    {
                        if (cellDataAdjustOption)
                        {
                            // The recomputed CellData reaches the database only when the
                            // adjustment ran and the save succeeded.
                            _projectOperation.ProjectMge.DatasMge.Update(projectDatas);
                        }
                        // The sync key is the WEB_BOOK suffix followed by the node's DataId GUID
                        // string.
                        string cellUid = $"{ZLConstant.SyncData_Suffix.WEB_BOOK}{contentControlTag.Node.DataId}";
                        string dataId = contentControlTag.Node.DataId.ToString();
                        if (_projectOperation != null)
                        {
                            // An update is recorded in the sync table only for cloud projects
                            // whose data record still exists.
                            if (_projectOperation?.ProjectMge != null && _projectOperation.ProjectMge.PackInfoMge.IsCloudProject() && _projectOperation.ProjectMge.DatasMge.RecordExists(dataId))
                            {
                                _projectOperation.ProjectMge.SyncDataMge.SetUpdateOper(cellUid, SyncDataConstant.CldElementType.UPDATE_ELEMENT);
                            }
                        }

                    }
                    // A false result makes LoadDocument cancel the switch, and makes SaveCell show
                    // its error box.
                    return result;
                }
                finally
                {
                    Messenger.Default.Send(
                        new WaitViewMessage() { Message = string.Empty, Visible = false },
                        Constant.MessageTokens.MainViewWaitMessageToken);
                }

            }
            else
            {
                // This runs when ContentControl.Tag holds no ContentControlTag.
                return true;
            }
        }

        /// <summary>
        /// 根据单元格配置与单元格操作类获取配置项的最新值
        /// </summary>
        public static string GetNewCellData(ICellOper cellOper, CellConfigDbHelper cellConfig,string cellData)
        {
            // A null CellData string, or JSON that deserializes to null, starts from an empty
            // list. Entries whose ConfigName is not one of the four below are kept as they are.
            List<CellDataConfig> cellDataConfig =  cellData == null ? new List<CellDataConfig>() : (Converter<List<CellDataConfig>>.JsonDeserialize(cellData)??new List<CellDataConfig>());
            // If cellOper or cellConfig is null, the parsed list is serialized back with no
            // changes.
            if (cellOper != null && cellConfig != null)
            {
                // Four pre-configured items are looked up by ItemName. A missing item passes null
                // CellSigns to GetFirstPreCellPos.
                List<DbPreConfig> preConfigs = cellConfig?.GetPreConfigs()?.ToList();
                if (preConfigs != null)
                {
                    var db3Config = preConfigs.FirstOrDefault(a => a.ItemName == "3dh");
                    var db8Config = preConfigs.FirstOrDefault(a => a.ItemName == "8dh");
                    var qdhzhConfig = preConfigs.FirstOrDefault(a => a.ItemName == "qdhzh");
                    var zdhzyConfig = preConfigs.FirstOrDefault(a => a.ItemName == "zdhzy");
                    CellSign firstPosDb3 = Functions.GetFirstPreCellPos(cellOper.PmCell, db3Config?.CellSigns);
                    CellSign firstPosDb8 = Functions.GetFirstPreCellPos(cellOper.PmCell, db8Config?.CellSigns);
                    CellSign firstPosQdhzh = Functions.GetFirstPreCellPos(cellOper.PmCell, qdhzhConfig?.CellSigns);
                    CellSign firstPosZdhzy = Functions.GetFirstPreCellPos(cellOper.PmCell, zdhzyConfig?.CellSigns);
                    // A missing position gives empty text, so that entry's content becomes empty
                    // rather than keeping its old value.
                    string db3Text = firstPosDb3 != null ? cellOper.PmCell.GetCellString(firstPosDb3) : string.Empty;
                    string db8Text = firstPosDb8 != null ? cellOper.PmCell.GetCellString(firstPosDb8) : string.Empty;
                    string qdhzhText = firstPosQdhzh != null ? cellOper.PmCell.GetCellString(firstPosQdhzh) : string.Empty;
                    string zdhzyText = firstPosZdhzy != null ? cellOper.PmCell.GetCellString(firstPosZdhzy) : string.Empty;
                    // Each of the four names is updated in place if present, or appended
                    // otherwise, so repeated saves do not add duplicates. For example, an existing
                    // entry with content "1" whose cell now reads "2" becomes "2", and absent
                    // names are added with their current text.
                    CellDataConfig db3Adjust = cellDataConfig.FirstOrDefault(t=>t.ConfigName == SyncElementType.渣土场坝3地方);
                    if (db3Adjust == null)
                    {
                        cellDataConfig.Add(new CellDataConfig()
                        {
                            ConfigName = SyncElementType.渣土场坝3地方,
                            Content = db3Text
                        });
                    }
                    else
                    {
                        db3Adjust.Content = db3Text;
                    }
                    // This uses the same update-or-append step for the second name.
                    CellDataConfig db8Adjust = cellDataConfig.FirstOrDefault(t => t.ConfigName == SyncElementType.渣土场坝8地方);
                    if (db8Adjust == null)
                    {
                        cellDataConfig.Add(new CellDataConfig()
                        {
                            ConfigName = SyncElementType.渣土场坝8地方,
                            Content = db8Text
                        });
                    }
                    else
                    {
                        db8Adjust.Content = db8Text;
                    }
                    // This uses the same update-or-append step for the third name.
                    CellDataConfig qdhzhAdjust = cellDataConfig.FirstOrDefault(t => t.ConfigName == SyncElementType.渣土场前端汇质汇
);
                    if (qdhzhAdjust == null)
                    {
                        cellDataConfig.Add(new CellDataConfig()
                        {
                            ConfigName = SyncElementType.渣土场前端汇质汇
,
                            Content = qdhzhText
                        });
                    }
                    else
                    {
                        qdhzhAdjust.Content = qdhzhText;
                    }
                    // This uses the same update-or-append step for the fourth name.
                    CellDataConfig zdhzyAdjust = cellDataConfig.FirstOrDefault(t => t.ConfigName == SyncElementType.渣土场坝后端汇质雨量
);
                    if (zdhzyAdjust == null)
                    {
                        cellDataConfig.Add(new CellDataConfig()
                        {
                            ConfigName = SyncElementType.渣土场坝后端汇质雨量
,
                            Content = zdhzyText
                        });
                    }
                    else
                    {
                        zdhzyAdjust.Content = zdhzyText;
                    }
                }
            }
            // The merged list is returned as JSON for the CellData field.
            return Converter<List<CellDataConfig>>.JsonSerialize(cellDataConfig);
        }

        /// <summary>
        /// 保存单元格
        /// </summary>
        private void SaveCell(SaveCellMessage msg)
        {
            // SaveCell only shows an error when the save fails. A successful or skipped save is
            // silent.
            if (!SaveCurrentCell())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, "保存文档出错，请稍后重试！");
            }
        }

        /// <summary>
        /// 同步偏移量
        /// </summary>
        /// <param name="oldList">偏移量修改前的集合</param>
        /// <param name="newList">偏移量修改后的集合</param>
        private void SynActoffect(List<BuildOriginalViewDto> oldList, ObservableCollection<BuildOriginalViewDto> newList)
        {
            // The lists are paired by index, so newList[i] is treated as the edited form of
            // oldList[i]. Only entries whose offset changed and that allow modification are
            // written.
            for (int i=0;i< oldList.Count;i++)
            {
                if (oldList[i].ActOffset!= newList[i].ActOffset && oldList[i].IsAllowModify)
                {
                    // The same column and row are passed as start and end, so one cell on ActSheet
                    // gets the new offset as text.
                    cellOper.SetCellString(newList[i].ActCellColoum, newList[i].ActCellRow, newList[i].ActCellColoum, newList[i].ActCellRow, newList[i].ActSheet, newList[i].ActOffset.ToString());
                }
            }
        }

        /// <summary>
        /// 同步曝气个数
        /// </summary>
        /// <param name="oldList">偏移量修改前的集合</param>
        /// <param name="newList">偏移量修改后的集合</param>
        private void SynActoffect(AerationBuildOriginalViewDto oldList, ObservableCollection<BuildOriginalViewDto> newList)
        {
            // This overload also totals the offset changes. ProjectType 4 adds to the main count
            // and other types add to the common count. For example, an offset going from 3 to 5
            // with type 4 adds 2 to mainCount.
            int mainCount = 0, comonCount = 0;
            for (int i = 0; i < oldList.buildOriginalViewDtos.Count; i++)
            {
                if (oldList.buildOriginalViewDtos[i].ActOffset != newList[i].ActOffset && oldList.buildOriginalViewDtos[i].IsAllowModify)
                {
                    if (oldList.buildOriginalViewDtos[i].ProjectType == 4)
                    {
                        mainCount += newList[i].ActOffset - oldList.buildOriginalViewDtos[i].ActOffset;
                    }
                    else
                    {
                        comonCount += newList[i].ActOffset - oldList.buildOriginalViewDtos[i].ActOffset;
                    }
                    // The changed offset is written to its cell the same way as in the first
                    // overload.
                    cellOper.SetCellString(newList[i].ActCellColoum, newList[i].ActCellRow, newList[i].ActCellColoum, newList[i].ActCellRow, newList[i].ActSheet, newList[i].ActOffset.ToString());
                }
            }
            // The totals are added to the counts stored on oldList, so the object keeps the
            // updated values after the call.
            oldList.AerationCommonCount += comonCount;
            oldList.AerationMainCount += mainCount;
            // Every common and main position is rewritten with the updated count, even when no
            // offset changed and the delta is zero.
            foreach (var item in oldList.AerationCommonPosition)
            {
                cellOper.SetCellString(item, oldList.AerationCommonCount.ToString());
            }
            foreach (var item in oldList.AerationMainPosition)
            {
                cellOper.SetCellString(item, oldList.AerationMainCount.ToString());
            }
        }

        /// <summary>
        /// The method rebuilds a JSON list of CellSignExt for another cell document. Each CellVar
        /// is resolved in tCellOper, its position is moved to sheetIndex, and a new GUID-named
        /// variable is defined there in cellOper. Each entry keeps its Id. An empty input string or
        /// an empty list returns an empty string.
        /// </summary>
        private string ConvertCellSign(string oldPosition, int sheetIndex,ICellOper tCellOper,ICellOper cellOper)
        {
            if (!string.IsNullOrEmpty(oldPosition))
            {
                List<CellSignExt> oldCells = Converter<List<CellSignExt>>.JsonDeserialize(oldPosition);
                if (oldCells.Count > 0)
                {
                    List<CellSignExt> newCells = new List<CellSignExt>();
                    foreach (var item in oldCells)
                    {
                        CellSignExt cell = new CellSignExt();
                        CellSign pos = tCellOper.GetCellPos(item.CellVar);
                        pos.Sheet = sheetIndex;
                        // DefineCellVar takes the name by ref, so the value stored below is
                        // whatever the call leaves in newCellVar.
                        string newCellVar = Guid.NewGuid().ToString();
                        cellOper.DefineCellVar(pos, ref newCellVar);
                        cell.Id = item.Id;
                        cell.CellVar = newCellVar;
                        newCells.Add(cell);
                    }  
                    return Converter<List<CellSignExt>>.JsonSerialize(newCells);
                }
            }
            return string.Empty;
        }
    }
}
