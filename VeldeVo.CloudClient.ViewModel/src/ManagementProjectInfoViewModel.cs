/*
 * Wraps a project record with change-notifying properties for display. Storage figures from the
 * base record's usedSpace and allSpace become readable size strings, an image descriptor is built
 * from the picture URL, and pin and unpin requests go through the project business layer. Reading
 * UsedSize or AllSize also sets the matching display string and raises its change notice. The
 * getters must therefore be read before UsedSizeShow or AllSizeShow holds a value.
 */
using System;
using VeldeVo.CloudClient.Model.ModelCCBIM;
using System.ComponentModel;
using VeldeVo.Common;
using VeldeVo.CloudClient.BLL;

using VeldeVo.CloudCommon.Model;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ManagementProjectInfoViewModel : Project_CCBIM, INotifyPropertyChanged
    {
        private float? _usedSize;
        private string _usedSizeShow;
        private float? _allSize;


        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public float? UsedSize
        {
            get
            {
                // The getter does not keep the field's earlier value; it re-reads usedSpace each
                // time. A value assigned through the setter is replaced on the next read.
                _usedSize = usedSpace != null ? (float?)usedSpace : null;
                if (_usedSize != null)
                {
                    // Divides by 1024 twice before formatting. For example, 5242880 becomes 5, so
                    // FileSizeShow receives the amount in units 1024² times larger than those of
                    // usedSpace.
                    UsedSizeShow = FilePubfun.FileSizeShow((double)((_usedSize / 1024) / 1024));
                }
                return _usedSize;
            }
            set
            {
                _usedSize = value;
                OnPropertyChanged("UsedSize");
            }
        }

        public string UsedSizeShow
        {
            get
            {
                return _usedSizeShow;
            }
            set
            {
                _usedSizeShow = value;
                OnPropertyChanged("UsedSizeShow");
            }
        }

        public float? AllSize
        {
            get
            {
                // Same pattern as UsedSize: allSpace is re-read on each access, and AllSizeShow is
                // refreshed from it.
                _allSize = allSpace != null ? (float?)allSpace : null;
                if (_allSize != null)
                {
                    AllSizeShow = FilePubfun.FileSizeShow((double)((_allSize / 1024) / 1024));
                }
                return _allSize;
            }
            set
            {
                _allSize = value;
                OnPropertyChanged("AllSize");
            }
        }

        private string _allSizeShow { get; set; }

        public string AllSizeShow
        {
            get
            {
                return _allSizeShow;
            }
            set
            {
                _allSizeShow = value;
                OnPropertyChanged("AllSizeShow");
            }
        }

        public ImageInfo ImageInfo
        {
            get
            {
                // A blank or whitespace URL yields null. Otherwise a new ImageInfo is built on
                // each read, with a null pjId replaced by an empty string and Module set to 1.
                if (string.IsNullOrWhiteSpace(pcImageUrl))
                {
                    return null;
                }
                else
                {
                    return new ImageInfo { ImageUrl = pcImageUrl, OprId = pjId ?? string.Empty, Module = 1 };
                }
            }
            set
            {
                _imageInfo = value;
            }
        }

        private ImageInfo _imageInfo;

        public mResult<string> SetTop()
        {
            // new Guid throws if pjId is null or not in GUID format. SetTop sends the flag 1 and
            // CancelTop sends 0 for the same project.
            return ProjectBll.Instance.SetTop(new Guid(pjId), 1);
        }


        public mResult<string> CancelTop()
        {
            return ProjectBll.Instance.SetTop(new Guid(pjId), 0);
        }
    }
}
