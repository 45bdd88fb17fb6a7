/*
 * Counts physical CPU cores with a WMI query, adding NumberOfCores over every Win32_Processor
 * instance, so a machine with two 8-core processors reports 16.
 */
using System;
using System.Management;
using VeldeVo.Log;

namespace VeldeVo.CloudCommon
{
    public class HardwareHelper
    {
        /// <summary>
        /// 获得CPU核心数
        /// </summary>
        /// <returns></returns>
        public static int GetCpuCoreNumber()
        {
            try
            {
                var mc = new ManagementObjectSearcher("Select * from Win32_Processor");
                var moc = mc.Get();
                int coreCount = 0;
                foreach (ManagementBaseObject mo in moc)
                {
                    coreCount += int.Parse(mo["NumberOfCores"].ToString());
                }
                return coreCount;
            }
            catch (Exception ex)
            {
                PmLog.Instance.Error(typeof(HardwareHelper), "Exception in GetCpuCoreNumber with error info:{0}", ex);
                // Any failure, such as WMI being unavailable, is logged and reported as one core,
                // while an empty result set returns 0.
                return 1;
            }
        }
    }
}
