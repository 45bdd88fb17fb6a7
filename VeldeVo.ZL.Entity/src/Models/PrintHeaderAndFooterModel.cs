/*
 * Observable font settings for a printed header or footer. FontStyle is a bit mask: setting it
 * stores the value and then unpacks the bits for 2, 4 and 8 into IsBold, IsItalic and IsUnderline,
 * and each of those raises its own change notice. The three flags can still be set one by one, but
 * that does not write back into FontStyle, so the mask and the flags can disagree afterwards.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// 表头和表尾模型
    /// </summary>
    public class PrintHeaderAndFooterModel : ObservableObject
    {
        private string _fontName;
        private float _fontSize;
        private int _fontStyle;
        private bool _isBold;
        private bool _isItalic;
        private bool _isUnderline;


        /// <summary>
        /// 构造
        /// </summary>
        public PrintHeaderAndFooterModel()
        {
            // These go through the property setters, so setting FontStyle to 0 here also sets all
            // three style flags to false and raises their notices.
            FontName = "微软雅黑";
            FontSize = 10;
            FontStyle = 0;
        }

        /// <summary>
        /// 字体名称
        /// </summary>
        public string FontName
        {
            get { return _fontName; }
            set { Set(ref _fontName, value); }
        }

        /// <summary>
        /// 字体大小
        /// </summary>
        public float FontSize
        {
            get { return _fontSize; }
            set { Set(ref _fontSize, value); }
        }

        /// <summary>
        /// 字体样式
        /// </summary>
        public int FontStyle
        {
            get { return _fontStyle; }
            // Set runs first, so the FontStyle notice fires before the flag notices. SetFontStyle
            // runs even when Set found no change, so reassigning the same mask re-applies it to
            // the flags.
            set { Set(ref _fontStyle, value); SetFontStyle(_fontStyle); }
        }

        /// <summary>
        /// 字体加粗
        /// </summary>
        public bool IsBold {
            get { return _isBold; }
            set { _isBold = value;RaisePropertyChanged("IsBold"); }
        }

        /// <summary>
        /// 字体倾斜
        /// </summary>
        public bool IsItalic
        {
            get { return _isItalic; }
            set { _isItalic = value; RaisePropertyChanged("IsItalic"); }
        }

        /// <summary>
        /// 字体下划线
        /// </summary>
        public bool IsUnderline
        {
            get { return _isUnderline; }
            set { _isUnderline = value; RaisePropertyChanged("IsUnderline"); }
        }

        /// <summary>
        /// 设置字体样式
        /// </summary>
        private void SetFontStyle(int fontStyle)
        {
            // Example: FontStyle 10 is 2 plus 8, which gives bold and underline but not italic.
            // The bit for value 1 is ignored.
            IsBold = (fontStyle & 2) == 2;
            IsItalic = (fontStyle & 4) == 4;
            IsUnderline= (fontStyle & 8)==8;

        }
    }
}
