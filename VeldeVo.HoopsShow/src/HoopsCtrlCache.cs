/*
 * Keeps HoopsControl instances in a static dictionary keyed by integer so they can be reused,
 * behind one instance created on first access of CurrentCache. Creating that instance hooks the
 * main window's Closing event, which closes every cached control and empties the dictionary. Get,
 * Set and Remove clear a control's events when handing it out, storing it or dropping it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace VeldeVo.TORMEZO.HoopsShow
{
    public class HoopsCtrlCache
    {
        private static HoopsCtrlCache _instance;
        private static readonly Dictionary<int, HoopsControl> _cache = new Dictionary<int, HoopsControl>();
        private static readonly object locker = new object();

        private HoopsCtrlCache()
        {
            // A main window must already be set when CurrentCache is first read.
            Application.Current.MainWindow.Closing += MainWindow_Closing;
        }

        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            ClearCache();
        }

        /// <summary>
        /// 得到Hoops控件缓存的实例
        /// </summary>
        public static HoopsCtrlCache CurrentCache
        {
            get
            {
                if(_instance == null)
                {
                    lock (locker)
                    {
                        _instance = new HoopsCtrlCache();
                    }
                }
                return _instance;
            }
        }

        /// <summary>
        /// 检查是否存在控件
        /// </summary>
        public bool CheckHoopsCtrl(int key)
        {
            // False both for a missing key and for a key mapped to null.
            return _cache.ContainsKey(key) && _cache[key] != null;
        }

        /// <summary>
        /// 创建Hoops控件
        /// </summary>
        public HoopsControl CreateHoopsCtrl(int key)
        {
            // Replaces whatever control is under the key without closing the old one.
            _cache[key] = new HoopsControl();
            return _cache[key];
        }

        /// <summary>
        /// 得到Hoops控件
        /// </summary>
        public HoopsControl GetHoopsCtrl(int key,bool isClearEvents = true)
        {
            // An unknown key gives null. Otherwise the control is shown, after its events are
            // cleared unless isClearEvents is false.
            bool result = _cache.Keys.Contains(key);
            if (result)
            {
                if(isClearEvents)
                    _cache[key].ClearAllEvents();//清除所有事件

                _cache[key].Show();

                return _cache[key];
            }
            return null;
        }

        public void SetHoopsCtrl(int key, HoopsControl hoopsCtrl)
        {
            // Drops the control's event handlers before caching it.
            hoopsCtrl.ClearAllEvents();
            _cache[key] = hoopsCtrl;
        }

        /// <summary>
        /// 移除Hoops控件
        /// </summary>
        public void RemoveHoopsCtrl(int key)
        {
            if (_cache.ContainsKey(key))
            {
                // The null checks let a key mapped to null still be removed.
                _cache[key]?.Hide();
                _cache[key]?.ClearAllEvents();
                _cache[key]?.Close();
                _cache.Remove(key);
            }
        }

        public void ClearCache()
        {
            foreach (var item in _cache.Values)
            {
                item.Close();
            }

            _cache.Clear();
        }
    }
}
