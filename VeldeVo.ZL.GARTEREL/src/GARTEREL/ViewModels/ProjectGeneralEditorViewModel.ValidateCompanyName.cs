/*
 * Bundles a DevExpress editor's validation event arguments with an extra parameter into one
 * object, so that a single MvvmLight command can receive both.
 */
using DevExpress.Xpf.Editors;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// 工程总览编辑器
    /// </summary>
    public partial class ProjectGeneralEditorViewModel : ViewModelBase
    {
    }

    public class ValidateCompanyNameParameter
    {
        public ValidationEventArgs EventArgs { get; set; }
        public object Parameter { get; set; }
    }

    public class ValidateCompanyNameParameterConvert : IEventArgsConverter
    {
        public object Convert(object value, object parameter)
        {
            // If the value is not a ValidationEventArgs, EventArgs is set to null instead of
            // throwing.
            return new ValidateCompanyNameParameter() { EventArgs = value as ValidationEventArgs, Parameter = parameter };
        }
    }
}
