/*
 * Wraps a client project record for WPF binding, adding change notifications for two editable
 * dates and a cover image that it takes from a local cache or downloads on demand.
 * TxtCompletionDate and TxtStartingDate read and write the base record's CompletionDate and
 * StartingDate, so edits made through the UI land directly on the entity. LoadImageAsync fills
 * ImageSource, whose setter raises PropertyChanged so a bound image control refreshes once the
 * file is available.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Media.Imaging;
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudCommon;
using VeldeVo.TorroRel;

namespace VeldeVo.CloudClient.ViewModel
{
    public class ProjectInfoViewModel:mClientProjectExt, INotifyPropertyChanged
    {
        private BitmapImage _imageSource;

        #region 扩展实体属性
        /// <summary>
        /// 项目竣工日期
        /// </summary>
        public DateTime? TxtCompletionDate
        {
            get
            {
                return CompletionDate;
            }
            set
            {
                CompletionDate = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TxtCompletionDate"));
                }
            }
        }

        /// <summary>
        /// 项目封面获取
        /// </summary>
        public BitmapImage ImageSource
        {
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("ImageSource"));
                }
            }
        }

        /// <summary>
        /// 是否为体验项目
        /// </summary>
        public bool IsExperienceProject
        {
            // Only a ProjectType of exactly 1 counts as a regular project; null or any other
            // value, such as 0 or 2, yields true.
            get { return ProjectType == null || ProjectType != 1 ? true : false; }
        }

        /// <summary>
        /// 异步加载项目封面图片
        /// </summary>
        public void LoadImageAsync()
        {
            // The method awaits nothing and starts no task, so the cache lookup and any download
            // run on the caller's thread.
            string imgUrl = string.Empty;
            if (!string.IsNullOrWhiteSpace(ImageUrl))
            {
                // ImageUrl is expected as "key|bucket", and a value with no '|' makes the [1]
                // index throw. With key "a.png", imgUrl becomes the cache root's "项目图片" folder
                // joined with "a.png".
                string key = ImageUrl.Split('|')[0];
                string bucket = ImageUrl.Split('|')[1];
                string imgRoot = Path.GetFullPath(Path.Combine(GlobalClientObject.CloudClientConfig.DocumentCacheRootPath, "项目图片"));
                imgUrl = Path.GetFullPath(Path.Combine(imgRoot, key));
                // The trailing separator stops a sibling folder whose name merely starts with the
                // root's name from passing the prefix test. A key such as "..\x.png" resolves
                // outside the root, and the method then returns without setting an image.
                string imgRootPrefix = imgRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                if (!imgUrl.StartsWith(imgRootPrefix, StringComparison.OrdinalIgnoreCase))
                {
                    return;
                }
                FileInfo imgFile = new FileInfo(imgUrl);
                // A cached file is shown directly. Otherwise the file is fetched from the bucket
                // into that same path and shown only when the download call returns 0.
                if (imgFile.Exists)
                {
                    ImageSource = new BitmapImage(new Uri(imgUrl, UriKind.Absolute));
                }
                else
                {
                    NormalFilesOperate operate = new NormalFilesOperate(
                        new FileOperateTaskArgs
                        {
                            FileName = imgUrl,
                            FileKey = key,
                            FileBucket =bucket
                        });
                    if (operate.NormalDownloadFileFromServer() == 0)
                    {
                        ImageSource = new BitmapImage(new Uri(imgUrl, UriKind.Absolute));
                    }
                }
            }
        }

        /// <summary>
        /// 项目送审开始日期
        /// </summary>
        public DateTime? TxtStartingDate
        {
            get
            {
                return StartingDate;
            }
            set
            {
                StartingDate = value;

                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("TxtStartingDate"));
                }
            }
        }
        #endregion


        #region 事件

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
