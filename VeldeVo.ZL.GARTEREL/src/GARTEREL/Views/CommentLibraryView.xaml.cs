/*
 * Loads comment entries from two XML files into a grid, lets the user add, edit and delete them,
 * and writes the result back to the user file. The constructor merges the files once into
 * CommentList, which keeps deleted entries flagged instead of dropping them. BindData shows only
 * undeleted entries ordered by Id, and SetCurrentComment maps the focused row back to an entry
 * using that same order. Edit, Add and Delete set isUpdated, and closing the window saves when it
 * is set. EditCommentIndex records the one row handle whose cell may be edited, and SetEditorState
 * reapplies it after each focus change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Models.Xml;
using VeldeVo.ZL.Library.XML;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;
using VeldeVo.ZL.Entity;

namespace VeldeVo.ZL.GARTEREL.Views
{
    /// <summary>
    /// CommentLibraryView.xaml 的交互逻辑
    /// </summary>
    public partial class CommentLibraryView : BaseWindow
    {
        /// <summary>
        /// Holds every entry, including ones flagged IsDelete; these stay in the list so they are
        /// written back on save.
        /// </summary>
        public List<CommentInfo> CommentList;
        CommentInfo currentComment;
        /// <summary>
        /// Reassigned on each GetCommentList call, so after the constructor it is the handle
        /// created for the user file, which SaveCommentList then uses.
        /// </summary>
        XmlHandle xmlHandle;
        public CommentInfo CurrentComment
        {
            get { return currentComment; }
            set { currentComment = value; }
        }
        /// <summary>
        /// Set by Add, Edit and Delete; OnClosing saves only when it is true.
        /// </summary>
        bool isUpdated;
        /// <summary>
        /// Row handle of the single row whose cell may be edited; SetEditorState compares it with
        /// the focused handle.
        /// </summary>
        int editCommentIndex;
        public int EditCommentIndex
        {
            get { return editCommentIndex; }
            set { editCommentIndex = value; }
        }

        public CommentLibraryView()
        {
            CommentList = new List<CommentInfo>();
            InitializeComponent();
            SetCommentList();
            BindData();
        }

        private CommentList GetCommentList(string filePath)
        {
            xmlHandle = new XmlHandle(filePath);
            return xmlHandle.Parse<CommentList>(filePath, false);
        }
        private void SetCommentList()
        {
            // The user file gives the base list; a default entry is appended only if IsDefult is
            // set and its CommentId is not already present, so the user copy of an entry wins.
            CommentList mergerCommentList = GetCommentList(Variable.DefaultCommentFilePath);
            CommentList userCommentList = GetCommentList(Variable.UserCommentFilePath);

            if (userCommentList != null && userCommentList.CommentInfoList != null)
            {
                CommentList = userCommentList.CommentInfoList;
            }
            if (mergerCommentList != null && mergerCommentList.CommentInfoList != null)
            {
                foreach (CommentInfo com in mergerCommentList.CommentInfoList)
                {
                    if (CommentList.FirstOrDefault(i => i.CommentId == com.CommentId) == null && com.IsDefult)
                    {
                        CommentList.Add(com);
                    }
                }
            }

            // Null when no undeleted entry exists.
            CurrentComment = CommentList.Where(i => !i.IsDelete).ToList().FirstOrDefault();
        }

        private void BindData(int focusedIndex = 0, bool isRefreashId = false)
        {
            List<CommentInfo> tempList = CommentList.Where(i => !i.IsDelete).ToList();
            // Renumbers the visible entries 1..N in list order, changing Id on the shared objects;
            // for example, after Id 2 of Ids 1,2,3 is deleted, the remaining entries become 1 and
            // 2.
            if (isRefreashId)
            {
                CommentInfo[] comArr = new CommentInfo[tempList.Count];
                tempList.CopyTo(comArr);
                tempList.Clear();
                for (int i = 0; i < comArr.Length; i++)
                {
                    CommentInfo com = comArr[i];
                    com.Id = i + 1;
                    tempList.Add(com);
                }
            }

            gridCommentList.ItemsSource = tempList.OrderBy(o => o.Id).ToList(); ;

            //聚焦规则(之前最后一条或之后第一条且在显示范围内)
            if (focusedIndex >= 0 && focusedIndex < int.MaxValue)
            {
                gridCommentList.View.FocusedRowHandle = focusedIndex;
                gridCommentList.Focus();
            }
        }
        private void SaveCommentList()
        {
            CommentList saveList = new CommentList();
            // An empty list leaves CommentInfoList unset on the saved object.
            if (CommentList != null && CommentList.Count > 0)
            {
                saveList.CommentInfoList = CommentList;
            }
            xmlHandle.Save(Variable.UserCommentFilePath, saveList);
        }
        private void SetCurrentComment()
        {
            int focusedIndex = gridCommentList.View.FocusedRowHandle;
            // Negative handles leave CurrentComment unchanged.
            if (focusedIndex == int.MinValue || focusedIndex < 0) return;

            if (CommentList != null && CommentList.Count > 0)
            {
                List<CommentInfo> tempList = CommentList.Where(i => !i.IsDelete).OrderBy(o => o.Id).ToList();
                // Row handles are mapped to the visible entries ordered by Id, the same order as
                // ItemsSource.
                CurrentComment = tempList.Count - 1 >= focusedIndex ? tempList[focusedIndex] : null;
            }
            else
            {
                CurrentComment = null;
            }
        }
        /// <summary>
        /// 编辑批注库
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Edit(object sender, RoutedEventArgs e)
        {
            if (CurrentComment == null) return;

            isUpdated = true;
            //此时当前编辑的批注的项变为可编辑状态,其他非当前编辑的项应该变为只读，否则会出现当前编辑的项不可编辑的情况。
            EditCommentIndex = gridCommentList.View.FocusedRowHandle;
            SetEditorState();

            //将被停用的批注项启用
            CommentInfo com = CommentList.FirstOrDefault(i => i.CommentId == CurrentComment.CommentId);
            com.IsDefult = false;
            CurrentComment = com;

            // Column index 1 is made writable here, and its editor is opened below.
            gridCommentList.CurrentColumn = gridCommentList.Columns[1];
            gridCommentList.CurrentColumn.ReadOnly = false;

            gridCommentList.Focus();

            //当前编辑的项应该在里面
            //因为tableView是代码设置的焦点项,不是点击获取的焦点项
            //所以代码Focus()之后可能获取的是gridListView的焦点项(双击时候)
            //而非tableView的焦点项
            commentListView.ShowEditor();
        }
        /// <summary>
        /// 新建批注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Add(object sender, RoutedEventArgs e)
        {
            isUpdated = true;

            int maxId = 0;
            List<CommentInfo> tempList = CommentList?.Where(i => !i.IsDelete)?.ToList();
            if (tempList != null && tempList.Count > 0)
            {
                // The new Id is one above the largest visible Id; for example, Ids 1,2,5 give 6.
                maxId = tempList.Max(c => c.Id);
            }
            CurrentComment = new CommentInfo() { Id = maxId + 1, IsDefult = false, CommentId = System.Guid.NewGuid().ToString() };
            CommentList.Add(CurrentComment);

            // The new entry has the largest Id, so it is the last row; with N visible rows before
            // it, its zero-based handle is N, e.g. 3 rows give handle 3.
            int want = tempList != null ? tempList.Count : 0;
            EditCommentIndex = want;

            BindData(want);

            // Edit takes the new entry as CurrentComment and opens its editor on the focused row.
            Edit(sender, e);
        }
        private void SetFocus(int rowHandle)
        {
            gridCommentList.View.FocusedRowHandle = rowHandle;
        }
        /// <summary>
        /// 删除批注
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Delete(object sender, RoutedEventArgs e)
        {
            if (CurrentComment == null) return;

            isUpdated = true;

            // Targets the row above the deleted one once the grid is rebound.
            int wantHandle = gridCommentList.View.FocusedRowHandle - 1;

            CommentInfo com = CommentList.FirstOrDefault(i => i.CommentId == CurrentComment.CommentId);
            if (com != null)
            {
                com.IsDelete = true;
                // Removing and re-adding moves the flagged entry to the end of the list, so
                // renumbering in BindData skips it. It stays in CommentList, and the save runs at
                // once instead of waiting for close.
                CommentList.Remove(com);
                CommentList.Add(com);
                BindData(wantHandle, true);
                SaveCommentList();
            }
        }
        /// <summary>
        /// 序号这一列多了个双击事件。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableView_FocusedRowChanged(object sender,FocusedRowHandleChangedEventArgs e)
        {
            // Editing rights are recomputed for the new row before CurrentComment is updated.
            SetEditorState();
            SetCurrentComment();

            //消化掉双击触发聚集已选择非所需的消息,该消息应该是父级传达
            e.Handled = true;
        }
        private void SetEditorState()
        {
            gridCommentList.CurrentColumn.AllowEditing = EditCommentIndex == gridCommentList.View.FocusedRowHandle ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
        }
        private void CommentListView_MouseDoubleClick(object sender,MouseButtonEventArgs e)
        {
            // Setting DialogResult closes the window, so OnClosing runs with CurrentComment as set
            // by the row focus.
            DialogResult = true;
        }
        protected override void OnClosing(CancelEventArgs e)
        {
            if (isUpdated)
            {
                SaveCommentList();

                // -99 matches no data row handle, so SetEditorState turns editing off.
                EditCommentIndex = -99;
                SetEditorState();
            }

            int orig = gridCommentList.View.FocusedRowHandle;
            // Moving focus to row 0 and back raises focused-row changes, so the focused-row
            // handler runs again for the original row, unless that row already was row 0.
            SetFocus(0);
            gridCommentList.View.Focus();
            SetFocus(orig);
        }
    }
}
