/*
 * Empty MVVM Light view model for a ribbon page, with no state and no commands.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
	public class ProjectStructRibbonPageViewModel : ViewModelBase
	{
		/// <summary>
		/// 构造方法
		/// </summary>
		public ProjectStructRibbonPageViewModel()
		{
		}
	}
}
