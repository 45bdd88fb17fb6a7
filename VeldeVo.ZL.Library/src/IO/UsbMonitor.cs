using System;
using System.Collections.Generic;
using System.Management;

namespace VeldeVo.ZL.Library.IO
{
    /// <summary>
    /// USB控制器与其所接设备的对应（WMI Win32_USBControllerDevice）
    /// </summary>
    public class UsbControllerDevice
    {
        /// <summary>
        /// USB控制器
        /// </summary>
        public string Antecedent { get; set; }

        /// <summary>
        /// 设备，含 VID_xxxx&amp;PID_xxxx
        /// </summary>
        public string Dependent { get; set; }
    }

    /// <summary>
    /// 通过WMI监视USB设备的插入和拔除
    /// </summary>
    public class UsbMonitor
    {
        private ManagementEventWatcher _insertWatcher;
        private ManagementEventWatcher _removeWatcher;

        /// <summary>
        /// 开始监视，interval为WMI轮询间隔
        /// </summary>
        public void AddUsbEventWatcher(EventArrivedEventHandler usbInsertHandler, EventArrivedEventHandler usbRemoveHandler, TimeSpan interval)
        {
            RemoveUsbEventWatcher();
            var scope = new ManagementScope(@"root\CIMV2");
            if (usbInsertHandler != null)
            {
                _insertWatcher = new ManagementEventWatcher(scope, new WqlEventQuery("__InstanceCreationEvent", interval, "TargetInstance isa 'Win32_USBControllerDevice'"));
                _insertWatcher.EventArrived += usbInsertHandler;
                _insertWatcher.Start();
            }
            if (usbRemoveHandler != null)
            {
                _removeWatcher = new ManagementEventWatcher(scope, new WqlEventQuery("__InstanceDeletionEvent", interval, "TargetInstance isa 'Win32_USBControllerDevice'"));
                _removeWatcher.EventArrived += usbRemoveHandler;
                _removeWatcher.Start();
            }
        }

        /// <summary>
        /// 停止监视
        /// </summary>
        public void RemoveUsbEventWatcher()
        {
            foreach (var watcher in new[] { _insertWatcher, _removeWatcher })
            {
                if (watcher != null)
                {
                    watcher.Stop();
                    watcher.Dispose();
                }
            }
            _insertWatcher = null;
            _removeWatcher = null;
        }

        /// <summary>
        /// 取事件中插入或拔除的USB设备
        /// </summary>
        public static List<UsbControllerDevice> WhoUsbControllerDevice(EventArrivedEventArgs e)
        {
            var devices = new List<UsbControllerDevice>();
            if (e.NewEvent["TargetInstance"] is ManagementBaseObject instance)
            {
                devices.Add(new UsbControllerDevice
                {
                    Antecedent = instance["Antecedent"]?.ToString().Replace("\"", string.Empty),
                    Dependent = instance["Dependent"]?.ToString().Replace("\"", string.Empty)
                });
            }
            return devices;
        }
    }
}
