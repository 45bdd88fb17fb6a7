/*
 * Builds a two-item context menu, rename and delete, for example rows in a tree list, acting on
 * the `DbTemplateExample` in `CurNode.Content`. The handlers rely on properties set by the caller:
 * `CurrentTemplateNode`, `TemplateOperation`, `ProjectOperation`, `ExampleList`, `Control` and
 * `CurNodeId`. They choose the system or user template manager by `IsSysTemplate()`. Rename stores
 * the new name, updates the example object and broadcasts `UpdateExamplateNameToken`. Delete
 * removes the record, the example's file and side folder, and the list entry, then signals the
 * view.
 */
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Bussiness.Message;
using VeldeVo.ZL.Core;
using VeldeVo.ZL.Entity.Constant;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service.TreeListOper;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TemplateOperation = VeldeVo.ZL.Bussiness.TemplateOperation;

namespace VeldeVo.ZL.GARTEREL.Bussiness.ContextMenu
{
    public class ExampleContextMenu
    {
        #region 属性
        /// <summary>
        /// 示例列表
        /// </summary>
        public ObservableCollection<DbTemplateExample> ExampleList { get; set; }
        /// <summary>
        /// 表格控件
        /// </summary>
        public TreeListControl Control { get; set; }
        /// <summary>
        /// 当前节点
        /// </summary>
        public TreeListNode CurNode { get; set; }
        /// <summary>
        /// 当前节点的ID
        /// </summary>
        public Guid CurNodeId { get; set; }
        /// <summary>
        /// 示例操作右击菜单
        /// </summary>
        public System.Windows.Controls.ContextMenu ExampleOperationMenu;
        /// <summary>
        /// Shown or collapsed by `SetExampleOperationMenuVisibility` and
        /// `RefreshExampleOperationMenu`.
        /// </summary>
        private System.Windows.Controls.MenuItem _mReNameExample;
        private System.Windows.Controls.MenuItem _mDelExample;
        /// <summary>
        /// 当前实例化模板操作对象
        /// </summary>
        public TemplateOperation TemplateOperation { get; set; }

        public ProjectOperation ProjectOperation { get; set; }
        /// <summary>
        /// 模板节点
        /// </summary>
        public TemplateTreeNode CurrentTemplateNode { get; set; }
        /// <summary>
        /// 保持当前显示标志
        /// </summary>
        public bool IsKeepCurrentDisplayFlag { get; set; }
        #endregion

        #region 构造函数
        public ExampleContextMenu()
        {
            this.CreatedExampleOperationMenu();
        }
        #endregion

        #region 创建表格菜单

        /// <summary>
        /// 创建示例操作右击菜单
        /// </summary>
        private void CreatedExampleOperationMenu()
        {
            this.ExampleOperationMenu = new System.Windows.Controls.ContextMenu();
            this._mReNameExample = this.CreatedMenuItem("重命名", "MReNameExample", new System.Windows.RoutedEventHandler(this.ReNameExample_Click));
            this._mDelExample = this.CreatedMenuItem("删除选中行", "MDelExample", new System.Windows.RoutedEventHandler(this.DelExample_Click));

            this.ExampleOperationMenu.Items.Add(this._mReNameExample);
            this.ExampleOperationMenu.Items.Add(this._mDelExample);
        }

        /// <summary>
        /// The handler is attached only when `clickEvent` is non-null, so passing null gives an
        /// inert item.
        /// </summary>
        public System.Windows.Controls.MenuItem CreatedMenuItem(string header, string name, System.Windows.RoutedEventHandler clickEvent)
        {
            System.Windows.Controls.MenuItem menuItem = new System.Windows.Controls.MenuItem();
            menuItem.Header = header;
            menuItem.Name = name;
            if (clickEvent != null)
            {
                menuItem.Click += new System.Windows.RoutedEventHandler(clickEvent);
            }
            return menuItem;
        }

        /// <summary>
        /// 按照节点类型，显示对应的右击菜单
        /// </summary>
        /// <param name="type">节点类型</param>
        public void SetExampleOperationMenuVisibility(NodeMenuType type)
        {
            // Resets both items to visible first, so a module menu's collapsed state does not
            // carry over. Sheet, doc and unlisted types keep both items visible.
            RefreshExampleOperationMenu();
            switch (type)
            {
                case NodeMenuType.SetSheetMenu:
                case NodeMenuType.SetDocMenu:
                    break;
                case NodeMenuType.SetModuleMenu:
                    this._mReNameExample.Visibility = Visibility.Collapsed;
                    this._mDelExample.Visibility = Visibility.Collapsed;
                    break;
            }
        }


