/*
 * Chooses a DataTemplate from a CreateStep value. CsOne maps to StepOneTemplate and CsTwo to
 * StepTwoTemplate. Any other step, a null item or a non-CreateStep item gets EmptyTemplate, and
 * any template property left unset yields null.
 */
namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    using System.Windows;
    using System.Windows.Controls;
    public class StepDataTemplateSelector : DataTemplateSelector
    {
        public DataTemplate StepOneTemplate { get; set; }

        public DataTemplate StepTwoTemplate { get; set; }

        public DataTemplate EmptyTemplate { get; set; }

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // A null item fails this type test and falls through to EmptyTemplate below.
            if (item is CreateStep)
            {
                switch (((CreateStep) item))
                {
                    case CreateStep.CsOne:
                    {
                        return StepOneTemplate;
                    }
                    case CreateStep.CsTwo:
                    {
                        return StepTwoTemplate;
                    }
                    default:
                    {
                        return EmptyTemplate;
                    }
                }
            }
            return EmptyTemplate;
        }
    }
}
