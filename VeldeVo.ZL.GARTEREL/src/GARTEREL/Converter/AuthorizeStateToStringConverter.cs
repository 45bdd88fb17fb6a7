using System;
using System.Windows.Data;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    #region 授权状态转换成字符串转换器
    /// <summary>
    /// 授权状态转换成字符串转换器
    /// </summary>
    public class AuthorizeStateToStringConverter : IValueConverter
    {
        #region  转换实现
        /// <summary>
        /// 授权状态转换成字符串转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value is unboxed as int, so it must be a boxed int or AuthorizeStateType; null
            // or another numeric type throws InvalidCastException.
            var authorState = (AuthorizeStateType)(int)value;
            // The label is the enum member's description text as returned by GetEnumDescription,
            // so changing that text changes what is displayed.
            return Functions.GetEnumDescription(authorState);
        }

        /// <summary>
        /// 不执行
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Display only; the label text cannot be converted back to a state.
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion
}
