/*
 * Builds the right-click menu of a sheet tab and sends each choice to the `ICellOper` held in
 * `MCellOper`. The menu has six items: insert before or after, copy-insert before or after,
 * delete, and rename. The constructor builds it with `authorityUse` false, so every item gets its
 * click handler. Each item also carries an id, an order and authority group/key values. Once the
 * items are added, each one's name and node name are reported to `SoftService.SensorsFuncCommand`.
 * `MCellOper` must be set for clicks to act; the insert and delete handlers do nothing while it is
 * null.
 */
using DevExpress.Xpf.Grid;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Enum;
using VeldeVo.ZL.GARTEREL.Controls.AuthorisedControls;
using VeldeVo.ZL.GARTEREL.Pack;
using VeldeVo.ZL.GARTEREL.Views;
using VeldeVo.ZL.Service;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.Bussiness.ContextMenu
{
    /// <summary>
    /// 单元格右击菜单
    /// </summary>
    public class CellSheetTabContextMenu
    {
        #region 属性

        /// <summary>
        /// 表格操作
        /// </summary>
        public ICellOper MCellOper { get; set; }
        /// <summary>
        /// 表格子菜单
        /// </summary>
        public System.Windows.Controls.ContextMenu TabSheetPopupMenu { get; set; }
        #endregion

        #region 构造函数

        public CellSheetTabContextMenu()
        {
            // Passing false means `CreatedAuthorityMenuItem` attaches the click handlers.
            this.CreatedTabMenu(false);
        }
        #endregion

        #region 创建表格菜单

        private AuthorityMenuItem _mInsertAheadSheet;
        private AuthorityMenuItem _mInsertAfterSheet;
        private AuthorityMenuItem _mInsertAheadCopySheet;
        private AuthorityMenuItem _mInsertAfterCopySheet;
        private AuthorityMenuItem _mDeleteCurrentSheet;
        private AuthorityMenuItem _mRenameSheet;
        /// <summary>
        /// The click handler is attached only when `authorityUse` is false and `clickEvent` is
        /// non-null. Numeric values are copied only when above zero, and strings only when
        /// non-empty. For example, `parentId` -1 leaves `ParentId` at the item's default.
        /// </summary>
        private AuthorityMenuItem CreatedAuthorityMenuItem(string header, string name, System.Windows.RoutedEventHandler clickEvent, int id, int parentId, string nNodeName, int orderId, string authorityGroup, string authorityKey, bool authorityUse)
        {
            AuthorityMenuItem authorityMenuItem = new AuthorityMenuItem();
            authorityMenuItem.Header = header;
            authorityMenuItem.Name = name;
            if (!authorityUse && clickEvent != null)
            {
                authorityMenuItem.Click += new System.Windows.RoutedEventHandler(clickEvent);
            }
            if (id > 0)
            {
                authorityMenuItem.Id = id;
            }
            if (parentId > 0)
            {
                authorityMenuItem.ParentId = parentId;
            }
            if (!string.IsNullOrEmpty(nNodeName))
            {
                authorityMenuItem.NNodeName = nNodeName;
            }
            if (orderId > 0)
            {
                authorityMenuItem.OrderId = orderId;
            }
            if (!string.IsNullOrEmpty(authorityGroup))
            {
                authorityMenuItem.AuthorityGroup = authorityGroup;
            }
            if (!string.IsNullOrEmpty(authorityKey))
            {
                authorityMenuItem.AuthorityKey = authorityKey;
            }
            return authorityMenuItem;
        }

        /// <summary>
        /// Replaces `TabSheetPopupMenu` with a new menu each call. Items appear in the order they
        /// are added below, not by `OrderId`. Delete has `OrderId` 6 yet is listed before rename,
        /// which has 5.
        /// </summary>
        private void CreatedTabMenu(bool authorityUse)
        {
            this.TabSheetPopupMenu = new System.Windows.Controls.ContextMenu();

            // Ids 122–127 and order ids go to the item as shown, while `parentId` -1 is skipped.
            this._mInsertAheadSheet = this.CreatedAuthorityMenuItem("在之前插入一个表单", "MInsertAheadSheet", new System.Windows.RoutedEventHandler(this.InsertAheadSheetCommand), 122, -1, "在之前插入一个表单", 1, CommandConst.Setting_Cell_Double_SheetOperator, CommandConst.Setting_Cell_Double_SheetOperator_InsertAheadSheet, authorityUse);
            this._mInsertAfterSheet = this.CreatedAuthorityMenuItem("在之后插入一个表单", "MInsertAfterSheet", new System.Windows.RoutedEventHandler(this.InsertAfterSheetCommand), 123, -1, "在之后插入一个表单", 2, CommandConst.Setting_Cell_Double_SheetOperator, CommandConst.Setting_Cell_Double_SheetOperator_InsertAfterSheet, authorityUse);
            this._mInsertAheadCopySheet = this.CreatedAuthorityMenuItem("在之前拷贝插入一个表单", "MInsertAheadCopySheet", new System.Windows.RoutedEventHandler(this.InsertAheadCopySheetCommand), 124, -1, "在之前拷贝插入一个表单", 3, CommandConst.Setting_Cell_Double_SheetOperator, CommandConst.Setting_Cell_Double_SheetOperator_InsertAheadCopySheet, authorityUse);
            this._mInsertAfterCopySheet = this.CreatedAuthorityMenuItem("在之后拷贝插入一个表单", "MInsertAfterCopySheet", new System.Windows.RoutedEventHandler(this.InsertAfterCopySheetCommand), 125, -1, "在之后拷贝插入一个表单", 4, CommandConst.Setting_Cell_Double_SheetOperator, "Setting_Cell_Double_SheetOperator_InsertAfterCopySheet", authorityUse);
            this._mDeleteCurrentSheet = this.CreatedAuthorityMenuItem("删除当前表单", "MDeleteCurrentSheet", new System.Windows.RoutedEventHandler(this.DeleteCurrentSheetCommand), 127, -1, "删除当前表单", 6, CommandConst.Setting_Cell_Double_SheetOperator, CommandConst.Setting_Cell_Double_SheetOperator_DeleteCurrentSheet, authorityUse);
            this._mRenameSheet = this.CreatedAuthorityMenuItem("表单改名", "MRenameSheet", new System.Windows.RoutedEventHandler(this.RenameSheetCommand), 126, -1, "重命名", 5, CommandConst.Setting_Cell_Double_SheetOperator, CommandConst.Setting_Cell_Double_SheetOperator_SheetRename, authorityUse);

            this.TabSheetPopupMenu.Items.Add(this._mInsertAheadSheet);
            this.TabSheetPopupMenu.Items.Add(this._mInsertAfterSheet);
            this.TabSheetPopupMenu.Items.Add(this._mInsertAheadCopySheet);
            this.TabSheetPopupMenu.Items.Add(this._mInsertAfterCopySheet);
            this.TabSheetPopupMenu.Items.Add(this._mDeleteCurrentSheet);
            this.TabSheetPopupMenu.Items.Add(this._mRenameSheet);
            // Caps the popup at 150 device-independent units wide.
            this.TabSheetPopupMenu.MaxWidth = 150.0;

            // Runs after all six items are added, so each one is reported.
            GetAuthorityPopupItems(this.TabSheetPopupMenu.Items);
        }

        /// <summary>
        /// Entries that are not `AuthorityMenuItem` are skipped. For the rename item this sends
        /// "RightMenuMRenameSheet" with node name "重命名".
        /// </summary>
        private void GetAuthorityPopupItems(ItemCollection items)
        {
            foreach (var item in items)
            {
                var menu = item as AuthorityMenuItem;
                if (menu != null)
                {
                    //监控
                    SoftService.SensorsFuncCommand(string.Format("RightMenu{0}", menu.Name), menu.NNodeName);
                }
            }
        }
        #endregion

        #region 右击事件实现
        /// <summary>
        /// 在表单之前插入一个表格基本单元
        /// </summary>
        private void InsertAheadSheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            // The null-conditional call makes the click a no-op while `MCellOper` is unset.
            MCellOper?.AddSheet(Cell.WinCell.Base.SheetAddType.AheadSheet);
        }

        /// <summary>
        /// 在表单之后插入一个表格基本单元
        /// </summary>
        private void InsertAfterSheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            MCellOper?.AddSheet(Cell.WinCell.Base.SheetAddType.AfterSheet);
        }

        /// <summary>
        /// 在表单之前拷贝插入一个表格基本单元
        /// </summary>
        private void InsertAheadCopySheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            MCellOper?.AddSheet(Cell.WinCell.Base.SheetAddType.AheadCopySheet);
        }

        /// <summary>
        /// 在表单之后拷贝插入一个表格基本单元
        /// </summary>
        private void InsertAfterCopySheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            MCellOper?.AddSheet(Cell.WinCell.Base.SheetAddType.AfterCopySheet);
        }

        /// <summary>
        /// 删除当前表单
        /// </summary>
        private void DeleteCurrentSheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            // The second button is the default. Unless the user confirms, the method returns and
            // the sheet stays.
            if (!PmShowBox.ShowChooseMessageBox("确实要删除当前表单吗？", MessageBoxDefaultButtonType.Second))
            {
                return;
            }
            MCellOper?.DeleteSheet();
        }

        /// <summary>
        /// 重命名当前表单
        /// </summary>
        private void RenameSheetCommand(object sender, System.Windows.RoutedEventArgs e)
        {
            // Reads the current label so the name dialog opens prefilled. This call has no
            // null-conditional, unlike the others.
            string theText = MCellOper.DoGetSheetLabel();  //取得原名
            // `GetName` edits `theText` through `ref`. The label changes only when it returns true
            // and the text is non-empty.
            if (PmShowBox.GetName(ref theText, "重命名", "新名称", true, 0))
            {
                if (string.IsNullOrEmpty(theText))
                {
                    // An empty name shows an error and leaves the sheet label as it was.
                    PmShowBox.ShowConfirmBox(MessageBoxType.Error, "新表单的名称不能为空！");
                    return;
                }
                MCellOper?.DoSetSheetLabel(theText);
            }
        }
        #endregion
    }
}
