using System;
using System.Collections.Generic;

namespace VeldeVo.ImportExport.Data.Data
{
    /// <summary>
    /// 单元格数据集：字段（名称、类型、主键）与按行存放的值
    /// </summary>
    public class CPMDataSet_CellBase
    {
        public enum FieldType
        {
            eFT_Int,
            eFT_Double,
            eFT_CharArr,
            FT_Int = eFT_Int,
            FT_Double = eFT_Double,
            FT_String = eFT_CharArr,
        }

        protected readonly List<string> fieldNames = new List<string>();
        protected readonly List<FieldType> fieldTypes = new List<FieldType>();
        protected readonly List<object[]> rows = new List<object[]>();
        protected int pkFieldIndex = -1;

        public int FieldCount { get { return fieldNames.Count; } }
        public int RowCount { get { return rows.Count; } }
        public string GetFieldName(int index) { return fieldNames[index]; }
        public FieldType GetFieldType(int index) { return fieldTypes[index]; }
        public int PKFieldIndex { get { return pkFieldIndex; } }

        public int AddField(string name, FieldType type)
        {
            fieldNames.Add(name);
            fieldTypes.Add(type);
            return fieldNames.Count - 1;
        }

        /// <summary>
        /// 字段序号，没有该字段时为 -1
        /// </summary>
        public int GetFieldIndex(string name)
        {
            return fieldNames.IndexOf(name);
        }

        public void SetFieldPK(int fieldIndex)
        {
            pkFieldIndex = fieldIndex;
        }

        /// <summary>
        /// 新增一行（各值为空），返回行号（从 0 起）
        /// </summary>
        public int InsertRow()
        {
            rows.Add(new object[fieldNames.Count]);
            return rows.Count - 1;
        }

        public object GetValue(int row, int fieldIndex)
        {
            return rows[row][fieldIndex];
        }

        public void SetAsInteger(string fieldName, int row, int value) { SetValue(fieldName, row, value); }
        public void SetAsDouble(string fieldName, int row, double value) { SetValue(fieldName, row, value); }
        public void SetAsString(string fieldName, int row, string value) { SetValue(fieldName, row, value); }

        private void SetValue(string fieldName, int row, object value)
        {
            int index = GetFieldIndex(fieldName);
            if (index < 0)
            {
                throw new ArgumentException("没有字段 " + fieldName);
            }
            rows[row][index] = value;
        }
    }
}
