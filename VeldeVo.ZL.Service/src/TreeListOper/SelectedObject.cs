/*
 * Gathers one template node together with a list of selectable tree nodes and a list of strings
 * named Parts.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Service.TreeListOper
{
    public class SelectedObject : ObservableObject
    {
        private TemplateTreeNode _templateNode;
        private ObservableCollection<SelectableTreeNode> _nodes;
        private ObservableCollection<string> _parts;


        [MethodImpl(MethodImplOptions.NoInlining)]
        public SelectedObject()
        {
            // Both lists start empty rather than null. Replacing a whole list raises
            // PropertyChanged for Nodes or Parts, while adding to or removing from a list raises
            // only that collection's CollectionChanged.
            Nodes = new ObservableCollection<SelectableTreeNode>();
            Parts = new ObservableCollection<string>();
        }


        public ObservableCollection<SelectableTreeNode> Nodes
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _nodes; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _nodes, value); }
        }

        public ObservableCollection<string> Parts
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _parts; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { Set(ref _parts, value); }
        }

        /// <summary>
        /// A plain field with no change notice; it stays null until assigned.
        /// </summary>
        public TemplateTreeNode TemplateNode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _templateNode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { _templateNode = value; }
        }
    }
}
