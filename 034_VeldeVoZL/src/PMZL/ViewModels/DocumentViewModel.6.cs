using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Entity.Cloud.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Objects.Synchronous;
using VeldeVo.ZL.PMZL.Controls.ObjectExtension;
using VeldeVo.ZL.PMZL.Controls.PopWindow;
using VeldeVo.ZL.PMZL.Controls.ProjectTree.Model;
using VeldeVo.ZL.PMZL.Controls.Reference;
using VeldeVo.ZL.PMZL.Pack.Service;
using VeldeVo.ZL.PMZL.Unility;
using VeldeVo.ZL.PMZL.Service.ServiceExtension;
using VeldeVo.ZL.Service.ServiceInterface;
using VeldeVo.ZL.PMZL.ViewModels.BaseViewModel;
using VeldeVo.ZL.PMZL.Controls.CommonWindow.Model;
using VeldeVo.ZL.PMZL.Controls.CommonWindow.View;
using VeldeVo.ZL.PMZL.Controls.UserControls.View.DocumentSectionAndColumn;
using VeldeVo.ZL.Entity.Entities.Document;
using VeldeVo.ZL.PMZL.Controls.UserControls.View.Common;
using VeldeVo.ZL.PMZL.Objects;
using VeldeVo.ZL.PMZL.Controls.UserControls.View.Common.ListControl;
using VeldeVo.ZL.PMZL.Controls.PopWindow.Model;
using VeldeVo.ZL.PMZL.Controls.CommonWindow;
using VeldeVo.ZL.PMZL.Library;
using VeldeVo.ZL.PMZL.Document;
using VeldeVo.ZL.PMZL.Commands;
using VeldeVo.ZL.PMZL.Controls.UserControls.View.Document;
using VeldeVo.ZL.PMZL.Objects.Extension;
using VeldeVo.ZL.PMZL.Service;
using VeldeVo.ZL.PMZL.Objects.Presentation;
using VeldeVo.ZL.PMZL.Objects.Entity.CommonDocument;
using VeldeVo.ZL.Entity.Cloud.AssistantFormula;
using DevExpress.Mvvm;
using VeldeVo.ZL.Entity.Models.AssitantFormula;
using DevExpress.Mvvm.POCO;
using System.Windows.Controls;
using VeldeVo.ZL.PMZL.Action;
using System.Windows.Threading;
using VeldeVo.ZL.PMZL.Unility.LogManage;
using System.Windows.Forms;
using Microsoft.Win32;
using VeldeVo.ZL.PMZL.PackageDocViewModel;

namespace VeldeVo.ZL.PMZL.ViewModels
{
    /// <summary>
    /// 文档主界面ViewModel
    /// </summary>
    public partial class DocumentViewModel : ViewModelBase, IMessageRegistor
    {

        #region 获取某个地点的复制标段结构
        /// <summary>
        /// 获取某个地点的复制标段结构
        /// </summary>
        private DbTemplateBuildingStruct GetCopyNodeStructInfo(DbProjectNodes node)
        {

            // Each level is matched by comparing the struct Id's string form to the id text stored
            // on the node, so an empty or unmatched id yields null for that level.
            var section = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.Section);
            var subsection = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.SubSection);
            var subentry = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.Subentry);
            var inspectionlot = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.InspectionLot);

            // Fallback is by lookup result, not by whether the node field is filled: a lot id that
            // names no struct here falls through to the subentry.
            var result = inspectionlot;
            if (result == null)
            {
                result = subentry;
            }

            if (result == null)
            {
                result = subsection;
            }

            if (result == null)
            {
                result = section;
            }

            // Callers must handle null, which is returned when the node records no level that
            // exists in the current building's structs.
            return result;


        }
        #endregion
    }
}
