/*
 * Finds tree nodes whose names contain a keyword and focuses the next match below or above the
 * focused node, in either the project tree or the template tree of the assigned ProjectOperation
 * and TemplateOperation. When a pass finds nothing, the search wraps once to the tree's first or
 * last node. The window also locates template nodes through TemplateOperation.SearchTemplateNode,
 * lists the hits, lets the user pick one, and broadcasts a message to create a cell from it.
 * Keyword history is a static list shared by all instances; it is trimmed to the newest five
 * entries and saved as comma-joined text. Matched nodes go into a static keyword dictionary that
 * Cancel, closing and a radio-button change clear, and closing only hides the window so the same
 * instance can be shown again.
 */
namespace VeldeVo.ZL.GARTEREL.Views
{
    #region 命名空间

    using VeldeVo.ZL.Bussiness;
    using VeldeVo.ZL.Bussiness.Message;
    using VeldeVo.ZL.Entity.Constant;
    using VeldeVo.ZL.Entity.Enum;
    using VeldeVo.ZL.Library.Helper;
    using VeldeVo.ZL.GARTEREL.Bussiness;
    using VeldeVo.ZL.GARTEREL.Controls;
    using VeldeVo.ZL.GARTEREL.Controls.CommonControls;
    using VeldeVo.ZL.GARTEREL.ViewModels;
    using VeldeVo.ZL.Service.TreeListOper;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using DevExpress.Xpf.Grid;

    using GalaSoft.MvvmLight.Messaging;
    using VeldeVo.ZL.Library.IO;
    using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;
    using DXSplashScreen = VeldeVo.ZL.GARTEREL.Controls.CommonControls.DXSplashScreen;

    #endregion

    #region SearchView

    public partial class SearchView : BaseWindow
    {
        #region 常量池

        /// <summary>
        /// Search cursor. Each search pass starts from this node. SearchNext sets it to the focused
        /// node and moves it to the root or last node when the search wraps.
        /// </summary>
        private TreeListNode CurNode; // 当前选择节点
        private ProjectOperation _projectOperation;
        private TemplateOperation _templateOperation;

        /// <summary>
        /// Keyword history shared by every instance, oldest first and newest last. BindData trims
        /// it to the last five entries, and the history file stores it joined with commas.
        /// </summary>
        public static List<string> SelectAndLocationItemList = new List<string>();
        private string DefalutSelectItemValue = string.Empty;
        /// <summary>
        /// Maps a keyword to the node of the first match recorded for it. It is static, so all
        /// instances share it, and SaveKeyWords never replaces an existing entry.
        /// </summary>
        private static Dictionary<string, TreeListNode> KeyWordDic = new Dictionary<string, TreeListNode>();
        /// <summary>
        /// Set when a search wraps, so the next pass tests CurNode itself before moving past it.
        /// Each DoSearch method clears it as soon as it reads it as set.
        /// </summary>
        private bool _isSearchSelf;

        /// <summary>
        /// 当前定位的单元表节点
        /// </summary>
        public TemplateTreeNode CurrentTemplateNode;
        #endregion 常量池

        #region 属性变量

        public ProjectOperation ProjectOperation
        {
            get { return this._projectOperation; }
            set { this._projectOperation = value; }
        }
        /// <summary>
        /// Reads through ProjectOperation, so it throws if ProjectOperation has not been assigned.
        /// That is why callers test ProjectOperation first.
        /// </summary>
        public TreeListControl ProjectTreeControl
        {
            get { return this._projectOperation.ProjectTree.TreeList; }
            set { this._projectOperation.ProjectTree.TreeList = value; }
        }

        public TemplateOperation TemplateOperation
        {
            get { return this._templateOperation; }
            set { this._templateOperation = value; }
        }
        /// <summary>
        /// Like ProjectTreeControl, reading this with no TemplateOperation assigned throws. The
        /// checks in SearchNext, Location and CreateTable therefore test TemplateOperation before
        /// it, and the short-circuit || stops before this getter runs.
        /// </summary>
        public TreeListControl TemplateTreeControl
        {
            get { return this._templateOperation.TemplateTree.TreeList; }
            set { this._templateOperation.TemplateTree.TreeList = value; }
        }

        #endregion 属性变量

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        public SearchView()
        {
            // InitializeComponent must run first, because BindCommand and BindControl use the
            // named controls it creates. BindControl then reads the saved history before filling
            // the drop-downs.
            this.InitializeComponent();
            this.BindCommand();
            this.BindControl();
            // The dictionary is static, so this also discards entries recorded through any other
            // instance.
            ClearKeyWord();
        }

        #endregion 构造函数

        #region 方法
        /// <summary>
        /// 清除数据
        /// </summary>
        public void ClearData()
        {
            // Resets the keyword dictionary and the location results, including the node
            // CreateTable would use. The keyword history list is kept.
            ClearKeyWord();
            this.LocationNodeList = null;
            this.LBELocationContent.ItemsSource = null;
            this.CurrentTemplateNode = null;
        }

        /// <summary>
        /// 设置定位操作按钮是否可用
        /// </summary>
        /// <param name="isEnable"></param>
        private void SetButtonEnable(bool isEnable)
        {
            this.BtnSearchNext.IsEnabled = isEnable;
            this.BtnLocation.IsEnabled = isEnable;
            this.BtnCreate.IsEnabled = isEnable;
        }

