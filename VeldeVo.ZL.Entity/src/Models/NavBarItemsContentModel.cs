/*
 * Holds a bar section name and its content text. Although the class derives from ObservableObject,
 * the setters assign the fields directly and raise no notifications, so bound UI does not see
 * later changes.
 */
using GalaSoft.MvvmLight;

namespace VeldeVo.ZL.Entity.Models
{
    public class NavBarItemsContentModel : ObservableObject
    {
        private string barContent;
        private string barSection;

        public string BarContent
        {
            get
            {
                return barContent;
            }

            set
            {
                barContent = value;
            }
        }

        public string BarSection
        {
            get
            {
                return barSection;
            }

            set
            {
                barSection = value;
            }
        }
    }
}
