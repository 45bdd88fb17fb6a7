/*
 * Chooses the data template for a collection of project tree models, so a view can show different
 * content depending on whether any projects exist. The two templates are supplied through
 * properties, and SelectTemplate picks one of them each time it is called.
 */
using DevExpress.Xpf.CodeView;
using VeldeVo.ZL.Entity.Models;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace VeldeVo.ZL.GARTEREL.ViewModels
{
    public class ProjectSourceDataTemplateSelector : DataTemplateSelector
    {
        private DataTemplate _noneProjectTemplate;

        private DataTemplate _haveProjectTemplate;

        public DataTemplate NoneProjectTemplate
        {
            get { return _noneProjectTemplate; }
            set { _noneProjectTemplate = value; }
        }

        public DataTemplate HaveProjectTemplate
        {
            get { return _haveProjectTemplate; }
            set { _haveProjectTemplate = value; }
        }

        /// <summary>
        /// Returns HaveProjectTemplate only for a non-empty
        /// ObservableCollection&lt;ProjectTreeModel&gt;. An empty collection, a null item or an
        /// item of any other type gets NoneProjectTemplate.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            var v = item as ObservableCollection<ProjectTreeModel>;
            if (v != null)
            {
                if (v.Count > 0)
                {
                    return HaveProjectTemplate;
                }
                return NoneProjectTemplate;
            }
            return NoneProjectTemplate;
        }
    }
}
