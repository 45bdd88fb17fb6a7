/*
 * Multi-value binding converter that turns a node type id, carried in the second bound value, into
 * an icon, and only for project, unit project and sub-unit project nodes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Effects;
using VeldeVo.ZL.GARTEREL.Pack.TreeListOper;
using VeldeVo.ZL.Architecture.Model;

namespace VeldeVo.ZL.Architecture.Converter
{
    /// <summary>
    /// 根据节点类型获取图标
    /// </summary>
    public class ImageSourceConverter : IMultiValueConverter
    {

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values != null )
            {
                try
                {
                    // Any failure here lands in the catch and yields null, such as fewer than two
                    // values, a null second value or text that is not an integer.
                    int typeId = int.Parse(values[1].ToString());

                    // This is narrower than the tree list image selectors, which also give icons
                    // to sections, subsections, subentries and inspection lots.
                    if (typeId == (int)TreeNodeType.Project
                                    || typeId == (int)TreeNodeType.UnitProject
                                    || typeId == (int)TreeNodeType.SubUnitProject)
                    {
                        return VeldeVo.ZL.GARTEREL.Pack.TreeListOper.Functions.GetNodeImgeByTypeId(typeId);
                    }
                }
                catch
                {
                    return null;
                }
                
            }

            return null;
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
