/*
 * Combines a border line type and a thickness choice into one BorderParams value for a WPF
 * multi-binding. BorderThicknessModel holds a thickness with an optional label and image path. The
 * converter takes the line type from the first bound value and the thickness from a
 * BorderThicknessModel in the second, and it only converts one way.
 */
using VeldeVo.ZL.Cell.WinCell.Base;
using System;
using System.Windows.Data;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 边框线条参数
    /// </summary>
    public class BorderParams
    {
        /// <summary>
        /// 线条类型
        /// </summary>
        public BorderType DrawType { get; set; }
        /// <summary>
        /// 线条粗细
        /// </summary>
        public int BorderThickness { get; set; }
    }

    /// <summary>
    /// 边框线条粗细模型
    /// </summary>
    public class BorderThicknessModel
    {
        /// <summary>
        /// A thickness-only entry gets an empty label and image path.
        /// </summary>
        public BorderThicknessModel(int thickness) : this("", "", thickness)
        {

        }

        public BorderThicknessModel(string content, string imagePath, int thickness)
        {
            Content = content;
            ImagePath = imagePath;
            Thickness = thickness;
        }

        public string Content { get; set; }

        public string ImagePath { get; set; }
        public int Thickness { get; set; }
    }

    /// <summary>
    /// 边框线条参数转换器
    /// </summary>
    public class BorderParamsConverter : IMultiValueConverter
    {
        /// <summary>
        /// 将线条类型与线条粗细的值转换为对应的参数值
        /// </summary>
        /// <param name="values"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            BorderParams bParams = new BorderParams();

            // Any other count of values returns a BorderParams with the type and thickness left at
            // their defaults, never null.
            if (values.Length == 2)
            {
                if (values[0] != null)
                {
                    // A non-null first value must be a boxed BorderType, or the cast throws.
                    bParams.DrawType = (BorderType)values[0];
                }

                // A second value that is not a BorderThicknessModel leaves the thickness at 0.
                if (values[1] is BorderThicknessModel btModel)
                {
                    bParams.BorderThickness = btModel.Thickness;
                }
            }

            return bParams;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
