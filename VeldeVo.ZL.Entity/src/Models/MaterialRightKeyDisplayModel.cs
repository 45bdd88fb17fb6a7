using GalaSoft.MvvmLight;
using System.Windows;

namespace VeldeVo.ZL.Entity.Models
{
    /// <summary>
    /// Holds the Visibility of three actions: build folder, copy to project and delete. Each setter
    /// uses Set, which notifies only when the value changes. Visibility.Visible is the enum's zero
    /// value, so a new instance shows all three actions until they are set.
    /// </summary>
    public class MaterialRightKeyDisplayModel : ObservableObject
    {
       private Visibility buildfloder;
        private Visibility copytoproject;
        private Visibility delete;

        public Visibility BuildFloder
        {
            get
            {
                return buildfloder;
            }

            set
            {
                // The notification name matches the property's spelling "BuildFloder", which a
                // binding must use as written.
                Set(ref buildfloder, value,"BuildFloder");
            }
        }

        public Visibility CopyToProject
        {
            get
            {
                return copytoproject;
            }

            set
            {
                Set(ref copytoproject, value, "CopyToProject");
            }
        }

        public Visibility Delete
        {
            get
            {
                return delete;
            }

            set
            {
                Set(ref delete, value, "Delete");
            }
        }
    }
}
