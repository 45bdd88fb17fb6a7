using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 结构类型（工程概况中按工程类型列出的可选结构），由 DbSystemStructType 映射而来
    /// </summary>
    public class StructTypeModel : ObservableObject
    {
        private int _id;
        private short _projectTypeId;
        private short _structId;
        private string _structName;
        private bool _isSelected;
        private bool _isEnabled;

        public int Id
        {
            get { return _id; }
            set { Set(ref _id, value); }
        }

        /// <summary>所属工程类型</summary>
        public short ProjectTypeId
        {
            get { return _projectTypeId; }
            set { Set(ref _projectTypeId, value); }
        }

        public short StructId
        {
            get { return _structId; }
            set { Set(ref _structId, value); }
        }

        public string StructName
        {
            get { return _structName; }
            set { Set(ref _structName, value); }
        }

        /// <summary>即 ProjectTypeId</summary>
        public int ProjectType
        {
            get { return ProjectTypeId; }
        }

        /// <summary>即 ProjectTypeId</summary>
        public int ProjecteType
        {
            get { return ProjectTypeId; }
        }

        /// <summary>即 StructName</summary>
        public string Name
        {
            get { return StructName; }
        }

        /// <summary>结构编号的文本形式，保存在信息项内容中</summary>
        public string Code
        {
            get { return StructId.ToString(); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(ref _isSelected, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(ref _isEnabled, value); }
        }
    }
}
