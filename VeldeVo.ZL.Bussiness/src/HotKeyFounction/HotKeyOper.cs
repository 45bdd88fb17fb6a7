/*
 * Sets or clears a keyboard shortcut on a DevExpress bar button by turning a HotKey into a WPF
 * KeyGesture.
 */
using DevExpress.Xpf.Bars;
using System.Windows.Input;

namespace VeldeVo.ZL.Bussiness.HotKeyFounction
{ 
    public class HotKeyOper 
    {
        /// <summary>
        /// 更新快捷键
        /// </summary>
        public void UpdateHotKey(BarButtonItem item, HotKey hk)
        {
           
            ModifierKeys key = HotKey.ModToKeys(hk.Mod);
           
            // vk is cast directly to Key, and KeyGesture throws for combinations it does not
            // support.
            KeyGesture k = new KeyGesture((Key)hk.vk, key);
            item.KeyGesture = k;
        }

        /// <summary>
        /// 移除快捷键
        /// </summary>
        public void RemoveHotKey(BarButtonItem item)
        {
            item.KeyGesture = null;
        }
    }
}
