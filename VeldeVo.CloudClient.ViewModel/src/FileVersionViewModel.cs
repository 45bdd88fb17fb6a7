/*
 * Loads the history versions of one file node in a project through ProjectFileBLL and prepares
 * each returned item for display. Each item gets an icon chosen from its file name, and a copy of
 * this view model's EnabledDownloadButton value. Setting EnabledDownloadButton raises
 * PropertyChanged, but items returned earlier keep the value they were given when they were
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using VeldeVo.CloudCommon.Model;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudClient.BLL;
using Newtonsoft.Json;
using System.Windows.Controls;
using System.Collections;
using Newtonsoft.Json.Linq;
using VeldeVo.Common;
using VeldeVo.CloudCommon;

namespace VeldeVo.CloudClient.ViewModel
{
    public class FileVersionViewModel : DependencyObject, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        private bool _EnabledDownloadButton = true;
        public IEnumerable<mProjectFileExt> ItemsSource { get; set; }
        
        public bool EnabledDownloadButton
        {
            get { return _EnabledDownloadButton; }
            set
            {
                _EnabledDownloadButton = value;
                OnPropertyChanged("EnabledDownloadButton");
            }
        }

        public mResult<mProjectFileExt> LoadHistoryVersionList(Guid nodeId, Guid projectId)
        {
            // The node and project ids form the query, and PageSize is 999, so the versions are
            // asked for in one request rather than page by page.
            var result = VeldeVo.CloudClient.BLL.ProjectFileBLL.Instance.LoadHistoryVersionList(new mProjectFileExt()
            {
                NodeID = nodeId,
                ProjectID = projectId,
                PageSize = 999,
            });
            foreach (var item in result.Items)
            {
                item.Icon = FileViewHelper.GetImageFileName(item.FileName, 0);
                // A bool is copied, so this item does not follow later changes to
                // EnabledDownloadButton.
                item.EnabledDownloadButton = this.EnabledDownloadButton;
            }
            return result;
        }
    }
}
