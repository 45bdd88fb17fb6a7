/*
 * Maps a GridStyle value to the DataTemplate for the content area: seven styles each have their
 * own template property, and a null item or any other style gets DefaulTemplate.
 */
using System.Windows;
using System.Windows.Controls;
using VeldeVo.ZL.Entity.Enum;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
   public class GeneralContentDataTemplateSelector : DataTemplateSelector
    {
        #region properties

        public DataTemplate CommonGridTemplate { get; set; }
        public DataTemplate MainProjectGridTemplate { get; set; }
        public DataTemplate ProjectGridTemplate { get; set; }
        public DataTemplate ContractingGridTemplate { get; set; }
        public DataTemplate SubcontractingGridTemplate { get; set; }
        public DataTemplate SelectableSubcontractingGridTemplate { get; set; }
        public DataTemplate SubcontractingDetailTemplate { get; set; }
        public DataTemplate DefaulTemplate { get; set; }
      #endregion

        /// <summary>
        /// 选择模板
        /// </summary>
        /// <param name="item"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            if (item != null)
            {
                // Unboxing cast: a non-null item must be a boxed GridStyle (or its underlying
                // integer type), or this throws InvalidCastException.
                switch ((GridStyle)item)
                {
                    case GridStyle.CommonGrid:
                        return CommonGridTemplate;
                    case GridStyle.MainProjectGrid:
                        return MainProjectGridTemplate;
                    case GridStyle.ProjectGrid:
                        return ProjectGridTemplate;
                    case GridStyle.ContractingGrid:
                        return ContractingGridTemplate;
                    case GridStyle.SubcontractingGrid:
                        return SubcontractingGridTemplate;
                    case GridStyle.SubcontractingDetail:
                        return SubcontractingDetailTemplate;
                    case GridStyle.SelectableSubcontractingGrid:
                        return SelectableSubcontractingGridTemplate;
                    // Styles without a case here, such as ProjectPrivateGrid, ProjectShareGrid and
                    // TemplateGrid, end up with DefaulTemplate.
                    default:
                        return DefaulTemplate;
                }
            }
            // A null item, for example before the content is bound, also gets DefaulTemplate.
            return DefaulTemplate;
        }
    }
}
