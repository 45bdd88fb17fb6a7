using System.Collections.Generic;

namespace VeldeVo.MepProject.InterferenceResult
{
    /// <summary>
    /// 筛选条件缓存：筛选窗体下次打开时恢复，结果窗体按其筛选
    /// </summary>
    public static class Catch
    {
        public static class FilterFormCatch
        {
            public static string searchType;
            public static string condition;
            public static string richTextBox;
        }

        /// <summary> "名称" 或 "ID" </summary>
        public static string SearchType;

        /// <summary> 以 Or 分开的条件，null 表示不筛选 </summary>
        public static List<string> conditionData;
    }
}
