/*
 * Handlers for building an original record from a project node.
 * OnOperateCreateOriginalRecordBefore checks the node against the cached factory tree and stores
 * the node's relationship ids in the page-construction cache. OnOperateCreateOriginalRecordAfter
 * then drives a resolved BuildOriginalView through its factory-tree, formula and report stages. It
 * walks the cached workbook twice, adds ribbon categories to the document viewer and subscribes
 * OnShowCheckTimeErrorMessage to MessageSender. State passes between these steps through the
 * OriginalHelp and PackHelper singletons and the CacheHelper caches.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using AutoMapper;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Ribbon;
using GalaSoft.MvvmLight;
using VeldeVo.Service.Model.Original;
using VeldeVo.Service.Model.PageConstruction;
using VeldeVo.Service.Model.PersonInformation;
using VeldeVo.Service.Model.Project;
using VeldeVo.SecDev.Cache;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Enums;
using VeldeVo.ZL.Bussiness.Manager;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Bussiness.Util;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.IModule;
using VeldeVo.ZL.GARTEREL.Events.Document;
using VeldeVo.ZL.GARTEREL.Pack.Attributes;
using VeldeVo.ZL.GARTEREL.Pack.BaseWindow;
using VeldeVo.ZL.GARTEREL.Pack.Util;
using VeldeVo.ZL.GARTEREL.Tab.Template;
using VeldeVo.ZL.GARTEREL.Tools;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Service.Pmzl;
using VeldeVo.ZL.Util;
using VeldeVo.ZL.Util.Enum;
using DrawingPoint = System.Drawing.Point;
using DrawingSize = System.Drawing.Size;
using ExtentionCalculaterMessage = VeldeVo.ZL.Bussiness.Message.CalculaterMessage;
using MessageBox = DevExpress.Xpf.Core.DXMessageBox;

#endregion

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    ///     单据ViewModel
    /// </summary>
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {

        #region 建立原始记录 MessageBox启动之前订阅

        /// <summary>
        ///     建立原始记录
        /// </summary>
        /// <param name="node"></param>
        private void OnOperateCreateOriginalRecordBefore(DbProjectNodes node)
        {
            try
            {
                // The wait window opens before any check, so every early return and the catch
                // block close it again.
                BaseWindowService.ShowWaitWindow(BaseCommLan.Loading);

                // A null node ends the call after closing the wait window, with no warning.
                if (node == null)
                {
                    BaseWindowService.CloseWaitWindow();
                    return;
                }

                //获取厂家树上的信息
                var juckCache = CacheHelper.GetJuckDataCache();
                //试样节点 
                var section =
                    juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.Id.ToString() == node.Section);

                //子节点
                var subSection =
                    juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.Id.ToString() == node.SubSection);

                //子项
                var subentry =
                    juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.Id.ToString() == node.Subentry);

                // All four lookups search the BuildTemplate tree, matching the tree entry's Id
                // against the string ids stored on the node.
                var inspectionLot =
                    juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.Id.ToString() == node.InspectionLot);

                // All four levels must resolve; if any is missing, the user is warned and nothing
                // is cached.
                if (section == null || subSection == null || subentry == null || inspectionLot == null)
                {
                    BaseWindowService.CloseWaitWindow();
                    BaseWindowService.Warn(BaseCommLan.NecessaryInfomationMissing);
                    return;
                }

                //抽样批
                if (inspectionLot.ProjectDoc == BuildProjectDoc.ModelGUID)
                {
                    //读取子项厂家树信息
                    var macrodaten = juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.ParentGUID == subentry.ModelGUID);
                    //获取模板id(0.1)
                    var subentryItem = macrodaten.FirstOrDefault(i => i.ProjectDoc == SampleItem.ModelGUID)?.SchemeId;

                    // When the inspection lot is of the BuildProjectDoc kind, the sample item is
                    // looked for among the subentry's children. A missing entry, or an empty
                    // SchemeId, aborts the call.
                    if (string.IsNullOrEmpty(subentryItem))
                    {
                        BaseWindowService.CloseWaitWindow();
                        BaseWindowService.Warn(BaseCommLan.NoInstanroductDether);
                        return;
                    }
                }
                else
                {
                    //读取子项厂家树信息
                    var macrodaten = juckCache.QueryTemplateBuildingStruct(BuildTemplate.ModelGUID,
                        m => m.ParentGUID == inspectionLot.ModelGUID);
                    //获取模板id(0.1)
                    var subentryItem = macrodaten.FirstOrDefault(i => i.ProjectDoc == SampleItem.ModelGUID)?.SchemeId;

                    // Otherwise the sample item is looked for among the inspection lot's own
                    // children, with the same abort rule.
                    if (string.IsNullOrEmpty(subentryItem))
                    {
                        BaseWindowService.CloseWaitWindow();
                        BaseWindowService.Warn(BaseCommLan.NoInstanroductDether);
                        return;
                    }
                }

                // The description must split on '/' into exactly seven segments. For
                // "a/b/c/d/e/f/g", Key becomes "a" and CurrNodeName becomes "g". A null ObjectDesc
                // throws here and ends in the catch warning.
                if (node.ObjectDesc.Split('/').Length != 7)
                {
                    BaseWindowService.CloseWaitWindow();
                    BaseWindowService.Warn(BaseCommLan.CreateOriginalRecordPathException);
                    return;
                }
                // The entry built directly from the node is placed first, and entries gathered by
                // CollectOriginalDataHelp are appended after it.
                var releationShipIds = new List<RelationShipIdFromCloudInformation>
                {
                    new RelationShipIdFromCloudInformation
                    {
                        // The sort, crack and four-mold flags all come from the schemes keyed by
                        // the section's SchemeId.
                        CurrNodeId = node.ID,
                        Key = node.ObjectDesc.Split('/')[0],
                        SectionId = node.Section,
                        SubSectionId = node.SubSection,
                        SubentryId = node.Subentry,
                        InspectionLotId = node.InspectionLot,
                        SampleItemId = node.SampleItem,
                        CurrNodeName = node.ObjectDesc.Split('/').Last(),
                        IsBlock = false,
                        IsSort = juckCache.GetBuildSortSchemaByGuid(section.SchemeId).CategoryBigAndMinInfo,
                        IsCrack = juckCache.GetBuildCrackSchemaByGuid(section.SchemeId).CategoryBigAndMinInfo,
                        IsFourMold = juckCache.GetBuildFourMoldSchemaByGuid(section.SchemeId).CategoryBigAndMinInfo,

                    }
                };

                // Relationship ids are collected for the single node, completed by
                // GetRelationShipIdFromCloud, and only then appended.
                var collect = CollectOriginalDataHelp.Instance.getRelationShipIdsInformation(
                    new List<DbProjectNodes> { node });
                CollectOriginalDataHelp.Instance.GetRelationShipIdFromCloud(collect);
                releationShipIds.AddRange(collect);

                // The dictionary is stored under a fresh GUID key on every call, so separate calls
                // never share a cache key.
                var catchDic = SetValueRelationShipIdToDictionary(releationShipIds);
                CacheHelper.PageConstructionDataCache(Guid.NewGuid().ToString(), catchDic);
                BaseWindowService.CloseWaitWindow();

            }

            catch (Exception ex)
            {
                // Any exception closes the wait window and shows the exception's own message.
                BaseWindowService.CloseWaitWindow();
                BaseWindowService.Warn(ex.Message);
            }
        }


        #endregion

        #region 建立原始记录 MessageBox启动之后订阅


        /// <summary>
        ///     建立原始记录
        /// </summary>
        /// <param name="action"></param>
        private void OnOperateCreateOriginalRecordAfter(Action action)
        {
            // The view is resolved from the container, and all later build stages run on this one
            // instance.
            var frm = Contairner.Instance.Resolve<BuildOriginalView>();

            var listFormula = new List<BuildOriginalViewDto>();

            // msg collects the workbook's RealValue after the walkthrough and is then passed to
            // BuildRfunc.
            var msg = new OriginalMessage();

            //4级子项单元格上的多个数据情况
            var multipleAcceptItem = 0;

            //得到当前项目节点
            var projectOperation = new ProjectOperation();

            //PackGuid
            var packGuid = CacheHelper.GetPackInformationCache().PackGuid;

            // The caller's action is run synchronously on the application's UI dispatcher, so the
            // factory-tree callback can run it from any thread.
            Action proceriseAction = () => System.Windows.Application.Current.Dispatcher.Invoke(action);

            try
            {

                BaseWindowService.ShowWaitWindow(BaseCommLan.Loading);

                #region  加载厂家树形

                // The callback closes the wait window and runs the action only when one was
                // supplied, and it returns whether that happened.
                var factoryTreeBuilt = frm.BuildFactoryTreeNodeView(null, 448, null, () =>
                {
                    if (action != null)
                    {
                        BaseWindowService.CloseWaitWindow();
                        proceriseAction();
                        return true;
                    }

                    return false;
                });

                // When the factory-tree stage returns false, the wait window is closed and no
                // formula or report stage runs.
                if (!factoryTreeBuilt)
                {
                    BaseWindowService.CloseWaitWindow();
                    return;
                }

                BaseWindowService.CloseWaitWindow();

                #endregion

                #region 加载公式

                // The formula callback stores the chosen decimal-point value. It replaces the
                // formula dictionary and link list on OriginalHelp, so formulas from an earlier
                // build do not carry over.
                var result = frm.BuildFormulaView(null, 540, null, px =>
                {
                    BaseWindowService.ShowWaitWindow(BaseCommLan.LoadRecord);
                    //第1步 
                    OriginalHelp.Instance().decimalPoint = px;
                    OriginalHelp.Instance().formulaDic = new Dictionary<string, List<string>>();
                    OriginalHelp.Instance().relationShiplistFormula = new List<RelationShipLinkFormulaInformation>();
                    BaseWindowService.CloseWaitWindow();
                });

                // A null result from the formula stage ends the build; the wait window was already
                // closed above.
                if (result == null)
                {
                    return;
                }
                BaseWindowService.ShowWaitWindow("正在构建报表整体结构框架");
                #endregion

                #region 加载报表

                // The report is built for the current pack with an empty completion callback.
                frm.BuildReportView(packGuid, () => { });

                var bus = CacheHelper.GetOriginalDataCache();

                string tempFile = Path.Combine(bus.OriginalGUID, BuildProjectPackPruviewTemp.ModelGUID + ".cou");

                // The walkthrough works over the relationship ids held by OriginalHelp, the pack
                // and the same view.
                var walkthroughHelper = new WalkthroughHelper(OriginalHelp.Instance().RelationShipIds, packGuid, frm);

                IXlsFile workbook = CacheStorage.GetObject<IXlsFile>(CacheKey.WORK_BOOK_KEY);

                // The view's nodes are initialised before the two walkthrough passes. The passes
                // run on the same cached workbook, first with false and then with true, and
                // RealValue is read only after both.
                frm.InitNode();
                walkthroughHelper.CommonOperation(workbook, false);
                walkthroughHelper.CommonOperation(workbook, true);
                msg.RealValue = walkthroughHelper.RealValue;

                #endregion

                // Formula changes gathered in OriginalHelp's data cache are loaded into the
                // original-data cache after the walkthrough has filled it.
                bus.LoadFormulaChange(OriginalHelp.Instance().dataCache);

                BaseWindowService.CloseWaitWindow();

                #region 公式列表

                // A visible formula-analysis ribbon category is added to the viewer. The popup
                // content comes from a second call to InitFomulasItemsEvent.
                var validationFormulaObse = new ValidationFormulaObse();

                var ribBuilder1 = new DevExpress.XtraPrinting.RibbonPageCategory()
                { Caption = BaseCommLan.FormulasAnalysis };
                var rib1 = new DevExpress.XtraPrinting.RibbonPage()
                { Caption = BaseCommLan.FormulasAnalysis, };
                rib1.Groups.Add(validationFormulaObse.InitFomulasItemsEvent().IRibbonPageGroup);
                ribBuilder1.Pages.Add(rib1);
                var easRibbonPage1 = new DevExpress.Xpf.Printing.RibbonPageCategoryViewModel(ribBuilder1)
                { Visible = true };
                frm.documentViewer.PreviewControl.AdditionalPageCategories.Add(easRibbonPage1);
                popupControlContainer.PopupControl = validationFormulaObse.InitFomulasItemsEvent().Popup;

                #endregion
                   
                //注册检测时间错误消息
                MessageSender.Instance.ShowCheckTimeErrorMessage += new MessageSender.ShowCheckTimeError(OnShowCheckTimeErrorMessage);        

                // Each main group returned for the page gets its own ribbon category, created
                // hidden and recorded with its guid so it can be found again.
                var mainGroup = OriginalHelp.Instance().dataCache.default_printingSystem_PageLoaded();

                if (mainGroup.Any())
                {
                    foreach (var mainObse in mainGroup)
                    {
                        var ribBuilder = new DevExpress.XtraPrinting.RibbonPageCategory()
                        { Caption = mainObse.textInfo };
                        var rib = new DevExpress.XtraPrinting.RibbonPage()
                        { Caption = mainObse.textInfo, };
                        rib.Groups.Add(mainObse.IRibbonPageGroup);
                        ribBuilder.Pages.Add(rib);
                        OriginalHelp.Instance().windowsFormsHostObse.Add(new EasRibbonPageObse
                        {
                            easRibbonPage = new DevExpress.Xpf.Printing.RibbonPageCategoryViewModel(ribBuilder)
                            { Visible = false },
                            easRibbonPage_Uid = mainObse.guid
                        });
                        // Last() is the entry added just above, so the category registered with
                        // the viewer is the one just tracked.
                        frm.documentViewer.PreviewControl.AdditionalPageCategories.Add(OriginalHelp.Instance().windowsFormsHostObse.Last().easRibbonPage);
                    }

                    // Only the list's first tracked category is made visible. This is the first
                    // group from this loop only when the list was empty before the loop.
                    OriginalHelp.Instance().windowsFormsHostObse.First().easRibbonPage.Visible = true;
                }

                // When the callback reports failure, the message is shown as an error. It is also
                // recorded in the error checker, when one exists, as the text repeated around
                // "@@@@"; for example "X" becomes "X@@@@X".
                PackHelper.Instance().BuildRfunc(msg, (b, s) =>
                {
                    if (!b)
                    {
                        if (OriginalHelp.Instance().errorChecker != null)
                        {
                            OriginalHelp.Instance().errorChecker.AddDictionary(s + "@@@@" + s);
                        }

                        BaseWindowService.ShowError(s, BaseCommLan.Error);
                    }
                });
            }

            catch (Exception ex)
            {
                // Any failure in the build closes the wait window and shows a generic init-failed
                // warning; the exception's message is not shown.
                BaseWindowService.CloseWaitWindow();
                BaseWindowService.Warn(BaseCommLan.InitUIFailed);
            }
        }
        #endregion

        #region 计算显示数据并获取检测时间错误信息


        #region 显示检测时间错误信息

        /// <summary>
        /// 显示检测时间错误信息
        /// </summary>
        /// <param name="time"></param>
        private void OnShowCheckTimeErrorMessage(string time)
        {
            // The prompt form displays the time text it receives, and it is positioned before it
            // is shown.
            FormPromptMessage form = new FormPromptMessage(time);

            // The 255 defaults apply only when there is no application or main window.
            int mediaX = 255;
            int mediaY = 255;

            // A maximized main window uses its rendered ActualWidth and ActualHeight. Otherwise
            // Width and Height are rounded up, so 1024.4 becomes 1025.
            if (System.Windows.Application.Current != null && System.Windows.Application.Current.MainWindow != null)
            {
                mediaX = (int)System.Windows.Application.Current.MainWindow.ActualWidth;
                mediaY = (int)System.Windows.Application.Current.MainWindow.ActualHeight;

                if (System.Windows.Application.Current.MainWindow.WindowState != WindowState.Maximized)
                {
                    mediaX = (int)Math.Ceiling(System.Windows.Application.Current.MainWindow.Width);
                    mediaY = (int)Math.Ceiling(System.Windows.Application.Current.MainWindow.Height);
                }
            }

            // The offset is each dimension minus 340 and 160, taken as an absolute value. A 1025
            // by 768 window gives an offset of (685, 608), and the 255 defaults give (85, 95).
            DrawingSize point = new DrawingSize((int)Math.Abs(mediaX - 340), (int)Math.Abs(mediaY - 160));
            form.Location = DrawingPoint.Add(form.Location, point);
            // The dialog is modal, so the caller waits until the user closes it.
            form.ShowDialog();
        }

        #endregion

        #endregion
    }
}
