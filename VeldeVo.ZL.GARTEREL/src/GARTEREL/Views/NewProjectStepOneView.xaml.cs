/*
 * A window that offers the view model's ProjectFile as a read-only property for the code that
 * opens it.
 */
using VeldeVo.ZL.GARTEREL.Controls;
using VeldeVo.ZL.GARTEREL.ViewModels;

namespace VeldeVo.ZL.GARTEREL.Views
{
    public partial class NewProjectStepOneView : BaseWindow
    {
        public NewProjectStepOneView()
        {
            InitializeComponent();
        }

        public string ProjectFile
        {
            get
            {
                return ViewModel.ProjectFile;
            }
        }
    }
}
