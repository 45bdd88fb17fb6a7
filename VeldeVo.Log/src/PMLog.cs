/*
 * Exposes one shared DynamicLogHelper, built on first access with the default config lookup.
 */
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Layout;

namespace VeldeVo.Log
{
    public static class PmLog
    {
        static PmLog()
        { }

        private static DynamicLogHelper _logHelper;

        private static DynamicLogHelper GetLogHelper()
        {
            // The first access runs the parameterless constructor, and every later call returns
            // that same cached helper.
            return _logHelper ??(_logHelper = new DynamicLogHelper());
        }

        /// <summary>
        /// 日志记录器
        /// </summary>
        /// <returns></returns>
        public static DynamicLogHelper Instance
        {
            get
            {
                return GetLogHelper();
            }
        }
    }
}
