/*
 * Holds the visibility of the Cancel, OK, Next and Pre buttons, an add-template confirmation
 * element and a sample-project tab. Views can bind to these properties. Each setter goes through
 * MvvmLight's ObservableObject.Set, which raises PropertyChanged only when the value actually
 * changes, so bound views update only on real changes. The constructor fixes the starting state,
 * and callers switch visibilities afterwards by assigning the properties.
 */
using System.Windows;
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class CreateMainProjectButtonVisibleController : ObservableObject
    {
        #region Constructor

        /// <summary>
        /// The starting state shows only Cancel and Next; OK, Pre, the add-template confirmation
        /// and the sample-project tab all start collapsed.
        /// </summary>
        public CreateMainProjectButtonVisibleController()
        {
            // Writing the backing fields directly, not the properties, means no PropertyChanged
            // events fire during construction.
            _cancelButtonVisibility = Visibility.Visible;
            _okButtonVisibility = Visibility.Collapsed;
            _nextButtonVisibility = Visibility.Visible;
            _preButtonVisibility = Visibility.Collapsed;
            _addTemplateSureVisibility = Visibility.Collapsed;
            _tabFromSampleProjectVisibility = Visibility.Collapsed;
        }

        #endregion

        #region Attributes

        private Visibility _cancelButtonVisibility;

        private Visibility _okButtonVisibility;

        private Visibility _nextButtonVisibility;

        private Visibility _preButtonVisibility;

        private Visibility _addTemplateSureVisibility;

        private Visibility _tabFromSampleProjectVisibility;

        #endregion

        #region Properties

        public Visibility CancelButtonVisibility
        {
            get { return _cancelButtonVisibility; }
            // The lambda gives Set the property name to report, and the ref lets Set compare the
            // value and store it in the backing field; the other setters follow the same pattern.
            set { Set(() => CancelButtonVisibility, ref _cancelButtonVisibility, value); }
        }


        public Visibility OkButtonVisibility
        {
            get { return _okButtonVisibility; }
            set { Set(() => OkButtonVisibility, ref _okButtonVisibility, value); }
        }


        public Visibility NextButtonVisibility
        {
            get { return _nextButtonVisibility; }
            set { Set(() => NextButtonVisibility, ref _nextButtonVisibility, value); }
        }


        public Visibility PreButtonVisibility
        {
            get { return _preButtonVisibility; }
            set { Set(() => PreButtonVisibility, ref _preButtonVisibility, value); }
        }


        public Visibility AddTemplateSureVisibility
        {
            get { return _addTemplateSureVisibility; }
            set { Set(() => AddTemplateSureVisibility, ref _addTemplateSureVisibility, value); }
        }

        public Visibility TabFromSampleProjectVisibility
        {
            get { return _tabFromSampleProjectVisibility; }
            set { Set(() => TabFromSampleProjectVisibility, ref _tabFromSampleProjectVisibility, value); }
        }

        #endregion

    }
}
