/*
 * Keeps a server session alive in an endless loop. Shortly before each heartbeat interval ends it
 * calls WebApiAgencyBase.Keep, and shortly before the token lifetime ends it asks UserBll to log
 * in again. Both deadlines are local variables, checked every 100 ms and reset from the current
 * time after each call.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace VeldeVo.CloudClient.BLL
{
    /// <summary>
    /// 后台工作类,主要处理心跳和token过期检查
    /// </summary>
    public class BackgroundWork
    {
        /// <summary>
        /// 后台工作方法
        /// </summary>
        public static void BackgroundWorkMethod()
        {
            try
            {
                if (WebApiAgencyBase.HeatBeatDiff == 0 || WebApiAgencyBase.ExpireMinute == 0)
                {
                    VeldeVo.CloudCommon.Debugger.Log("后台维护线程：无法获取服务端心跳 和 过期时间！");
                    return;
                }
                var timespanHeatBeat = TimeSpan.FromSeconds(WebApiAgencyBase.HeatBeatDiff);
                var timespanExpire = TimeSpan.FromMinutes(WebApiAgencyBase.ExpireMinute);

                var heatBeat = DateTime.Now.AddTicks(timespanHeatBeat.Ticks);
                var expire = DateTime.Now.AddTicks(timespanExpire.Ticks);

                // The loop has no exit. Only aborting the thread ends it, and that abort is
                // swallowed by the catch below; any other exception leaves the method.
                while (true)
                {
                    var now = DateTime.Now;
                    // Fires once a second or less is left. With HeatBeatDiff of 10, the first Keep
                    // comes about 9 s after start and then about every 9 s.
                    if (heatBeat - now <= TimeSpan.FromSeconds(1))
                    {
                        Debugger.Log(111,"与服务器保持连接", "调用 授权验证 Keep 接口");
                        WebApiAgencyBase.Keep();
                        heatBeat = DateTime.Now.AddTicks(timespanHeatBeat.Ticks);
                    }

                    // With ExpireMinute of 30, ReLogin runs about 27 minutes after start and every
                    // 27 minutes after that.
                    if (expire - now <= TimeSpan.FromMinutes(3))//还有3分钟的时候重新获取Token
                    {
                        Debugger.Log(111,"与服务器保持连接", "重新申请Token");
                        BLL.UserBll.Instance.ReLogin();
                        expire = DateTime.Now.AddTicks(timespanExpire.Ticks);
                    }

                    Thread.Sleep(100);
                }
            }
            catch (ThreadAbortException)
            {
            }
        }

    }
}
