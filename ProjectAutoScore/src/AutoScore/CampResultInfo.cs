using System.Collections.Generic;

namespace ProjectAutoScore.AutoScore
{
    /// <summary>
    /// 错误信息;
    /// </summary>
    class SimErrInfo
    {
        /// <summary>
        /// 错误的模式;加分并用红色构件选出 减分并用蓝色构件选出
        /// </summary>
        public CampErrorMode CampErrorMode
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息;
        /// </summary>
        public string ErrInfo
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 检测对象
    /// </summary>
    class SimCheckPart
    {
        /// <summary>
        /// score starts at -1, which under the score rule reads as not meeting the check until a
        /// score is set. errorInfo starts empty, never null.
        /// </summary>
        public SimCheckPart(string sName,double dTempScore)
        {
            name = sName;
            tempScore = dTempScore;
            score = -1;
            errorInfo = new List<SimErrInfo>();
        }

        /// <summary>
        /// 构件名
        /// </summary>
        public string name
        {
            get;
            set;
        }
        /// <summary>
        /// 临时分数;
        /// </summary>
        public double tempScore
        {
            get;
            set;
        }
        /// <summary>
        /// 得分，得分>0符合,得分<0 不符合
        /// </summary>
        public double score
        {
            get;
            set;
        }
        /// <summary>
        /// 错误信息
        /// </summary>
        public List<SimErrInfo> errorInfo
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 构件自动检测结果信息;
    /// </summary>
    class CampResultInfo
    {
        /// <summary>
        /// Starts with an empty list so callers can add parts without a null check.
        /// </summary>
        public CampResultInfo()
        {
            resultInfo = new List<SimCheckPart>();
        }
        /// <summary>
        /// 检测对象列表;
        /// </summary>
        public List<SimCheckPart> resultInfo
        {
            get;
            set;
        }
    }
}
