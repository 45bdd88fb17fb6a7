/*
 * Passes the node of a tree-list expand event to a command, or null when the event argument itself
 * is null.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.TreeList;
using VeldeVo.ZL.Core.EventArgsConverter;
using System.Runtime.CompilerServices;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    public class TreeListExpandEventArgsConverter :
        EventArgsConverterBase<TreeListNodeEventArgs, TreeListNode>
    {
        #region public methord

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TreeListNode GenericConvert(
            TreeListNodeEventArgs value,
            object parameter)
        {
            return value?.Node;
        }

        #endregion
    }
}