        /// <summary>
        /// 递归加载模板树节点
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="operation"></param>
        private void LoadTemplateChildNode(TreeListNode parentNode, TemplateOperation operation)
        {
            // Expands and loads this node's children first, then recurses into each child, so the
            // whole subtree below parentNode is loaded depth-first. A node whose child list comes
            // back empty ends that branch of the recursion.
            this.ExpandTemplateChildNode(parentNode);
            if (parentNode.Nodes.Count > 0)
            {
                foreach (TreeListNode childNode in parentNode.Nodes)
                {
                    this.LoadTemplateChildNode(childNode, operation);
                }
            }
        }
        /// <summary>
        /// 清理搜索记录
        /// </summary>
        public static void ClearKeyWord()
        {
            KeyWordDic.Clear();
        }

        /// <summary>
        /// 绑定命令
        /// </summary>
        private void BindCommand()
        {
            this.BtnCancel.Click += this.Cancel;
            this.BtnSearchNext.Click += this.SearchNext;
            this.BtnLocation.Click += this.Location;
            this.BtnCreate.Click += this.CreateTable;
        }

        /// <summary>
        /// 绑定控件
        /// </summary>
        private void BindControl()
        {
            GetSelectAndLocationFile();
            this.BindData();
            // AutoComplete off with ImmediatePopup on lets the history list open while the user
            // types, without the typed text being completed from an entry.
            this.CBESearchContent.AutoComplete = false;
            this.CBESearchContent.ImmediatePopup = true;
            this.CBELocationContent.AutoComplete = false;
            this.CBELocationContent.ImmediatePopup = true;
        }

        /// <summary>  
        /// 加载输入历史下拉列表 (规则：最多保存5个)   
        /// </summary>  
        private void BindData()
        {
            // Both drop-downs are rebuilt from scratch on every call, so they always show the same
            // entries in the same order.
            this.CBESearchContent.Items.Clear();
            this.CBELocationContent.Items.Clear();
            if (SelectAndLocationItemList != null && SelectAndLocationItemList.Count > 0)
            {
                // Walks from the end of the list, so the newest keyword appears first. For a list
                // of three, i = 1..3 gives indices 2, 1, 0, and i = 4 and 5 give negative indices
                // that are skipped.
                for (int i = 1; i <= 5; i++)
                {
                    int index = SelectAndLocationItemList.Count - i;
                    if (index >= 0)
                    {
                        string obj = SelectAndLocationItemList[index];
                        this.CBESearchContent.Items.Add(obj);
                        this.CBELocationContent.Items.Add(obj);
                    }
                }
                // Trims the shared list to its last five entries. With seven keywords, start is 2
                // and the two oldest are dropped; with five or fewer, start is not positive and
                // the list is left as it is.
                int start = SelectAndLocationItemList.Count - 5;
                SelectAndLocationItemList = start > 0 ? SelectAndLocationItemList.Skip(start).ToList() : SelectAndLocationItemList;
            }
        }

        /// <summary>
        /// 保存节点及索引关键字
        /// </summary>
        /// <param name="keyWord"></param>
        /// <param name="node"></param>
        public void SaveKeyWords(string keyWord, TreeListNode node)
        {
            // A keyword seen before keeps the node stored first, and later matches for the same
            // keyword are not recorded.
            if (!KeyWordDic.Keys.Contains(keyWord))
            {
                KeyWordDic.Add(keyWord, node);
            }
        }

