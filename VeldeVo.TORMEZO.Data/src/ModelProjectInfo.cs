/*
 * Serializable record of a ParmName/ParmValue pair keyed by ProjectInfoID and ProGuid, with an int
 * BudgetType that defaults to 0. Unlike the auto-property models, each string here has a backing
 * field initialised to string.Empty, so an unset string reads as empty rather than null.
 */
using System;

namespace VeldeVo.TORMEZO.Data
{
    /// <summary>
    ///	Modelprojectinfo ：实体类(属性说明自动提取数据库字段的描述信息) 
    /// </summary>
    [Serializable]
    public class ModelProjectInfo
    {
        /// <summary>
        /// The setters store whatever is passed, so assigning null still makes the getter return
        /// null.
        /// </summary>
        private String _ProjectInfoID = string.Empty;
        public String ProjectInfoID
        {
            get { return _ProjectInfoID; }
            set { _ProjectInfoID = value; }
        }

        private String _ParmName = string.Empty;
        public String ParmName
        {
            get { return _ParmName; }
            set { _ParmName = value; }
        }

        private String _ParmValue = string.Empty;
        public String ParmValue
        {
            get { return _ParmValue; }
            set { _ParmValue = value; }
        }

        private String _ProGuid = string.Empty;
        public String ProGuid
        {
            get { return _ProGuid; }
            set { _ProGuid = value; }
        }

        private int _BudgetType = 0;
        public int BudgetType
        {
            get { return _BudgetType; }
            set { _BudgetType = value; }
        }
    }
}
