using System;

namespace VeldeVo.TORMEZO.Old.Data
{
    /// <summary>
    /// 工程信息模型
    /// </summary>
    [Serializable]
    public class ModelProjectInfo
    {
        /// <summary>
        /// 工程信息ID
        /// </summary>
        private string _ProjectInfoID = string.Empty;
        /// <summary>
        /// 工程信息ID
        /// </summary>
        public string ProjectInfoID
        {
            // The backing field starts as an empty string, so it reads as non-null until null is
            // explicitly assigned. The setter does not reject null.
            get { return _ProjectInfoID; }
            set { _ProjectInfoID = value; }
        }

        /// <summary>
        /// 属性名
        /// </summary>
        private string _ParmName = string.Empty;
        /// <summary>
        /// 属性名
        /// </summary>
        public string ParmName
        {
            // Starts empty rather than null. The setter stores whatever it gets, including null.
            get { return _ParmName; }
            set { _ParmName = value; }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        private string _ParmValue = string.Empty;
        /// <summary>
        /// 属性值
        /// </summary>
        public string ParmValue
        {
            // Initialised to an empty string. Assigning null replaces it, so readers cannot assume
            // a non-null value.
            get { return _ParmValue; }
            set { _ParmValue = value; }
        }

        /// <summary>
        /// 工程唯一标示
        /// </summary>
        private string _ProGuid = string.Empty;
        /// <summary>
        /// 工程唯一标示
        /// </summary>
        public string ProGuid
        {
            // Empty by default; nothing checks that the value is a well-formed GUID.
            get { return _ProGuid; }
            set { _ProGuid = value; }
        }

        /// <summary>
        /// 计价类型
        /// </summary>
        private int _BudgetType = 0;
        /// <summary>
        /// 计价类型
        /// </summary>
        public int BudgetType
        {
            // Defaults to 0 when never set. Any int is accepted.
            get { return _BudgetType; }
            set { _BudgetType = value; }
        }
    }
}
