/*
 * Carries one printable project item for a view: its tree position (NodeId, ParentId, OrderId),
 * project and data identifiers, file paths and the cell counts used when printing. It derives from
 * MvvmLight's ObservableObject, but only MainCell, OrignCell, ExplainCell, Selected and
 * IsMergePrint go through Set and raise PropertyChanged. The other properties assign their fields
 * directly, so a bound view does not refresh when they change.
 */
using System;
using System.ComponentModel.DataAnnotations;
using GalaSoft.MvvmLight;
using VeldeVo.ZL.Entity;

namespace VeldeVo.ZL.Entity.Models
{
    public class ProjectPrintModel : ObservableObject
    {
        /// <summary>
        /// AddTime is a nullable DateTime, so null stands for no recorded time rather than
        /// DateTime.MinValue.
        /// </summary>
        private DateTime? addTime;

        public DateTime? AddTime
        {
            get { return addTime; }
            set { addTime = value; }
        }
        private int mainCell;

        public int MainCell
        {
            get { return mainCell; }
            // Set compares the old and new value and raises PropertyChanged only when they differ,
            // so assigning the same number again triggers no update.
            set { Set(ref mainCell, value); }
        }
        private int orignCell;

        public int OrignCell
        {
            get { return orignCell; }
            set { Set(ref orignCell, value); }
        }
        /// <summary>
        /// The explicit zero matches the default an int field gets anyway.
        /// </summary>
        private int explainCell = 0;

        public int ExplainCell
        {
            get { return explainCell; }
            set { Set(ref explainCell, value); }
        }
        private bool isPrinted;

        public bool IsPrinted
        {
            get { return isPrinted; }
            // Plain assignment, so toggling IsPrinted raises no notification and views must reread
            // it themselves.
            set { isPrinted = value; }
        } 

        private string _cellPath;

        public string CellPath
        {
            get { return _cellPath; }
            set { _cellPath = value; }
        }

        private bool _selected;
        public bool Selected
        {
            get { return _selected; }
            set { Set(ref _selected, value); }
        } 

        private string _id;

        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }

        private string _nodeId;

        public string NodeId
        {
            get { return _nodeId; }
            set { _nodeId = value; }
        }

        private string _parentId;

        public string ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }

        private int _orderId;

        public int OrderId
        {
            get { return _orderId; }
            set { _orderId = value; }
        }

        private int _structType;

        public int StructType
        {
            get { return _structType; }
            set { _structType = value; }
        }

        private string _projectName;

        public string ProjectName
        {
            get { return _projectName; }
            set { _projectName = value; }
        }

        private int _typeId;

        public int TypeId
        {
            get { return _typeId; }
            set { _typeId = value; }
        }

        private string _explainPath;

        public string ExplainPath
        {
            get { return _explainPath; }
            set { _explainPath = value; }
        }

        private int _dataType;

        public int DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        private string _dataId;

        public string DataId
        {
            get { return _dataId; }
            set { _dataId = value; }
        }

        private string _projectId;

        public string ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }

        private bool _isMergePrint;

        /// <summary>是否与其他表格合并打印</summary>
        public bool IsMergePrint
        {
            get { return _isMergePrint; }
            // Notifies like Selected does, so a control bound to the merge-print flag stays in
            // step with the model.
            set { Set(ref _isMergePrint, value); }
        }
    }
}
