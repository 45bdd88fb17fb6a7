using System.Collections.Generic;
using VeldeVo.Common.CommonClass;

namespace VeldeVo.MainModel.MainUI.CommandExe
{
    /// <summary>
    /// 功能使用统计：每个命令号的使用次数，并记入日志
    /// </summary>
    public class PmAuthorization
    {
        private static readonly PmAuthorization instance = new PmAuthorization();
        private readonly Dictionary<string, int> counts = new Dictionary<string, int>();

        public static PmAuthorization Instance()
        {
            return instance;
        }

        public int GetCount(string sCommand)
        {
            int n;
            return counts.TryGetValue(sCommand, out n) ? n : 0;
        }

        public void StatisticsCommand(string sCommand)
        {
            counts[sCommand] = GetCount(sCommand) + 1;
            LogClass.GetInstance("").AddLog("StatisticsCommand " + sCommand);
        }
    }
}
