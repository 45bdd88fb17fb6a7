/*
 * Stores a shortcut as a modifier and an integer key code, and converts modifiers between the
 * app's own enum and WPF ModifierKeys.
 */
using System;

namespace VeldeVo.ZL.Bussiness.HotKeyFounction
{
    public class HotKey
    {
        public string ButtonName="";
        public Entity.Enum.KeyModifiers Mod = Entity.Enum.KeyModifiers.None;
        /// <summary>
        /// Only Control, Shift and Alt carry across; any other value becomes None.
        /// </summary>
        public static System.Windows.Input.ModifierKeys ModToKeys(Entity.Enum.KeyModifiers mod)
        {
            if (mod == Entity.Enum.KeyModifiers.Control) return System.Windows.Input.ModifierKeys.Control;
            if (mod == Entity.Enum.KeyModifiers.Shift) return System.Windows.Input.ModifierKeys.Shift;
            if (mod == Entity.Enum.KeyModifiers.Alt) return System.Windows.Input.ModifierKeys.Alt;                   
            return System.Windows.Input.ModifierKeys.None;

        }
        /// <summary>
        /// Uses exact ==, so a combined flag value such as Control|Shift matches none of the tests
        /// and yields None.
        /// </summary>
        public static Entity.Enum.KeyModifiers KeysToMod(System.Windows.Input.ModifierKeys key)
        {
            if (System.Windows.Input.ModifierKeys.Control == key) return Entity.Enum.KeyModifiers.Control;
            if (System.Windows.Input.ModifierKeys.Alt == key) return Entity.Enum.KeyModifiers.Alt;
            if (System.Windows.Input.ModifierKeys.Shift == key) return Entity.Enum.KeyModifiers.Shift;
            return Entity.Enum.KeyModifiers.None;
        }

        public int vk=0;

        /// <summary>
        /// Two hotkeys match when modifier and key code agree, with ButtonName ignored; a null
        /// argument throws NullReferenceException.
        /// </summary>
        public bool Equals(HotKey hk)
        {
            return (Mod == hk.Mod) && (vk == hk.vk);
        }
    } 

}
