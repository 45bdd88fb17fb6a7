/*
 * Turns a bool into display text for an authorize state: true gives the description of
 * AuthorizeStateType.Authorizable and false gives that of Unauthorizable, both taken from
 * Functions.GetEnumDescription. Converting back is not supported.
 */
using System;
using System.Windows.Data;
using VeldeVo.ZL.Bussiness;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.GARTEREL.Converter
{
    #region 布尔转换授权状态转换器
    /// <summary>
    /// 布尔转换授权状态转换器
    /// </summary>
    public class BoolToAuthorizeStateConverter : IValueConverter
    {
        #region  转换实现
        /// <summary>
        /// 布尔转换授权状态转换
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Unboxing assumes a boxed bool: a null value throws NullReferenceException and any
            // other type throws InvalidCastException.
            var authorable = (bool)value;
            if (authorable)
            {
                return Functions.GetEnumDescription(AuthorizeStateType.Authorizable);
            }
            return Functions.GetEnumDescription(AuthorizeStateType.Unauthorizable);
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
            // No reverse mapping exists, so this converter suits one-way bindings only.
            throw new NotSupportedException();
        }
        #endregion
    }
    #endregion
}
