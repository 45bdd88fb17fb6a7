/*
 * Holds the TreeListControl shared with derived tree classes, together with two helpers. For a
 * non-null node and control, each helper replaces the selection with that node and gives the view
 * keyboard focus. DoFocusedNode can also scroll the row into view first, and it makes the node the
 * focused node.
 */
using DevExpress.Xpf.Grid;

namespace VeldeVo.ZL.GARTEREL.Pack.TreeListOper
{
    public class TreeBase
    {
        /// <summary>
        /// Set by derived classes; both helpers return without doing anything while this is null.
        /// </summary>
        protected TreeListControl _control;

        protected void DoFocusedNode(TreeListNode node, bool needScrollIntoView = true)
        {
            if (node == null || _control == null)
                return;
            if (needScrollIntoView)
            {
                _control.View.ScrollIntoView(node.RowHandle);
            }
            // Clearing before SelectItem leaves the given node as the only selected item.
            _control.SelectedItems.Clear();
            _control.SelectItem(node);
            _control.View.FocusedNode = node;
            _control.View.Focus();
        }
        protected void DoSelectItemByFocusedNode(TreeListNode node)
        {
            if (node == null || _control == null)
                return;

            _control.SelectedItems.Clear();
            _control.SelectItem(node);
            _control.View.Focus();
        }

      

    }

    
}
