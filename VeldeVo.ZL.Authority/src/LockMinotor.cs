/*
 * Turns USB arrival and removal events into lock-state notifications for observers of a single
 * lazily created monitor. Start registers the two handlers with a UsbMonitor. When an event
 * involves a device whose Dependent text contains the lock's identifier, the handler rebuilds
 * _lockState from LockManager and calls Notify. GetData hands that snapshot to the base subject,
 * and Stop unregisters the handlers.
 */
using System;
using System.Management;
using System.Runtime.CompilerServices;
using System.Security.Policy;
using VeldeVo.ZL.Core.Observable;
using VeldeVo.ZL.Library.IO;

namespace VeldeVo.ZL.Authority
{
    public class LockStateInfo
    {
        public String LockCode { get; set; }

        public bool State { get; set; }

        public DateTime NotifyTime { get; set; }
    }

    public class LockMinotor : AbstractSubject<LockStateInfo>
    {
        private readonly UsbMonitor _usbMonitor;
        private static LockMinotor _instance;
        private static readonly object Lock = new object();

        /// <summary>
        /// Replaced, never mutated, on each matching event; it starts with default values, which
        /// GetData returns until an event arrives.
        /// </summary>
        private LockStateInfo _lockState;

        [MethodImpl(MethodImplOptions.NoInlining)]
        private LockMinotor()
        {
            _usbMonitor = new UsbMonitor();
            _lockState = new LockStateInfo();
        }



        /// <summary>
        /// USB设备插入时事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UsbArriveEvent(object sender, EventArrivedEventArgs e)
        {
            var devices = UsbMonitor.WhoUsbControllerDevice(e);
            foreach (var device in devices)
            {
                // Upper-casing the Dependent text lets a lower-case identifier still match.
                if (device.Dependent.ToUpper().Contains("VID_EB2A&PID_0001"))
                {
                    // State comes from querying LockManager rather than from the kind of event, so
                    // it reports whether a lock is present at the moment of the query.
                    _lockState = new LockStateInfo()
                    {
                        LockCode = LockManager.Instance.GetLockName(),
                        NotifyTime = DateTime.Now,
                        State = LockManager.Instance.LockExist()
                    };
                    Notify();
                    // Only one notification per event, even when several matching devices are
                    // listed.
                    break;
                }
            }
        }

        /// <summary>
        /// USB设备拔除时事件处理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UsbRemoveEvent(object sender, EventArrivedEventArgs e)
        {
            var devices = UsbMonitor.WhoUsbControllerDevice(e);
            foreach (var device in devices)
            {
                if (device.Dependent.Contains("VID_EB2A&PID_0001"))
                {
                    // Also reads LockExist, so State after a removal is whatever the lock query
                    // returns then, not a fixed false.
                    _lockState = new LockStateInfo()
                    {
                        LockCode = LockManager.Instance.GetLockName(),
                        NotifyTime = DateTime.Now,
                        State = LockManager.Instance.LockExist()
                    };
                    Notify();
                    break;
                }
            }
        }

        /// <summary>
        /// 开始监视
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Start()
        {
            // Both handlers are registered together, with a one-second TimeSpan passed to the
            // watcher.
            _usbMonitor.AddUsbEventWatcher(UsbArriveEvent, UsbRemoveEvent, new TimeSpan(0,0,1));
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Stop()
        {
            _usbMonitor.RemoveUsbEventWatcher();
        }


        public static LockMinotor Instance
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (_instance == null)
                    lock (Lock)
                    {
                        if (_instance == null) _instance = new LockMinotor();
                    }

                  return _instance;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override LockStateInfo GetData()
        {
            return _lockState;
        }
        
    }
}
