/*
 * Picks the label shown for a SubentryCollectSelectDto: the group name or the sub-section group
 * name, depending on the display plan passed as the binding parameter. The conversion works one
 * way only.
 */
using System;
using System.Windows.Data;

using VeldeVo.ZL.Architecture.Model;
using VeldeVo.ZL.Core;
using System.Windows;
using DevExpress.Xpf.Grid;
using System.Globalization;
using VeldeVo.ZL.Objects;
using VeldeVo.ZL.Library;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    /// <summary>
    /// 根据显示方案的分类显示为分类还是分部名
    /// </summary>
    public class SelectShowNameConverter : IValueConverter
    {
        #region IValueConverter 成员

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var subentryClassify = (SubentryCollectSelectDto)value;
            // The parameter must be integer text, or parsing throws.
            int showPlan = int.Parse(parameter.ToString());
            // When the DTO's GroupSectionClassify equals the plan number, such as 1 and "1",
            // GroupName is shown, and otherwise SubSectiongroupName.
            if (subentryClassify.GroupSectionClassify == showPlan)
            {
                return subentryClassify.GroupName;
            }
            return subentryClassify.SubSectiongroupName;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Returning null means an edited label is never written back to the DTO.
            return null;
        }

        #endregion
    }
}
