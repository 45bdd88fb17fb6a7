/*
 * Adds bindable x, y and z coordinate strings, a rotation and two display flags to a node result,
 * and each setter raises a change notification with the property's name. The combined pointInfo is
 * rebuilt from the three coordinates on every read and holds no state of its own.
 * setPointInfoDefoult puts zero back into any blank coordinate or rotation.
 */
using VeldeVo.CloudCommon.Model;
using System.ComponentModel;

namespace VeldeVo.CloudClient.Model
{
    /// <summary>
    /// 节点、文件附加的坐标信息
    /// </summary>
    public class NodeExtFilePointInfo : MNodeResultExt, INotifyPropertyChanged
    {
        /// <summary>
        /// x 坐标
        /// </summary>
        private string _pointInfox = "0";
        /// <summary>
        /// The backing field starts at "0", so pointInfo has no null part before any coordinate is
        /// set.
        /// </summary>
        public string pointInfox
        {
            get
            {
                return _pointInfox;
            }
            set
            {
                _pointInfox = value;
                // The name passed here must match the property name exactly, or bindings to it
                // will not refresh.
                OnPropertyChanged("pointInfox");
            }
        }

        /// <summary>
        /// y坐标
        /// </summary>
        private string _pointInfoy = "0";
        public string pointInfoy
        {
            get
            {
                return _pointInfoy;
            }
            set
            {
                _pointInfoy = value;
                OnPropertyChanged("pointInfoy");
            }
        }

        /// <summary>
        /// z 坐标
        /// </summary>
        private string _pointInfoz = "0";
        public string pointInfoz
        {
            get
            {
                return _pointInfoz;
            }
            set
            {
                _pointInfoz = value;
                OnPropertyChanged("pointInfoz");
            }
        }

        /// <summary>
        /// For example, x "1", y "2" and z "3" give "1,2,3". The coordinate setters notify only
        /// their own names, so no change event is raised under this name.
        /// </summary>
        public string pointInfo
        {
            get
            {
                return pointInfox + "," + pointInfoy + "," + pointInfoz;
            }
        }


        /// <summary>
        /// 角度
        /// </summary>
        private string _rot = "0";
        public string rot
        {
            get
            {
                return _rot;
            }
            set
            {
                _rot = value;
                OnPropertyChanged("rot");
            }
        }


        /// <summary>
        /// 是否显示扩展面板
        /// </summary>
        private bool _IsShowExtendPanel = false;
        public bool IsShowExtendPanel
        {
            get
            {
                return _IsShowExtendPanel;
            }
            set
            {
                _IsShowExtendPanel = value;
                OnPropertyChanged("IsShowExtendPanel");
            }
        }

        //是否被选中
        private bool _isChecked = false;

        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }
            set
            {
                _isChecked = value;
                OnPropertyChanged("IsChecked");
            }
        }

        /// <summary>
        /// Each blank value is written through its setter, so every field that is reset raises its
        /// own change notification, while non-blank text is left untouched.
        /// </summary>
        public void setPointInfoDefoult()
        {
            if (string.IsNullOrEmpty(this.pointInfox))
            {
                this.pointInfox = "0";
            }
            if (string.IsNullOrEmpty(this.pointInfoy))
            {
                this.pointInfoy = "0";
            }
            if (string.IsNullOrEmpty(this.pointInfoz))
            {
                this.pointInfoz = "0";
            }
            if (string.IsNullOrEmpty(this.rot))
            {
                this.rot = "0";
            }
        }
    }
}
