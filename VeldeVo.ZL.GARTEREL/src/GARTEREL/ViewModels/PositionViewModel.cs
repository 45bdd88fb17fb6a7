/*
 * Drives a two-pane picker: a tree of position types with the position nodes beneath them, and a
 * list of the stored content entries of the selected node. Loading reads both tables into
 * AllPositionNodes as PositionModel entries, giving each a NodeId and a ParentId that link nodes
 * under their types. Setting SelectPositionNode queues a reload of PositionPreValue on the
 * dispatcher, and a refresh can ask that reload to pick the last entry through _selectLastStore.
 * Rename and delete commands write to the database first and change the bound models only when
 * that succeeds, while chosen content texts leave through the DoSetPositionContent event.
 * TreeListControl and ListBoxEdit are assigned from outside and must be in place before the
 * commands and reloads that use them run.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.GARTEREL.Bussiness;
using VeldeVo.ZL.DBSqlite.DbContexts;
using System.Linq.Expressions;
using VeldeVo.ZL.Service;
using VeldeVo.ZL.Entity.Entities.System;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Enum;
using DevExpress.Xpf.Editors;
using System.Windows.Input;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 资料部位分类用户控件的视图模型
    /// </summary>
    public class PositionViewModel : ViewModelBase
    {
        #region Property

        #region 自定义事件

        /// <summary>
        /// 设置部位内容的事件
        /// </summary>
        public event SetPositionContent DoSetPositionContent;

        #endregion

        #region 主页面控件

        /// <summary>
        /// 部位树型结构化控件
        /// </summary>
        public TreeListControl TreeListControl { get; set; }

        /// <summary>
        /// 部位内容展现的列表框
        /// </summary>
        public ListBoxEdit ListBoxEdit { get; set; }

        #endregion

        #region 主页面字段属性

        /// <summary>
        /// 当前选择的部位树型节点
        /// </summary>
        public PositionModel SelectPositionNode
        {
            get { return _selectPositionNode; }
            set
            {
                // Set only raises the notification when the value actually changes, but the next
                // line runs on every assignment, so assigning the same node again still reloads
                // its content.
                Set(ref _selectPositionNode, value);//引发属性改变通知
                // The reload is deferred, so PositionPreValue has not been refilled yet when this
                // setter returns; a null value leads to an empty content list.
                SelectPositionStore(value);         //选择的下面对应的部位内容
            }
        }

        /// <summary>
        /// 所有节点集合
        /// </summary>
        public ObservableCollection<PositionModel> AllPositionNodes
        {
            get { return _allPositionNodes; }
            set { Set(ref _allPositionNodes, value); }
        }

        /// <summary>
        /// 当前选择的项目
        /// </summary>
        public PositionModel PositionSelectedItem
        {
            get { return _positionSelectedItem; }
            set { Set(ref _positionSelectedItem, value); }
        }

        /// <summary>
        /// 部位内容保存
        /// </summary>
        public ObservableCollection<PositionModel> PositionPreValue
        {
            get { return _positionPreValue; }
            set { Set(ref _positionPreValue, value); }
        }

        #endregion

        #region 主页面命令

        /// <summary>
        /// 删除部位信息的命令
        /// </summary>
        public ICommand DeletePosition { get; set; }

        /// <summary>
        /// 重命名部位信息的命令
        /// </summary>
        public ICommand RenamePosition { get; set; }

        /// <summary>
        /// 双击部位内容的响应
        /// </summary>
        public ICommand MouseDoubleCommand { get; set; }

        /// <summary>
        /// 确定部位的内容
        /// </summary>
        public ICommand CreatedPosition { get; set; }

        /// <summary>
        /// 删除部位内容
        /// </summary>
        public ICommand DeletePositionStore { get; set; }

        /// <summary>
        /// 重命名当前选择的部位内容
        /// </summary>
        public ICommand RenamePositionStore { get; set; }

        /// <summary>
        /// 选择全部的部位内容
        /// </summary>
        public ICommand SelectAllPositionItems { get; set; }

        /// <summary>
        /// 选择相反的部位内容
        /// </summary>
        public ICommand ContrarySelectPositionItems { get; set; }

        /// <summary>
        /// 内容呈现命令
        /// </summary>
        public ICommand ContentRenderedCommand { get; set; }

        /// <summary>
        /// 展开命令
        /// </summary>
        public ICommand ExpandCommand { get; set; }

        /// <summary>
        /// 收缩命令
        /// </summary>
        public ICommand CollapsedCommand { get; set; }

        #endregion


        #endregion Property

        #region Constructors

        /// <summary>
        /// 初始化构造函数
        /// </summary>
        public PositionViewModel()
        {
            // These are the TypeId values that delete, rename and content loading compare against;
            // types and nodes keep the TypeId read from the database, so they take part in those
            // branches only when the stored value matches, while content entries are always given
            // the third value.
            _positionTypeTypeId = 1;
            _positionNodeTypeId = 2;
            _positionStoreTypeId = 3;

            DeletePosition = new RelayCommand(DoDeletePosition);
            RenamePosition = new RelayCommand(DoRenamePosition);
            // The double-clicked model arrives as the command parameter, unlike the other list
            // commands, which read the selection from ListBoxEdit directly.
            MouseDoubleCommand = new RelayCommand<PositionModel>(DoMouseDoubleCommand);
            CreatedPosition = new RelayCommand(DoCreatedPosition);
            DeletePositionStore = new RelayCommand(DoDeletePositionStore);
            RenamePositionStore = new RelayCommand(DoRenamePositionStore);
            SelectAllPositionItems = new RelayCommand(DoSelectAllPositionItems);
            ContrarySelectPositionItems = new RelayCommand(DoContrarySelectPositionItems);
            ContentRenderedCommand = new RelayCommand(OnContentRenderedCommand);
            // Expand and collapse only refit the column widths; the node passed in is not used.
            ExpandCommand = new RelayCommand<TreeListNode>(OnExpand);
            CollapsedCommand = new RelayCommand<TreeListNode>(OnCollapsed);   
        }

        #endregion Constructors

        #region Partial Methods 属性命令执行的实现
        /// <summary>
        /// 执行删除部位内容的命令
        /// </summary>
        private void DoDeletePositionStore()
        {
            //检查list是否为空
            if (ListBoxEdit?.SelectedItems != null)
            {
                //检查是否有选中的内容
                if (ListBoxEdit.SelectedItems.Count > 0)
                {
                    //人性化交互，是否真的删除
                    if (PmShowBox.ShowChooseMessageBox("确认要删除选中的分部位类吗?"))
                    {
                        // The selection is copied first so the loop that removes from
                        // PositionPreValue does not enumerate ListBoxEdit.SelectedItems while the
                        // bound list is changing.
                        List<PositionModel> deleteModels = new List<PositionModel>();
                        //存储选中的项目
                        foreach (var item in ListBoxEdit?.SelectedItems)
                        {
                            // Each selected item is expected to be a PositionModel from
                            // PositionPreValue, because its Id is read for the database delete.
                            deleteModels.Add(item as PositionModel);
                        }
                        //删除数据库的数据
                        if (SystemDbContextFactory.UserInstance.SystemPositionStoreMge.DeleteRange(deleteModels.
                            Select(n => n.Id).ToArray()))
                        {
                            //删除绑定的数据
                            foreach (var s in deleteModels)
                            {
                                // Bound entries are removed only after the database delete reports
                                // success; on failure the list stays as it was and no message is
                                // shown.
                                PositionPreValue.Remove(s);
                            }
                        }
                    }
                }
                else
                {
                    // Shown when the list exists but nothing is selected; when ListBoxEdit has not
                    // been set, the command does nothing at all.
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "请选择要删除的部位信息");
                }
            }
        }

        /// <summary>
        /// 执行重命名单个部位内容的命令
        /// </summary>
        private void DoRenamePositionStore()
        {
            //检查是否有选中
            if (ListBoxEdit?.SelectedItems != null)
            {
                //只能对一个进行操作
                if (ListBoxEdit.SelectedItems.Count == 1)
                {
                    // The prompt is prefilled with the name of PositionSelectedItem, which is
                    // taken to be the single selected item; GetName writes the edited text back
                    // through ref.
                    string innerName = PositionSelectedItem.NodeName;
                    if (PmShowBox.GetName(ref innerName, "请输入部位名称", "部位名称"))
                    {
                        // An empty result is rejected with a warning and nothing is written.
                        if (string.IsNullOrEmpty(innerName))
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "名称不能为空");
                        }
                        else
                        {
                            // The record is read again by Id so the update carries all of its
                            // stored fields, with only Content replaced.
                            var store = SystemDbContextFactory.UserInstance.SystemPositionStoreMge.Get(n => n.Id == PositionSelectedItem.Id)
                                .FirstOrDefault();
                            store.Content = innerName;
                            if (SystemDbContextFactory.UserInstance.SystemPositionStoreMge.Update(store))
                            {
                                // The bound model changes only after the database update succeeds,
                                // keeping the list in step with the stored text.
                                PositionSelectedItem.NodeName = innerName;
                            }
                            else
                            {
                                PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "重命名部位失败");
                            }
                        }
                    }
                }
                else
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "一次只能重命名一个部位信息");
                }
            }
            // Runs whatever the outcome, including when the prompt is cancelled or the selection
            // count is wrong.
            BestFitColumns();//树型分支图重新适应
        }

        /// <summary>
        /// 执行选择全部部位内容的命令
        /// </summary>
        private void DoSelectAllPositionItems()
        {
            // Does nothing when the list control has not been set.
            ListBoxEdit?.SelectAll();
        }

        /// <summary>
        /// 执行选择相反部位内容的命令
        /// </summary>
        private void DoContrarySelectPositionItems()
        {
            if (ListBoxEdit != null)
            {
                // The current selection is copied before UnSelectAll clears it, so it can still be
                // tested afterwards; with entries A, B and C and only A selected, the copy holds
                // A, the list is cleared, and B and C are then selected.
                List<PositionModel> objList = new List<PositionModel>();
                foreach (var item in ListBoxEdit.SelectedItems)
                {
                    objList.Add(item as PositionModel);
                }

                ListBoxEdit.UnSelectAll();

                //进行选择
                if (PositionPreValue != null)
                {
                    // When PositionPreValue is null, the list is left with nothing selected.
                    foreach (var item in PositionPreValue)
                    {
                        if (!objList.Contains(item))
                        {
                            ListBoxEdit.SelectedItems.Add(item);
                        }
                    }
                }          
            }
        }

        /// <summary>
        /// 初始化操作
        /// </summary>
        public void LoadComponent()
        {
            //初始化部位结果列表
            AllPositionNodes = new ObservableCollection<PositionModel>();

            //加载类型和节点
            //添加类型信息
            var objResult = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Get(n => true);
            //添加节点信息
            var objCheckResult = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n => true);
            // Types must be added before nodes: each type takes its own Id as NodeId, and the node
            // loop below numbers nodes from the largest NodeId already present.
            foreach (var s in objResult)
            {
                var tem = PositionTypeToModel(s);
                if (tem != null)
                {
                    // A node's ParentId is its PositionTypeId, so it equals this NodeId of its
                    // type, which links each node under its type; types themselves carry ParentId
                    // -1.
                    tem.NodeId = tem.Id;
                    AllPositionNodes.Add(tem); 
                }
            }
            //添加节点信息
            foreach (var s in objCheckResult)
            {
                var tem = PositionNodeToModel(s);
                if (tem != null)
                {
                    // The maximum is recomputed over the growing collection for each node, so node
                    // NodeIds follow on after the types without colliding; types with Ids 1, 2 and
                    // 5 get NodeIds 1, 2 and 5, and the first two nodes then get 6 and 7.
                    tem.NodeId = GetMaxNodeIdFromTreeList() + 1;
                    AllPositionNodes.Add(tem); 
                }
            }

            //默认选择第一个
            if (AllPositionNodes.Count > 0)
            {
                // Setting the property rather than the field starts the content reload for this
                // first entry.
                SelectPositionNode = AllPositionNodes[0];
            }
        }

        /// <summary>
        /// 刷新数据，减少数据库依赖,更新部位的目录，同时对之前的选择项进行保持
        /// </summary>
        /// <param name="positionNodeId"></param>
        /// <param name="positionNodeParentId"></param>
        public void LoadComponentRefresh(int positionNodeId, int positionNodeParentId)
        {
            //对进行异步执行
            Task.Factory.StartNew(() =>
            {
                // StartNew only defers the work: Dispatcher.Invoke runs the whole rebuild on the
                // UI thread, where the bound collections and the WPF controls have to be touched.
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    // The waiting view is closed in the finally block, so an exception during
                    // loading does not leave it open.
                    VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Show(string.Format("{0}", "请稍后..."));
                    try
                    {
                        // Both collections are replaced rather than cleared, so the rebuilt tree
                        // and an empty content list reach the view through the property setters.
                        this.AllPositionNodes = new ObservableCollection<PositionModel>();
                        PositionPreValue = new ObservableCollection<PositionModel>();
                        //加载类型和节点
                        //添加类型信息
                        var objResult = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Get(n => true);
                        //添加节点信息
                        var objCheckResult = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n => true);
                        // Same two-pass build as LoadComponent, with the same NodeId numbering, so
                        // types again have to come before nodes.
                        foreach (var s in objResult)
                        {
                            var tem = PositionTypeToModel(s);
                            if (tem != null)
                            {
                                tem.NodeId = tem.Id;
                                AllPositionNodes.Add(tem);
                            }
                        }
                        //添加节点信息
                        foreach (var s in objCheckResult)
                        {
                            var tem = PositionNodeToModel(s);
                            if (tem != null)
                            {
                                tem.NodeId = GetMaxNodeIdFromTreeList() + 1;
                                AllPositionNodes.Add(tem);
                            }
                        }

                        // The earlier selection is found by Id together with ParentId because a
                        // type and a node can share an Id; pass -1 as the parent to find a type,
                        // since types carry ParentId -1.
                        if (AllPositionNodes.Count > 0)
                        {
                            //记忆之前选择的数据
                            var model = AllPositionNodes.FirstOrDefault(m => m.Id == positionNodeId &&
                            m.ParentId == positionNodeParentId);
                            if (model != null)
                            {
                                // GetNodeByContent finds the tree row that displays this model,
                                // which FocusNode then moves the focus to.
                                var node = TreeListControl.View.GetNodeByContent(model);
                                // The item reload started by the focus change runs later on the
                                // dispatcher, so it is asked to pick the last item itself.
                                _selectLastStore = true;
                                new VeldeVo.ZL.GARTEREL.Pack.TreeListOper.OtherTree(TreeListControl).FocusNode(node, true);
                                //对部位内容的数据进行选择
                                if (PositionPreValue.Count > 0)
                                {
                                    PositionSelectedItem = PositionPreValue[PositionPreValue.Count - 1];
                                    ListBoxEdit.ScrollIntoView(PositionSelectedItem);
                                }
                            }
                            else
                            {
                                //默认选择第一个
                                SelectPositionNode = AllPositionNodes[0];
                            }
                        }
                    }
                    finally
                    {
                        // Runs even when the lookup or focusing throws, so the waiting view never
                        // stays on screen.
                        VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Close();
                    }
                });
            });
        }

        /// <summary>
        /// 展开多级分支
        /// 防止节点过多的情况下反复打开右键菜单
        /// 当前节点打开所有的父节点全部打开
        /// </summary>
        /// <param name="node"></param>
        public void ExpandedAllParentNode(TreeListNode node)
        {
            // Walks up one level per call until a node has no parent, so every ancestor of the
            // given node ends up expanded while the node itself is left as it is; a null node does
            // nothing.
            if (node?.ParentNode != null)
            {
                node.ParentNode.IsExpanded = true;
                ExpandedAllParentNode(node.ParentNode);
            }
        }
        #endregion Partial Methods 属性命令执行的实现

        #region Private Methods 私有函数

        /// <summary>
        /// 改分支由类型节点转换到视图模型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private PositionModel PositionTypeToModel(DbSystemPositionType obj)
        {
            // Types are always roots, marked by ParentId -1; NodeId is left unset here for the
            // loading loops to assign.
            if (obj != null)
            {
                PositionModel model = new PositionModel()
                {
                    Id = obj.Id,
                    NodeName = obj.NodeName,
                    OrderId = obj.OrderId,
                    TypeId = obj.TypeId,
                    ParentId = -1//表示所有都是父节点
                };

                return model;
            }

            return null;
        }

        /// <summary>
        /// 将节点转换视图模型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private PositionModel PositionNodeToModel(DbSystemPositionNode obj)
        {
            if (obj != null)
            {
                // NodeId is not set here either; the loading loops assign it after conversion, and
                // ParentId points at the owning type's Id.
                PositionModel model = new PositionModel()
                {
                    Id = obj.Id,
                    NodeName = obj.NodeName,
                    OrderId = obj.OrderId,
                    TypeId = obj.TypeId,
                    ParentId = obj.PositionTypeId
                };

                return model;
            }

            return null;
        }

        /// <summary>
        /// 将节点内容转换到视图模型
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private PositionModel PositionStoreToModel(DbSystemPositionStore obj)
        {
            if (obj != null)
            {
                // Content entries take their text from Content, reuse their Id as NodeId, always
                // get the content type id whatever the record holds, and keep the owning node's Id
                // in ParentId.
                PositionModel model = new PositionModel()
                {
                    Id = obj.Id,
                    NodeId = obj.Id,//用于查找
                    NodeName = obj.Content,
                    OrderId = obj.OrderId,
                    TypeId = _positionStoreTypeId,
                    ParentId = obj.PositionId
                };

                return model;
            }

            return null;
        }

        /// <summary>
        /// 获得在已加载的数据中获得最大的节点Id
        /// </summary>
        /// <returns></returns>
        private int GetMaxNodeIdFromTreeList()
        {
            // Returns 0 for an empty collection, so if no types were loaded the first node gets
            // NodeId 1; AllPositionNodes must already have been created.
            if (AllPositionNodes.Count() > 0)
            {
                return AllPositionNodes.Max(n => n.NodeId);
            }

            return 0;
        }

        /// <summary>
        /// 查找对对应节点的内容
        /// </summary>
        /// <param name="model"></param>
        private void SelectPositionStore(PositionModel model)
        {
            // The reload is queued rather than run inline, so it happens after the setter and the
            // code following it have finished; Dispatcher.Invoke then runs it on the UI thread.
            Task.Factory.StartNew(() =>
            {
                System.Windows.Application.Current.Dispatcher.Invoke(() =>
                {
                    VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Show(string.Format("{0}", "请稍后..."));
                    try
                    {
                        // A fresh collection is assigned on every reload, so a type, a null model
                        // or a node without stored entries all leave an empty list.
                        PositionPreValue = new ObservableCollection<PositionModel>();

                        //判断类型是否为节点
                        if (model != null)
                        {
                            // Only node entries own stored content; for any other TypeId the query
                            // is skipped.
                            if (model.TypeId == _positionNodeTypeId)
                            {
                                //查找出该节点下面所有的内容
                                var storeResults = SystemDbContextFactory.UserInstance.SystemPositionStoreMge.Get(
                                    n => n.PositionId == model.Id);

                                //添加到视图模型
                                foreach (var s in storeResults)
                                {
                                    var tem = PositionStoreToModel(s);
                                    if (tem != null)
                                    {
                                        PositionPreValue.Add(tem);
                                    }
                                }
                            }
                        }

                        //默认选择第一个
                        if (PositionPreValue.Count > 0)
                        {
                            // The first entry is selected by default and replaced by the last one
                            // when a refresh asked for that through _selectLastStore.
                            PositionSelectedItem = PositionPreValue[0];
                            if (_selectLastStore)
                            {
                                PositionSelectedItem = PositionPreValue[PositionPreValue.Count - 1];
                                ListBoxEdit?.ScrollIntoView(PositionSelectedItem);
                            }
                        }
                        // The flag is cleared after every reload, even when the list is empty, so
                        // a request lasts for exactly one load.
                        _selectLastStore = false;
                    }
                    finally
                    {
                        VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen.WaitingView.Close();
                    }
                });
            });
        }

        /// <summary>
        /// 删除当前的节点
        /// </summary>
        private void DoDeletePosition()
        {
            // The confirmation is asked before the selection is checked, so it appears even when
            // no entry is selected.
            if (!PmShowBox.ShowChooseMessageBox("确认要删除选中的分部位类吗?"))
            {
                return;
            }

            //判断类型是否是类型，节点的上层
            if (SelectPositionNode != null)
            {
                // Deleting a type first removes every node filed under it and then the type
                // itself; the tree row goes only when both database calls succeed, and if the node
                // delete fails the type is kept.
                if (SelectPositionNode.TypeId == _positionTypeTypeId)
                {
                    //先将所有的节点中的类型为当前的节点删除
                    var childNodes = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n =>
                        n.PositionTypeId == SelectPositionNode.Id);
                    if (SystemDbContextFactory.UserInstance.SystemPositionNodeMge.DeleteRange(childNodes.
                        Select(n => n.Id).ToArray()))
                    {
                        if (SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Delete(SelectPositionNode.Id))
                        {
                            //删除部位类型的树型目录
                            var modelDelete = GetModelFromTreeListById(SelectPositionNode.Id, _positionTypeTypeId);
                            // The model is looked up by Id together with TypeId because a type and
                            // a node can share the same Id.
                            var node = TreeListControl.View.GetNodeByContent(modelDelete);
                            TreeListControl.View.DeleteNode(node);
                        }
                    }
                }
                else if (SelectPositionNode.TypeId == _positionNodeTypeId)
                {
                    // A node is removed from the tree only after its database delete reports
                    // success.
                    if (SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Delete(SelectPositionNode.Id))
                    {
                        //删除部位类型的树型目录
                        var modelDelete = GetModelFromTreeListById(SelectPositionNode.Id, _positionNodeTypeId);
                        var node = TreeListControl.View.GetNodeByContent(modelDelete);
                        TreeListControl.View.DeleteNode(node);
                    }
                }
            }

            // Whatever happened above, the selection moves to the tree's focused row and its
            // content is reloaded; with no focused row it becomes null and the content list is
            // emptied.
            SelectPositionNode = (TreeListControl.View.FocusedNode?.Content as PositionModel);//删除操作之后选择当前焦点项
        }

        /// <summary>
        /// 重命名当前节点
        /// </summary>
        private void DoRenamePosition()
        {
            if (SelectPositionNode != null)
            {
                // Prefilled with the current name; the edited text comes back through ref when
                // GetName returns true.
                string innerName = SelectPositionNode.NodeName;
                if (PmShowBox.GetName(ref innerName, "请输入分部位类名称", "部位名称"))
                {
                    // An empty name ends the command before anything is written and before the
                    // columns are refitted.
                    if (string.IsNullOrEmpty(innerName))
                    {
                        PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "名称不能为空");
                        return;
                    }
                    //判断类型是否是类型，节点的上层
                    if (SelectPositionNode.TypeId == _positionTypeTypeId)
                    {
                        // Types and nodes live in separate tables, so TypeId decides which one is
                        // read and updated; an entry with any other TypeId is not renamed.
                        var modelType = SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Get(n =>
                        n.Id == SelectPositionNode.Id).FirstOrDefault();
                        modelType.NodeName = innerName;
                        if (SystemDbContextFactory.UserInstance.SystemPositionTypeMge.Update(modelType))
                        {
                            // The tree model is changed only after the stored record has been
                            // updated.
                            SelectPositionNode.NodeName = innerName;
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "重命名部位失败");
                        }
                    }
                    else if (SelectPositionNode.TypeId == _positionNodeTypeId)
                    {
                        var model = SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Get(n =>
                        n.Id == SelectPositionNode.Id).FirstOrDefault();
                        model.NodeName = innerName;
                        if (SystemDbContextFactory.UserInstance.SystemPositionNodeMge.Update(model))
                        {
                            SelectPositionNode.NodeName = innerName;
                        }
                        else
                        {
                            PmShowBox.ShowConfirmBox(MessageBoxType.Warning, "重命名部位失败");
                        }
                    }
                    // Refits after any accepted prompt, so a longer or shorter name is reflected
                    // in the column width.
                    BestFitColumns();//树型分支图重新适应
                }
            }
        }

        /// <summary>
        /// 从树型目录中根据id查找对应的视图模型，并返回
        /// </summary>
        /// <param name="id"></param>
        /// <param name="typeId"></param>
        /// <returns></returns>
        private PositionModel GetModelFromTreeListById(int id, int typeId)
        {
            // Matches on both Id and TypeId, since Ids are unique only within one table; returns
            // null when nothing matches or the collection is null.
            return AllPositionNodes?.FirstOrDefault(m => m.Id == id && m.TypeId == typeId);
        }

        /// <summary>
        /// 向预览循序插入内容
        /// </summary>
        /// <param name="obj"></param>
        private void DoMouseDoubleCommand(PositionModel obj)
        {
            if (obj != null)
            {
                //准备数据发送事件
                List<string> tem = new List<string>();
                // A double-click sends only the clicked entry's name, wrapped in a one-item list,
                // through the same event as the confirm command.
                tem.Add(obj.NodeName);
                SendContent(tem);
            }
        }

        /// <summary>
        /// 确定选择的部位内容
        /// </summary>
        private void DoCreatedPosition()
        {
            //将选择的内容添加到用户案件中的文件预览中
            if (ListBoxEdit?.SelectedItems != null)
            {
                // With nothing selected, no event is raised and no message is shown.
                if (ListBoxEdit.SelectedItems.Count > 0)
                {
                    //准备数据发送事件
                    List<string> tem = new List<string>();
                    // Names are gathered in the order of ListBoxEdit.SelectedItems and sent
                    // together in a single event.
                    foreach (var s in ListBoxEdit.SelectedItems)
                    {
                        tem.Add((s as PositionModel).NodeName);
                    }
                    //发送事件
                    SendContent(tem);
                }
            }
        }

        /// <summary>
        /// 发送预览的事件
        /// </summary>
        private void SendContent(List<string> list)
        {
            if (list != null)
            {
                // Raised only when a list is given and something is subscribed; subscribers
                // receive this same list instance.
                DoSetPositionContent?.Invoke(list);
            }
        }

        /// <summary>
        /// 内容呈现的响应事件
        /// </summary>
        private void OnContentRenderedCommand()
        {
            // Refits the tree once the view has rendered its content.
            BestFitColumns();//树型分支图重新适应
        }

        /// <summary>
        /// 展开事件
        /// </summary>
        /// <param name="node"></param>
        private void OnExpand(TreeListNode node)
        {
            BestFitColumns();//树型分支图重新适应
        }

        /// <summary>
        /// 收缩事件
        /// </summary>
        /// <param name="node"></param>
        private void OnCollapsed(TreeListNode node)
        {
            BestFitColumns();//树型分支图重新适应
        }

        /// <summary>
        /// 树型结构化表格的重新适应宽度
        /// </summary>
        private void BestFitColumns()
        {
            // All refits funnel through this call, so TreeListControl must have been set before
            // any command, expand, collapse or render event reaches it.
            VeldeVo.ZL.Bussiness.TreeListBestFit.TreeListBestFitColumns.BestFitColumns(TreeListControl);
        }
        #endregion Private Methods

        #region Member

        /// <summary>
        /// 当前选择的内容
        /// </summary>
        private PositionModel _selectPositionNode;

        /// <summary>
        /// 当前绑定的所有节点
        /// </summary>
        private ObservableCollection<PositionModel> _allPositionNodes;

        /// <summary>
        /// 当前选择的项目
        /// </summary>
        private PositionModel _positionSelectedItem;

        /// <summary>
        /// 用户自定义的部位内容
        /// </summary>
        private ObservableCollection<PositionModel> _positionPreValue;

        /// <summary>
        /// 部位类型的Id
        /// </summary>
        private int _positionTypeTypeId;

        /// <summary>
        /// 部位节点的Id
        /// </summary>
        private int _positionNodeTypeId;

        /// <summary>
        /// 部位内容的Id
        /// </summary>
        private int _positionStoreTypeId;

        /// <summary>
        /// 下次加载部位内容后选择最后一项
        /// </summary>
        private bool _selectLastStore;

        #endregion Member
    }
}
