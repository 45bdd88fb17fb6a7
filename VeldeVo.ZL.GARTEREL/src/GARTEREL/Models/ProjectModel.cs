/*
 * Extends ProjectInfo with display data for a project: size text, local file count, last upload
 * time and project file path. Only the GbSize and LocalFileCount setters raise PropertyChanged,
 * and only when the new value differs from the stored one, so bound views refresh on real changes.
 */
using VeldeVo.ZL.IModule.Model;
using System.ComponentModel;

namespace VeldeVo.ZL.GARTEREL.Models
{
    /// <summary>
    /// 项目模型
    /// </summary>
    public class ProjectModel : ProjectInfo, INotifyPropertyChanged
    {
        private string gbSize;
        private int localFileCount;
        private string lastUploadTime;
        private string projectFile;

        public string GbSize
        {
            get { return gbSize; }
            set
            {
                if (gbSize != value)
                {
                    gbSize = value;
                    RaisePropertyChanged("GbSize");
                }
            }
        }

        public int LocalFileCount
        {
            get { return localFileCount; }
            set
            {
                if (localFileCount != value)
                {
                    localFileCount = value;
                    RaisePropertyChanged("LocalFileCount");
                }
            }
        }
        /// <summary>
        /// These two setters raise no change notification, so a bound view shows a new value only
        /// after it reads the property again.
        /// </summary>
        public string LastUploadTime { get => lastUploadTime; set => lastUploadTime = value; }
        public string ProjectFile { get => projectFile; set => projectFile = value; }

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