        /// <summary>
        /// 刷新表格右击菜单
        /// </summary>
        public void RefreshExampleOperationMenu()
        {
            this._mReNameExample.Visibility = Visibility.Visible;
            this._mDelExample.Visibility = Visibility.Visible;
        }
        #endregion

        #region 右击菜单实现代码
        private void ReNameExample_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CurNode == null)
            {
                return;
            }
            var example = CurNode.Content as DbTemplateExample;
            if (null == example)
            {
                return;
            }

            // Opens the naming window with the current name, a title and a label, kept above other
            // windows.
            var theForm = WindowsLoadManager.CreateWindow<SetName>(new object[] { example.ExampleName, "示例重命名", "新名称" });
            theForm.Topmost = true;
            // `ShowDialog` returns `bool?`, so cancel or close (false or null) changes nothing.
            if (theForm.ShowDialog() == true)
            {
                string newExampleName = theForm.TextContext.Text;
                string userName = ModuleService.Current.CloudService.GetUserInfo().UserName;
                // Records the current cloud user's name with the update, using the system or user
                // manager to match the example.
                bool isSuccess = example.IsSysTemplate() ?
                        this.TemplateOperation.UpdateExampleName(this.CurrentTemplateNode.TemplateMge, example.Id, newExampleName, userName)
                        : this.TemplateOperation.UpdateExampleName(this.CurrentTemplateNode.UserTemplateMge, example.Id, newExampleName, userName);
                // Updates the in-memory name and notifies listeners only after the stored update
                // succeeds.
                if (isSuccess)
                {
                    example.ExampleName = newExampleName;
                    Messenger.Default.Send(
                        new ExamplateModifyMessage { ExampleId = example.Id, ExampleName = newExampleName },
                        Constant.MessageTokens.UpdateExamplateNameToken);
                }
            }
        }


        private void DelExample_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (CurNode == null)
            {
                return;
            }
            if (ExampleList == null)
            {
                return;

            }
            // Rows whose content is not a `DbTemplateExample` are ignored, as are a missing node
            // or list.
            var example = CurNode.Content as DbTemplateExample;
            if (example == null)
            {
                return;
            }

            if (!PmShowBox.ShowChooseMessageBox("确实要删除选中的行吗？", MessageBoxDefaultButtonType.Second))
            {
                return;
            }

            int selectRow = Control?.View.FocusedRowHandle ?? 0;
            // Deletes by example id, passing the current node id as a string.
            bool isSuccess = example.IsSysTemplate() ?
                this.TemplateOperation.DeleteExample(this.CurrentTemplateNode.TemplateMge, example.Id, CurNodeId.ToString())
                : this.TemplateOperation.DeleteExample(this.CurrentTemplateNode.UserTemplateMge, example.Id, CurNodeId.ToString());
            if (isSuccess)
            {
                // 删除对应文件
                string theFullName = ProjectOperation.GetExmplateFullPath(example);
                DirectoryInfo info = new DirectoryInfo(theFullName);
                if (info != null)
                {
                    string theDirectory = $"{info?.Parent.FullName}\\{PathConst.Example}\\{info?.Name.Replace(info?.Extension, "")}";
                    if (Directory.Exists(theDirectory))
                    {
                        Directory.Delete(theDirectory, true);
                    }
                }
                // The file is removed after its folder, and only if it exists.
                if (File.Exists(theFullName))
                {
                    File.Delete(theFullName);
                }

                // The flag is set before the example leaves `ExampleList`.
                this.IsKeepCurrentDisplayFlag = true;
                ExampleList.Remove(example);
                // Without a control, the method stops after removing the list entry: no scroll and
                // no `SetCurrentExamplateToken` message.
                if (this.Control == null)
                {
                    return;
                }
                // Scrolls the row now focused after the removal into view, then sends an empty
                // string on `SetCurrentExamplateToken`.
                this.Control.View.ScrollIntoView(this.Control.View.FocusedRowHandle);
                Messenger.Default.Send("", Constant.MessageTokens.SetCurrentExamplateToken);
            }
        }
        #endregion
    }
}
