using static VeldeVo.ZL.Entity.Constant.Variable;
using VeldeVo.ZL.Entity.Enum;
using System;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    #region 授权状态转图形转换器
    /// <summary>
    /// 授权状态转图形转换器
    /// </summary>
    public class AuthorizeStateToImageConverter : IValueConverter
    {
        #region 转换
        /// <summary>
        /// 授权状态转图形转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter,
            System.Globalization.CultureInfo culture)
        {
            //若资料授权有效，则为绿色，否则为红色
            if ((int)value == (int)AuthorizeStateType.Authorizable)
            {
                // Only the Authorizable state gives the authorized image; any other integer value
                // falls through to the unauthorized one.
                return Resources.AuthorizedImageImage;
            }
            // Covers every other state, including values not defined in the enum.
            return Resources.UnauthorizedImageImage;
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
            // One-way binding only; a two-way binding would throw here.
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion
}
