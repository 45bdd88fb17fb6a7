/*
 * Observable model for one entry of a pack, holding a name, a file string, a template id and an
 * image. Each setter goes through MvvmLight's Set, which raises PropertyChanged only when the new
 * value differs from the stored one.
 */
using GalaSoft.MvvmLight;
using System.Windows.Media;

namespace VeldeVo.ZL.Entity.Models
{
    public class PackFileModel : ObservableObject
    {
        private string _name;
        private string _file;
        private ImageSource _imageSource;

        public string Name { get { return _name; } set { Set(ref _name, value); } }
        public string File { get { return _file; } set { Set(ref _file, value); } }
        private string templateId;

        public string TemplateId
        {
            get { return templateId; }
            set { Set(ref templateId, value); }
        }

        /// <summary>
        /// ImageSource is a WPF media type, so this entity model depends on the WPF presentation
        /// assemblies.
        /// </summary>
        public ImageSource ImageSource { get { return _imageSource; } set { Set(ref _imageSource, value); } }
    }
}
