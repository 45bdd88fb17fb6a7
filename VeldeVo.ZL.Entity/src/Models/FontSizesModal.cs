/*
 * Supplies the font size choices for the UI in two parallel forms: as plain strings and as
 * observable key/value pairs. FontSizesModal stores one size and raises change notifications when
 * its properties are set. FontSizesModalFactory builds each list on first access, keeps it in a
 * static field and returns that same List instance on every later call, so a caller that edits a
 * list changes it for all callers. Both lists hold the same 22 sizes, from 5 to 72 in ascending
 * order. Both include the default size 10.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;

namespace VeldeVo.ZL.Entity.Models
{
    public class FontSizesModal : ObservableObject
    {
        private string _key;
        private float _value;

        /// <summary>
        /// The constructor writes the fields directly, so no change notification fires during
        /// construction.
        /// </summary>
        public FontSizesModal(string Key, float Value)
        {
            _key = Key;
            _value = Value;
        }
        public string Key
        {
            get { return _key; }
            // Notification fires on every assignment, even when the new key equals the old one.
            set { _key = value; RaisePropertyChanged("Key"); }
        }

        public float Value
        {
            get { return _value; }
            set { _value = value; RaisePropertyChanged("Value"); }
        }

    }
    public static class FontSizesModalFactory
    {
        private static List<string> _defListSize;
        private static string _DefFontSize = "10";//默认字体大小
        private static string _FontSize42 = "42";
        private static string _FontSize36 = "36";
        private static string _FontSize26 = "26";
        private static string _FontSize24 = "24";
        private static string _FontSize22 = "22";
        private static string _FontSize18 = "18";
        private static string _FontSize16 = "16";
        private static string _FontSize15 = "15";
        private static string _FontSize14 = "14";
        private static string _FontSize12 = "12";
        private static string _FontSize9 = "9";
        private static string _FontSize5 = "5";
        /// <summary>
        /// Builds the list only while the cache is null; afterwards the cached instance is returned
        /// unchanged.
        /// </summary>
        private static List<string> GetListSize()
        {
            if (_defListSize == null)
                _defListSize = new List<string>
                {
                    _FontSize5,
                    "6","7","8",
                    _FontSize9,
                    _DefFontSize,
                    "11",
                    _FontSize12,
                    "13",
                    _FontSize14,
                    _FontSize15,
                    _FontSize16,
                    "17",
                    _FontSize18,
                    "19",
                    _FontSize22,
                    _FontSize24,
                    _FontSize26,
                    _FontSize36,
                    _FontSize42,
                    "48","72"
                };
            return _defListSize;
        }

        /// <summary>
        /// 字体默认大小集合
        /// </summary>
        public static List<string> DefaultListSize
        {
            get { return GetListSize(); }
        }
        /// <summary>
        /// 窗口全局字体默认大小
        /// </summary>
        public static string DefaultSize
        {
            get { return _DefFontSize; }
        }

        /// <summary>
        /// Delegates to TryStringToFloat, so it has the same fallback to 0 for text that cannot be
        /// read.
        /// </summary>
        public static float GetFontSize(string size)
        {
            return TryStringToFloat(size);
        }

        public static float TryStringToFloat(string size)
        {
            float fSize = 0;
            // Null, empty or unparsable input returns 0. Parsing uses the current culture. For
            // example, "abc" gives 0 and "14" gives 14.
            if (!string.IsNullOrEmpty(size) && float.TryParse(size, out fSize))
            {
                // Rounds to two decimals through double and narrows back to float, so "10.123"
                // becomes 10.12.
                return (float)System.Math.Round(fSize, 2);
            }
            return 0;
        }
        private static List<FontSizesModal> _defList;
        /// <summary>
        /// This field must stay below _DefFontSize, because static initializers run in textual
        /// order and the key would otherwise still be null. The same instance is also placed in
        /// DefaultList.
        /// </summary>
        private static FontSizesModal _DefFontSizeModel = new FontSizesModal(_DefFontSize, 10F);//默认字体大小
        private static List<FontSizesModal> GetList()
        {
            // Built once; Default and the "10" entry of this list are one object, so editing
            // either changes both.
            if (_defList == null)
                _defList = new List<FontSizesModal>
                {
                    new FontSizesModal(_FontSize5,5F),
                    new FontSizesModal("6",6F),
                    new FontSizesModal("7",7F),
                    new FontSizesModal("8",8F),
                    new FontSizesModal(_FontSize9,9F),
                    _DefFontSizeModel,
                    new FontSizesModal("11",11F),
                    new FontSizesModal(_FontSize12,12F),
                    new FontSizesModal("13",13F),
                    new FontSizesModal(_FontSize14,14F),
                    new FontSizesModal(_FontSize15,15F),
                    new FontSizesModal(_FontSize16,16F),
                    new FontSizesModal("17",17F),
                    new FontSizesModal(_FontSize18,18F),
                    new FontSizesModal("19",19F),
                    new FontSizesModal(_FontSize22,22F),
                    new FontSizesModal(_FontSize24,24F),
                    new FontSizesModal(_FontSize26,26F),
                    new FontSizesModal(_FontSize36,36F),
                    new FontSizesModal(_FontSize42,42F),
                    new FontSizesModal("48",48F),
                    new FontSizesModal("72",72F)
                };
            return _defList;
        }

        /// <summary>
        /// 字体默认大小集合
        /// </summary>
        public static List<FontSizesModal> DefaultList
        {
            get { return GetList(); }
        }

        /// <summary>
        /// 默认字体大小
        /// </summary>
        public static FontSizesModal Default
        {
            get { return _DefFontSizeModel; }
        }

    }
}
