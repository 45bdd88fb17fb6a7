/*
 * Picks a DataTemplate for a node from its position-type code, using one template property per
 * kind of node. The item must be a boxed integer matching a PositionType value. The
 * section-classify, sub-section and quota-subentry-classify kinds each get their own template, and
 * all other codes fall back to DefaultTemplate.
 */
using VeldeVo.ZL.Architecture.Model;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.Architecture.ViewModels
{
    public class PositionTypeTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// 普通节
        /// </summary>
        public DataTemplate SectionClassifyTemplate { get; set; }

        /// <summary>
        /// 子节
        /// </summary>
        public DataTemplate SubSectionTemplate { get; set; }




        /// <summary>
        /// 定额子目
        /// </summary>
        public DataTemplate SubentryClassifyTemplate { get; set; }


        /// <summary>
        /// 默认
        /// </summary>
        public DataTemplate DefaultTemplate { get; set; }




        /// <summary>
        /// 根据不同类型选择从上到下各个
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item can't be unboxed, so it gets the default template before the cast.
            if (item == null) return DefaultTemplate;

            // The item is unboxed straight to int, so another boxed type would throw rather than
            // fall through to the default.
            switch ((int)item)
            {
                case (int)PositionType.SectionClassify:
                    return SectionClassifyTemplate;
                case (int)PositionType.SubSection:
                    return SubSectionTemplate;
                case (int)PositionType.QuotaSubentryClassify:
                    return SubentryClassifyTemplate;
                // Any code outside the three named kinds gets DefaultTemplate; if that property is
                // unset, null is returned.
                default:
                    return DefaultTemplate;
            }


        }





    }
}