        /// <summary>
        /// 查询下一条
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SearchNext(object sender, RoutedEventArgs e)
        {
            // A null IsChecked on the range button means project range, while a null on the
            // direction button means downward.
            SearchRangeType searchRange = this.RdbConditionRange.IsChecked.GetValueOrDefault(false) ? SearchRangeType.TemplateRange : SearchRangeType.ProjectRange;
            DirectionType searchConditionDirection = this.RdbConditionDirection.IsChecked.GetValueOrDefault(true) ? DirectionType.Down : DirectionType.Up;
            if (searchRange == SearchRangeType.ProjectRange)
            {
                // Project range needs an opened project; template range needs a template tree with
                // a view and nodes. Each failure shows an error and returns before the keyword is
                // saved.
                if (this.ProjectOperation == null || !this.ProjectOperation.Opened())
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.StrNoOpenProject);
                    return;
                }
            }
            else
            {
                if (this.TemplateOperation == null || this.TemplateTreeControl == null || this.TemplateTreeControl.View == null || this.TemplateTreeControl.View.Nodes == null)
                {
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.StrNoOpenTemplate);
                    return;
                }
            }
            string keyWord = this.CBESearchContent.Text;
            // Text equal to the editor's NullText watermark counts as empty, so the placeholder is
            // never searched for.
            if (string.IsNullOrEmpty(keyWord) || keyWord.Equals(this.CBESearchContent.NullText))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, string.Format(Variable.StrNullAlertMessages, Variable.iPro["search"]));
                return;
            }
            // The keyword enters the history and refreshes both drop-downs before the search runs,
            // even if nothing is found.
            this.SaveKeyWord(keyWord);
            this.BtnSearchNext.IsEnabled = false;
            if (searchRange == SearchRangeType.ProjectRange)
            {
                // The search starts from the focused project node. With no focused node nothing is
                // searched and the button is enabled again.
                this.CurNode = this.ProjectTreeControl.View.FocusedNode;
                if (this.CurNode == null)
                {
                    this.BtnSearchNext.IsEnabled = true;
                    return;
                }
                int count = 0;

                // StartNew only defers the work. The body is marshalled back through
                // Dispatcher.Invoke, so the tree is read and changed on the UI thread. SearchNext
                // itself returns before that body runs, because the UI thread is still busy with
                // this handler.
                Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            DXSplashScreen.WaitingView.Show(string.Format(Variable.StrSearchAlertMessages, Variable.iPro["ProjectRange"]));
                            bool keepSearching = true;
                            if (searchConditionDirection == DirectionType.Down)
                            {
                                while (keepSearching)
                                {
                                    if (this.DoSearchProjectNodeDown(keyWord))
                                    {
                                        keepSearching = false;
                                    }
                                    else
                                    {
                                        // On the first miss, the cursor jumps to the root node and
                                        // _isSearchSelf makes the next pass test the root itself.
                                        // A second miss, or a miss that started at the root, shows
                                        // No_Found. Example: with focus on the last node and the
                                        // only match above it, the first pass misses, the cursor
                                        // wraps to the root, and the second pass finds the match.
                                        if (count < 1 && this.CurNode != this._projectOperation.ProjectRootNode)
                                        {
                                            count++;
                                            this.CurNode = this._projectOperation.ProjectRootNode;
                                            keepSearching = true;
                                            this._isSearchSelf = true;
                                        }
                                        else
                                        {
                                            keepSearching = false;
                                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.iPro["No_Found"]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                keepSearching = true;
                                while (keepSearching)
                                {
                                    if (this.DoSearchProjectNodeUp(keyWord))
                                    {
                                        keepSearching = false;
                                    }
                                    else
                                    {
                                        // Mirrors the downward wrap: the cursor jumps to the last
                                        // project node, and the next pass tests that node first
                                        // and then works upward.
                                        if (count < 1 && this.CurNode != this._projectOperation.ProjectLastNode)
                                        {
                                            count++;
                                            this.CurNode = this._projectOperation.ProjectLastNode;
                                            keepSearching = true;
                                            this._isSearchSelf = true;
                                        }
                                        else
                                        {
                                            keepSearching = false;
                                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.iPro["No_Found"]);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            // finally closes the waiting view whether the search found a node,
                            // missed, or threw.
                            DXSplashScreen.WaitingView.Close();
                        }
                    });
                });
            }
            if(searchRange == SearchRangeType.TemplateRange)
            {
                this.CurNode = this.TemplateTreeControl.View.FocusedNode;
                if (this.CurNode == null)
                {
                    this.BtnSearchNext.IsEnabled = true;
                    return;
                }
                // The template tree's focus-row event is switched off for the whole search. The
                // finally block switches it back on before refocusing.
                TemplatePackViewModel.SetFocuseRowEvent(false);

                Task.Factory.StartNew(() =>
                {
                    this.Dispatcher.Invoke(() =>
                    {
                        try
                        {
                            DXSplashScreen.WaitingView.Show(string.Format(Variable.StrSearchAlertMessages, Variable.iPro["templateRange"]));
                            int count = 0;
                            if (searchConditionDirection == DirectionType.Down)
                            {
                                // The root is read once per search from the template tree's
                                // current node, so the wrap target stays fixed across both passes.
                                TreeListNode rootNode = this.GetTemplateRootNode;
                                bool keepSearching = true;
                                while (keepSearching)
                                {
                                    if (this.DoSearchTemplateNodeDown(keyWord))
                                    {
                                        keepSearching = false;
                                    }
                                    else
                                    {
                                        if (count < 1 && this.CurNode != rootNode)
                                        {
                                            count++;
                                            this.CurNode = rootNode;
                                            keepSearching = true;
                                            this._isSearchSelf = true;
                                        }
                                        else
                                        {
                                            keepSearching = false;
                                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.iPro["No_Found"]);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // GetTemplateLastNode may load children lazily on its way down, so
                                // computing the wrap target can change the tree.
                                TreeListNode lastNode = this.GetTemplateLastNode;
                                bool keepSearching = true;
                                while (keepSearching)
                                {
                                    if (this.DoSearchTemplateNodeUp(keyWord))
                                    {
                                        keepSearching = false;
                                    }
                                    else
                                    {
                                        if (count < 1 && this.CurNode != lastNode)
                                        {
                                            count++;
                                            this.CurNode = lastNode;
                                            keepSearching = true;
                                            this._isSearchSelf = true;
                                        }
                                        else
                                        {
                                            keepSearching = false;
                                            PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.iPro["No_Found"]);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            DXSplashScreen.WaitingView.Close();
                            TemplatePackViewModel.SetFocuseRowEvent(true);
                            // Refocuses whatever node is focused when the search ends, found or
                            // not, now that the focus-row event is on again.
                            this._templateOperation.TemplateTree.FocusNode(this.TemplateTreeControl.View.FocusedNode, true);
                        }
                    });
                });
            }
            this.BtnSearchNext.IsEnabled = true;
        }

        /// <summary>
        /// 查询工程树下一个
        /// </summary>
        /// <returns></returns>
        private bool DoSearchProjectNodeDown(string keyWord)
        {
            // The downward order is: the node itself (only after a wrap), then its subtree, then
            // its following siblings, then the following siblings of each ancestor. The climb
            // stops at the top level, and the later top-level nodes follow.
            TreeListNode tempNode = this.CurNode;
            // The flag is cleared at once, so only the first pass after a wrap tests the cursor
            // node itself.
            if (this._isSearchSelf)
            {
                this._isSearchSelf = false;
                // With isMathChild false, only the node's own name is tested here; its subtree is
                // covered by MatchChildNode next.
                if (this.MatchNode(tempNode, keyWord, false))
                {
                    return true;
                }
            }
            if (this.MatchChildNode(tempNode, keyWord))
            {
                return true;
            }
            if (this.MatchNextNode(tempNode, keyWord))
            {
                return true;
            }
            // The climb stops at the top-level node, and the later top-level nodes are then
            // searched in order.
            while (tempNode.ParentNode != null)
            {
                if (this.MatchNextNode(tempNode.ParentNode, keyWord))
                {
                    return true;
                }
                tempNode = tempNode.ParentNode;
            }
            // IndexOf + 1 starts just after the top-level ancestor. For example, with that
            // ancestor at index 2 of four top-level nodes, only index 3 is scanned, together with
            // its subtree.
            for (int i = this.ProjectTreeControl.View.Nodes.IndexOf(tempNode) + 1; i < this.ProjectTreeControl.View.Nodes.Count; i++)
            {
                if (this.MatchNode(this.ProjectTreeControl.View.Nodes[i], keyWord))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 查询工程树上一个
        /// </summary>
        /// <returns></returns>
        private bool DoSearchProjectNodeUp(string keyWord)
        {
            // The upward order is reverse pre-order. First come the earlier siblings, each from
            // its deepest last descendant back to the sibling itself. Then comes the parent, then
            // the parent's earlier siblings, climbing until a node has no parent.
            TreeListNode tempNode = this.CurNode;
            if (this._isSearchSelf)
            {
                this._isSearchSelf = false;
                // Both flags false: only the cursor node's own name is tested. Its descendants
                // follow it in tree order, so an upward search has already passed them.
                if (this.MatchNode(tempNode, keyWord, false, false))
                {
                    return true;
                }
            }

            //-> 先查找同级匹配节点
            if (this.MatchBeforeNode(tempNode, keyWord, false, false))
            {
                return true;
            }

            //-> 再查找父节点
            while (tempNode.ParentNode != null)
            {
                // Only the parent's own name is tested. Its other children either were just
                // scanned as earlier siblings or come after the cursor.
                if (this.MatchNode(tempNode.ParentNode, keyWord, false, false))
                {
                    return true;
                }
                if (this.MatchBeforeNode(tempNode.ParentNode, keyWord, false, false))
                {
                    return true;
                }
                tempNode = tempNode.ParentNode;
            }
            return false;
        }

        /// <summary>
        /// 查询模板树下一个
        /// </summary>
        /// <returns></returns>
        private bool DoSearchTemplateNodeDown(string keyWord)
        {
            TreeListNode tempNode = this.CurNode;
            // rootNode is the top ancestor of the template tree's current node and bounds the
            // climb below.
            TreeListNode rootNode = this.GetTemplateRootNode;
            if (tempNode == null)
            {
                return false;
            }
            if (this._isSearchSelf)
            {
                this._isSearchSelf = false;
                // MatchTemplateNode takes isSearchDown before isMathChild, the reverse of
                // MatchNode, so true, false here tests only this node's name.
                if (this.MatchTemplateNode(tempNode, keyWord, true, false))
                {
                    return true;
                }
            }
            if (this.MatchTemplateChildNode(tempNode, keyWord))
            {
                return true;
            }
            // Each step checks the siblings after tempNode, then the siblings after its parent,
            // then climbs one level. The loop ends when tempNode reaches rootNode, so the root's
            // own siblings are not scanned.
            while (tempNode != rootNode)
            {
                if (this.MatchNextNode(tempNode, keyWord, true))
                {
                    return true;
                }
                if (this.MatchNextNode(tempNode.ParentNode, keyWord, true))
                {
                    return true;
                }
                tempNode = tempNode.ParentNode;
            }
            return false;
        }

        /// <summary>
        /// 查询模板树上一个
        /// </summary>
        /// <returns></returns>
        private bool DoSearchTemplateNodeUp(string keyWord)
        {
            TreeListNode rootNode = this.GetTemplateRootNode;
            TreeListNode tempNode = this.CurNode;
            if (tempNode == null)
            {
                return false;
            }
            if (this._isSearchSelf)
            {
                this._isSearchSelf = false;
                // Both flags false: only the cursor node's own name is tested, as in the
                // project-tree upward search.
                if (this.MatchTemplateNode(tempNode, keyWord, false, false))
                {
                    return true;
                }
            }

            //-> 先查找同级匹配节点
            if (this.MatchBeforeNode(tempNode, keyWord, true, false))
            {
                return true;
            }

            //-> 再查找父节点
            while (tempNode != rootNode)
            {
                // Same climb as the project upward search: the parent's own name, then its earlier
                // siblings with their subtrees. Here the climb is bounded by rootNode instead of
                // by a missing parent.
                if (this.MatchTemplateNode(tempNode.ParentNode, keyWord, false, false))
                {
                    return true;
                }
                if (this.MatchBeforeNode(tempNode.ParentNode, keyWord, true, false))
                {
                    return true;
                }
                tempNode = tempNode.ParentNode;
            }
            return false;
        }

        /// <summary>
        /// 匹配前面兄弟节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="keyWord"></param>
        /// <param name="isTemplateNode"></param>
        /// <returns></returns>
        private bool MatchBeforeNode(TreeListNode node, string keyWord, bool isTemplateNode = false, bool isSearchDown = true)
        {
            // Null input returns false. A top-level node has no parent and also returns false, so
            // this method never visits earlier top-level nodes.
            if (node == null)
            {
                return false;
            }
            if (node.ParentNode != null && node.ParentNode.Nodes.Count > 0)
            {
                // Walks backwards from the nearest earlier sibling to the first child, so the
                // closest match before the node wins.
                for (int i = node.ParentNode.Nodes.IndexOf(node) - 1; i >= 0; i--)
                {
                    TreeListNode childNode = node.ParentNode.Nodes[i];
                    if (isTemplateNode)
                    {
                        // The two matchers take their flags in opposite order. Both calls here ask
                        // for a subtree search in the given direction.
                        if (this.MatchTemplateNode(childNode, keyWord, isSearchDown, true))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (this.MatchNode(childNode, keyWord, true, isSearchDown))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 匹配后面所有兄弟节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="keyWord"></param>
        /// <param name="isTemplateNode"></param>
        /// <returns></returns>
        private bool MatchNextNode(TreeListNode node, string keyWord, bool isTemplateNode = false)
        {
            // Needs a node with a parent; null or top-level input returns false.
            if (node?.ParentNode != null && node != null && node.ParentNode?.Nodes.Count > 0)
            {
                // Scans the siblings after node, nearest first. The defaulted flags search each
                // sibling and then its subtree downward.
                for (int i = node.ParentNode.Nodes.IndexOf(node) + 1; i < node.ParentNode.Nodes.Count; i++)
                {
                    TreeListNode childNode = node.ParentNode.Nodes[i];
                    if (isTemplateNode)
                    {
                        if (this.MatchTemplateNode(childNode, keyWord))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (this.MatchNode(childNode, keyWord))
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// 匹配节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        private bool MatchNode(TreeListNode node, string keyWord, bool isMathChild = true, bool isSearchDown = true)
        {
            // Downward tests the node before its subtree (pre-order); upward tests the subtree,
            // last child first, before the node. Example: for P with children A and B, down visits
            // P, A, B and up visits B, A, P.
            if (isSearchDown)
            {
                // node must be non-null and hold a ProjectTreeNode. Unlike MatchTemplateNode there
                // is no null check, so null input throws.
                ProjectTreeNode contentTemp = (ProjectTreeNode)node.Content;
                if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                {
                    if (isMathChild)
                    {
                        // On a hit, the node's children are loaded if child matching is on. The
                        // keyword is recorded, the node and its parent are expanded, and the node
                        // is focused, which ends the search.
                        this.ExpandChildNodes(node, contentTemp);
                    }
                    this.SaveKeyWords(keyWord, node);
                    this.ExpandedNode(node);
                    this.ProjectOperation.ProjectTree.FocusNode(node, true);
                    return true;
                }
                if (isMathChild && this.MatchChildNode(node, keyWord, isSearchDown))
                {
                    return true;
                }
            }
            else
            {
                if (isMathChild && this.MatchChildNode(node, keyWord, isSearchDown))
                {
                    return true;
                }
                ProjectTreeNode contentTemp = (ProjectTreeNode)node.Content;
                if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                {
                    if (isMathChild)
                    {
                        this.ExpandChildNodes(node, contentTemp);
                    }
                    this.SaveKeyWords(keyWord, node);
                    this.ExpandedNode(node);
                    this.ProjectOperation.ProjectTree.FocusNode(node, true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 匹配模板
        /// </summary>
        /// <param name="node"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        private bool MatchTemplateNode(TreeListNode node, string keyWord, bool isSearchDown = true, bool isMathChild = true)
        {
            // Null input returns false. Otherwise it follows the same order and hit handling as
            // MatchNode, but on TemplateTreeNode content and the template tree's focus.
            if (node == null)
            {
                return false;
            }
            if (isSearchDown)
            {
                TemplateTreeNode contentTemp = (TemplateTreeNode)node.Content;
                if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                {
                    if (isMathChild)
                    {
                        this.ExpandTemplateTreeChildNodes(node, contentTemp);
                    }
                    this.SaveKeyWords(keyWord, node);
                    this.ExpandedNode(node);
                    this._templateOperation.TemplateTree.FocusNode(node, true);
                    return true;
                }
                if (isMathChild && this.MatchTemplateChildNode(node, keyWord, isSearchDown))
                {
                    return true;
                }
            }
            else
            {
                if (isMathChild && this.MatchTemplateChildNode(node, keyWord, isSearchDown))
                {
                    return true;
                }
                TemplateTreeNode contentTemp = (TemplateTreeNode)node.Content;
                if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                {
                    if (isMathChild)
                    {
                        this.ExpandTemplateTreeChildNodes(node, contentTemp);
                    }
                    this.SaveKeyWords(keyWord, node);
                    this.ExpandedNode(node);
                    this._templateOperation.TemplateTree.FocusNode(node, true);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 匹配子节点
        /// </summary>
        /// <param name="tempNode"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        private bool MatchChildNode(TreeListNode tempNode, string keyWord, bool isSearchDown = true)
        {
            // Loads the children from the project operation before looking, so children not yet
            // loaded in the tree are searched too. Every node the search visits is loaded this
            // way.
            ProjectTreeNode tempContent = (ProjectTreeNode)tempNode.Content;
            this.ExpandChildNodes(tempNode, tempContent);
            if (isSearchDown)
            {
                // Downward: each child's name, then its whole subtree, before moving to the next
                // child.
                foreach (TreeListNode childNode in tempNode.Nodes)
                {
                    ProjectTreeNode contentTemp = (ProjectTreeNode)childNode.Content;
                    if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                    {
                        this.SaveKeyWords(keyWord, childNode);
                        this.ExpandedNode(childNode);
                        this.ProjectOperation.ProjectTree.FocusNode(childNode, true);
                        return true;
                    }
                    if (this.MatchChildNode(childNode, keyWord, isSearchDown))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Upward: from the last child back to the first, each child's subtree first and
                // then its own name.
                for (int i = tempNode.Nodes.Count - 1; i >= 0; i--)
                {
                    TreeListNode childNode = tempNode.Nodes[i];
                    if (this.MatchChildNode(childNode, keyWord, isSearchDown))
                    {
                        return true;
                    }
                    ProjectTreeNode contentTemp = (ProjectTreeNode)childNode.Content;
                    if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                    {
                        this.SaveKeyWords(keyWord, childNode);
                        this.ExpandedNode(childNode);
                        this._projectOperation.ProjectTree.FocusNode(childNode, true);
                        return true;
                    }
                }
            }
     

            return false;
        }

        /// <summary>
        /// 匹配模板子节点
        /// </summary>
        /// <param name="tempNode"></param>
        /// <param name="keyWord"></param>
        /// <returns></returns>
        private bool MatchTemplateChildNode(TreeListNode tempNode, string keyWord, bool isSearchDown = true)
        {
            // Loads the children through the template operation before scanning, as MatchChildNode
            // does for the project tree.
            TemplateTreeNode tempContent = (TemplateTreeNode)tempNode.Content;
            this.ExpandTemplateTreeChildNodes(tempNode, tempContent);
            if (isSearchDown)
            {
                foreach (TreeListNode childNode in tempNode.Nodes)
                {
                    TemplateTreeNode contentTemp = (TemplateTreeNode)childNode.Content;
                    if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                    {
                        this.SaveKeyWords(keyWord, childNode);
                        this.ExpandedNode(childNode);
                        this._templateOperation.TemplateTree.FocusNode(childNode, true);
                        return true;
                    }
                    // The recursive call omits isSearchDown, so below the first level the template
                    // subtree is always scanned top-down. The upward branch passes its direction
                    // on instead.
                    if (this.MatchTemplateChildNode(childNode, keyWord))
                    {
                        return true;
                    }
                }
            }
            else
            {
                // Upward: from the last child back, each child's subtree in upward order before
                // its own name.
                for (int i = tempNode.Nodes.Count - 1; i >= 0; i--)
                {
                    TreeListNode childNode = tempNode.Nodes[i];
                    if (this.MatchTemplateChildNode(childNode, keyWord, isSearchDown))
                    {
                        return true;
                    }
                    TemplateTreeNode contentTemp = (TemplateTreeNode)childNode.Content;
                    if (this.IsContainKeyWord(keyWord, contentTemp.NodeName))
                    {
                        this.SaveKeyWords(keyWord, childNode);
                        this.ExpandedNode(childNode);
                        this._templateOperation.TemplateTree.FocusNode(childNode, true);
                        return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// 展开节及父节点
        /// </summary>
        /// <param name="node"></param>
        private void ExpandedNode(TreeListNode node)
        {
            if (node == null)
            {
                return;
            }
            // Only the node and its direct parent are expanded; higher ancestors are left as they
            // are.
            node.IsExpanded = true;
            if (node.ParentNode != null)
            {
                if (!node.ParentNode.IsExpanded)
                {
                    node.ParentNode.IsExpanded = true;
                }
            }
        }

        /// <summary>
        /// 展开子节点
        /// </summary>
        /// <param name="tempNode"></param>
        /// <param name="tempContent"></param>
        private void ExpandChildNodes(TreeListNode tempNode, ProjectTreeNode tempContent)
        {
            bool needLoad = false;
            // The child data is fetched on every call, even when no reload follows.
            List<ProjectTreeNode> data = this._projectOperation.GetChildNodes(tempContent);
            // Reloads when the node is collapsed or its loaded child count differs from the data.
            // An expanded node showing 3 children against 5 in the data is reloaded; one already
            // showing 5 is not.
            if (tempNode.IsExpanded)
            {
                //判断子节点树上的节点书是否已经加载了底层的树节点. 如果未加载, 则去掉. 下次展开的时候再加载. 
                if (tempNode.Nodes.Count != data.Count)
                {
                    needLoad = true;
                }
            }
            else
            {
                needLoad = true;
            }
            // Nothing is loaded when the data is empty. The single & evaluates both bool operands
            // but gives the same result as &&.
            if (data.Count > 0 & needLoad)
            {
                this._projectOperation.ProjectTree.LoadTree(tempNode, data);
                // The node's state is stored through the project operation only after a reload.
                this._projectOperation.SaveProjectTreeNodeState(tempNode); //-> 保存节点状态
            }
        }

        /// <summary>
        /// 展开模板树子节点
        /// </summary>
        /// <param name="tempNode"></param>
        /// <param name="tempContent"></param>
        private void ExpandTemplateTreeChildNodes(TreeListNode tempNode, TemplateTreeNode tempContent)
        {
            this._templateOperation.ExpandTemplateTreeChildNodes(tempNode, tempContent);
        }

        // 查询关键字是否存在(不区分大小写)
        private bool IsContainKeyWord(string keyWord, string value)
        {
            return CommonHelper.IsContainKeyWord(keyWord, value);
        }

        /// <summary>
        /// 获取模板树根节点  查找范围 当前单元表节点(没有选择时为根节点).暂时为根节点 七月 24 2017
        /// </summary>
        /// <returns></returns>
        private TreeListNode GetTemplateRootNode
        {
            get
            {
                // Returns null when the template tree or its current node is missing. Otherwise it
                // climbs parents to the top ancestor, so the search range is the whole branch
                // containing the current node.
                TreeListNode parentNode = this._templateOperation.TemplateTree?.CurNode;
                if (parentNode == null)
                {
                    return null;
                }
                TreeListNode tempNode = parentNode;
                while (tempNode.ParentNode != null)
                {
                    tempNode = tempNode.ParentNode;
                }
                return tempNode;
            }
        }

        /// <summary>
        /// 获取模板树最后节点
        /// </summary>
        /// <returns></returns>
        public TreeListNode GetTemplateLastNode
        {
            get
            {
                TreeListNode tempNode = this.GetTemplateRootNode;
                if (tempNode == null)
                {
                    return null;
                }
                // Follows the last child at each level. On reaching a node with no loaded
                // children, it asks the template operation to load them and continues if that
                // produced any. The result is the deepest last descendant: the final node in
                // downward order and the start of an upward wrap.
                while (tempNode.Nodes.Count != 0)
                {
                    tempNode = tempNode.Nodes[tempNode.Nodes.Count - 1];
                    if (tempNode.Nodes.Count == 0)
                    {
                        this._templateOperation.LoadChildNodes(tempNode);
                    }
                }
                return tempNode;
            }
        }

        /// <summary>
        /// 获取命中定位节点
        /// </summary>
        public TemplateTreeNode[] LocationNodeList { get; set; }

        /// <summary>
        ///  节点定位 搜索定位
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Location(object sender, RoutedEventArgs e)
        {
            if (this.TemplateOperation == null || this.TemplateTreeControl == null || this.TemplateTreeControl.View == null || this.TemplateTreeControl.View.Nodes == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.StrNoOpenTemplate);
                return;
            }
            string keyWord = this.CBELocationContent.Text; //定位时只用首排列关键字(格式: K21)
            if (string.IsNullOrEmpty(keyWord) || keyWord.Equals(this.CBELocationContent.NullText))
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, string.Format(Variable.StrNullAlertMessages, Variable.iPro["search"]));
                return;
            }
            // The button is disabled and old results are cleared before the work starts; finally
            // enables the button again.
            this.BtnLocation.IsEnabled = false;
            this.LocationNodeList = null;
            this.LBELocationContent.ItemsSource = null;
            this.SaveKeyWord(keyWord);
            // Unlike SearchNext, the waiting view is shown here, before the task is queued.
            DXSplashScreen.WaitingView.Show(string.Format(Variable.StrSearchAlertMessages, Variable.iPro["templateRange"]));//-> 启用线程
            Task.Factory.StartNew(() =>
            {
                this.Dispatcher.Invoke(() =>
                {
                    try
                    {
                        // The search scope comes from the template tree's current node. With no
                        // current node, the early return still runs finally, which closes the
                        // waiting view and enables the button.
                        TemplateTreeNode tempContent = (TemplateTreeNode)this._templateOperation.TemplateTree?.CurNode?.Content;
                        if (tempContent == null)
                        {
                            return;
                        }
                        // The hits become the list's items. The first hit is located in the tree
                        // and becomes CurrentTemplateNode; both are null when there are no hits.
                        this.LocationNodeList = this._templateOperation.SearchTemplateNode(tempContent.TemplateMge, tempContent.UserTemplateMge, keyWord, true).ToArray();
                        this._templateOperation.LocateNode(this.LocationNodeList?.FirstOrDefault(), true);
                        this.LBELocationContent.ItemsSource = this.LocationNodeList;
                        this.CurrentTemplateNode = this.LocationNodeList?.FirstOrDefault();
                    }
                    finally
                    {
                        DXSplashScreen.WaitingView.Close();
                        this.BtnLocation.IsEnabled = true;
                    }
                });
            });
        }

        /// <summary>
        /// 存储定位查询选择项列表,下次使用
        /// </summary>
        /// <param name="keyWord"></param>
        private void SaveKeyWord(string keyWord)
        {
            // A repeated keyword keeps its old position and is not moved to the newest end.
            // Example: history a, b, c, d, e plus f gives six entries; BindData shows f, e, d, c,
            // b and trims the list to b, c, d, e, f.
            if (!SelectAndLocationItemList.Contains(keyWord))
            {
                SelectAndLocationItemList.Add(keyWord);
            }
            this.BindData();
        }

        /// <summary>
        /// 展开模板树子节点
        /// </summary>
        /// <param name="node"></param>
        private void ExpandTemplateChildNode(TreeListNode node)
        {
            // Uses the window's own template operation.
            ExpandTemplateChildNode(node, _templateOperation);
        }

        /// <summary>
        /// 展开模板树子节点
        /// </summary>
        /// <param name="node"></param>
        /// <param name="operation"></param>
        private void ExpandTemplateChildNode(TreeListNode node, TemplateOperation operation)
        {
            // node.Content must be a TemplateTreeNode.
            TemplateTreeNode tempContent = (TemplateTreeNode)node.Content;
            bool needLoad = false;
            List<TemplateTreeNode> data = operation.GetChildNodes(tempContent);
            // Null or empty child data leaves the node unchanged.
            if (data != null && data.Count > 0)
            {
                // Filtering happens before the count comparison. Example: four child records with
                // one removed leaves three, and an expanded node already showing three children is
                // not reloaded.
                data?.RemoveAll(x => x.TypeId == 16);// 移除单元表
                if (node.IsExpanded)
                {
                    //判断子节点树上的节点是否已经加载了底层的树节点. 如果未加载, 则去掉. 下次展开的时候再加载. 
                    if (node.Nodes.Count != data.Count)
                    {
                        needLoad = true;
                    }
                }
                else
                {
                    needLoad = true;
                }
                if (data.Count > 0 & needLoad)
                {
                    operation.TemplateTree.LoadTree(node, data);
                }
            }
        }

        /// <summary>
        /// 创建单元表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CreateTable(object sender, RoutedEventArgs e)
        {
            if (this.ProjectOperation == null || !this.ProjectOperation.Opened())
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.StrNoOpenProject);
                return;
            }
            if (this.TemplateOperation == null || this.TemplateTreeControl == null || this.TemplateTreeControl.View == null || this.TemplateTreeControl.View.Nodes == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.StrNoOpenTemplate);
                return;
            }
            //如果是模板树上, 选择的是定位列表 则定位单元表节点对象不会为空
            if (this.CurrentTemplateNode == null)
            {
                PmShowBox.ShowConfirmBox(MessageBoxType.Error, Variable.iPro["LocationNodeIsEmpty"]);
                return;
            }
            // The cell is created by whatever recipient is registered for this message type and
            // token; this window only sends the chosen node.
            Messenger.Default.Send<CreateNewCellByTemplateMessage>(new CreateNewCellByTemplateMessage() { CurrentTemplateNode = this.CurrentTemplateNode }, Constant.MessageTokens.CreateNewCellByTemplateToken);
        }
        /// <summary>
        /// 从文件读出之前保存的查询和定位记录
        /// </summary>
        public void GetSelectAndLocationFile()
        {
            // Empty text leaves the current list as it is. Otherwise the list is replaced by the
            // entries split on the same comma that SaveSelectAndLocationFile joins with.
            string cacheStr = FileHelper.ReadFile(Variable.UserSearchAndLocationPath);
            if (!string.IsNullOrEmpty(cacheStr))
            {
                SelectAndLocationItemList = cacheStr.Split(',').ToList();
            }
        }
        /// <summary>
        /// 把查询和定位记录保存到本地文件里
        /// </summary>
        public void SaveSelectAndLocationFile()
        {
            // Keeps the newest five. With fewer entries the skip count is negative, which
            // Enumerable.Skip treats as zero. Example: eight entries skip three; three entries
            // skip -2 and all three are written.
            string cacheStr = string.Join(",", SelectAndLocationItemList.Skip(SelectAndLocationItemList.Count - 5));
            FileHelper.AsynWriteFile(Variable.UserSearchAndLocationPath, cacheStr);
        }

        /// <summary>
        /// 取消操作
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Cancel(object sender, RoutedEventArgs e)
        {
            // Same steps as OnClosing: save the history, clear the keyword dictionary, hide, then
            // notify the parent with the string "True".
            this.SaveSelectAndLocationFile();
            ClearKeyWord();
            this.Hide();
            this.CloseSearchViewHandler?.Invoke(true.ToString());
        }

        /// <summary>
        /// 声明一个父窗体关闭子窗体的方法
        /// </summary>
        /// <param name="sender"></param>
        public delegate void EventHandler(string sender);

        /// <summary>
        /// 父窗口响应事件
        /// </summary>
        public event EventHandler CloseSearchViewHandler;

        /// <summary>
        /// Inside SearchView, the name EventHandler refers to the nested string delegate, not
        /// System.EventHandler.
        /// </summary>
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            this.SaveSelectAndLocationFile();
            ClearKeyWord();
            this.Hide();
            // Cancelling the close keeps the window alive but hidden, so the owner can show the
            // same instance again with its results.
            e.Cancel = true;
            this.CloseSearchViewHandler?.Invoke(true.ToString());
        }

        /// <summary>
        /// 双击选择当前单元表节点
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnListViewItemDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Relocates the tree to CurrentTemplateNode, which is set by the last location or by a
            // click on a list entry. A null node is passed to LocateNode as it is.
            this._templateOperation.LocateNode(this.CurrentTemplateNode, true);
        }
        /// <summary>
        /// 选择
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TextBlock textBlock = sender as TextBlock;
            if (textBlock != null)
            {
                // Tag must hold a Guid string, or Guid.Parse throws FormatException. An Id missing
                // from LocationNodeList sets CurrentTemplateNode to null.
                Guid currentId = Guid.Parse(textBlock.Tag.ToString());
                this.CurrentTemplateNode = this.LocationNodeList.FirstOrDefault(i => i.Id == currentId);
            }
        }

        /// <summary>
        /// 如果改变查询范围时就清理记录
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Changing range or direction discards the matches recorded so far.
            ClearKeyWord();
        }
        #endregion 方法
    }
    #endregion SearchView
}
