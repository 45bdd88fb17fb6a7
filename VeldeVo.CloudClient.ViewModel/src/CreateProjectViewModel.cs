/*
 * Holds the state for creating a project: an id and name, a user list fetched once from the user
 * business layer, and a set of observable option collections that the view binds to.
 * InitUserSource must run before AutoComplateBoxManageerSource is read, because that getter
 * filters UserSource, which stays null until then.
 */
using VeldeVo.CloudClient.BLL;
using VeldeVo.CloudClient.Model;
using VeldeVo.CloudCommon.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace VeldeVo.CloudClient.ViewModel
{
    public class CreateProjectViewModel : DependencyObject
    {
        public Guid ProjectId { get; set; }
        public string ProjectName { get; set; }

        /// <summary>
        /// Private, and set only by InitUserSource, so it remains null until that call.
        /// </summary>
        List<ManagementUser> UserSource { get; set; }
        public void InitUserSource()
        {
            int count = 0;
            // Requests a single page of up to 2000 users. The total count returned through count
            // is not used here.
            UserSource = UserBll.Instance.GetUserSource(new mCloudUserExt { PageSize = 2000 }, out count);
        }

        public List<ManagementUser> AutoComplateBoxManageerSource
        {
            get
            {
                // Rebuilt on every read: it keeps only users that have at least one UserApps entry
                // with AppID 230, and returns a new list each time.
                return UserSource.Where(x => x.UserApps.Exists(m => m.AppID == 230)).ToList();
            }
        }


        /// <summary>
        /// Each collection is created once and exposed get-only, so view bindings stay attached
        /// while items are added or removed. This class never fills them itself.
        /// </summary>
        public ObservableCollection<TextValueAndMajor> ManageerSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> BuildManagerSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> ClothManagerSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> FiveDSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> FiveDZxSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> InquaryManagerSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> InstallSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> ScaffoldingSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> RevitSource { get; } = new ObservableCollection<TextValueAndMajor>();
        public ObservableCollection<TextValueAndMajor> BimTemplateSource { get; } = new ObservableCollection<TextValueAndMajor>();
    }
}
