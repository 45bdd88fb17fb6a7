using CommonServiceLocator;
using GalaSoft.MvvmLight.Ioc;


namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the ViewModelLocator class.
        /// </summary>
        public ViewModelLocator()
        {
            // The locator provider must be set before any GetInstance call, because Main resolves
            // through ServiceLocator.Current.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            SimpleIoc.Default.Register<MainViewModel>();

        }


        /// <summary>
        /// SimpleIoc returns the same registered MainViewModel instance on every read of this
        /// property.
        /// </summary>
        public MainViewModel Main => ServiceLocator.Current.GetInstance<MainViewModel>();

        public static void Cleanup()
        {
        }
    }
}
