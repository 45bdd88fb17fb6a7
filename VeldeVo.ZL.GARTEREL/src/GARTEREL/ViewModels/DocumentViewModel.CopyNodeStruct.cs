/*
 * Finds the building-structure entry that a project node points to by looking up the node's
 * section, subsection, subentry and inspection-lot identifiers in Building.Structs. It returns the
 * first entry found in the order inspection lot, subentry, subsection, section. The lookup reads
 * only the view model's Building and changes no state.
 */
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VeldeVo.ZL.Entity.Cloud.Project;
using VeldeVo.ZL.Entity.Entities.Project;
using VeldeVo.ZL.Entity.Entities.Template;
using VeldeVo.ZL.Entity.Models;
using VeldeVo.ZL.Objects.Synchronous;
using VeldeVo.ZL.GARTEREL.Controls.ObjectExtension;
using VeldeVo.ZL.GARTEREL.Controls.PopWindow;
using VeldeVo.ZL.GARTEREL.Controls.ProjectTree.Model;
using VeldeVo.ZL.GARTEREL.Controls.Reference;
using VeldeVo.ZL.GARTEREL.Pack.Service;
using VeldeVo.ZL.GARTEREL.Unility;
using VeldeVo.ZL.GARTEREL.Service.ServiceExtension;
using VeldeVo.ZL.Service.ServiceInterface;
using VeldeVo.ZL.GARTEREL.ViewModels.BaseViewModel;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.Model;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow.View;
using VeldeVo.ZL.GARTEREL.Controls.UserControls.View.DocumentSectionAndColumn;
using VeldeVo.ZL.Entity.Entities.Document;
using VeldeVo.ZL.GARTEREL.Controls.UserControls.View.Common;
using VeldeVo.ZL.GARTEREL.Objects;
using VeldeVo.ZL.GARTEREL.Controls.UserControls.View.Common.ListControl;
using VeldeVo.ZL.GARTEREL.Controls.PopWindow.Model;
using VeldeVo.ZL.GARTEREL.Controls.CommonWindow;
using VeldeVo.ZL.GARTEREL.Library;
using VeldeVo.ZL.GARTEREL.Document;
using VeldeVo.ZL.GARTEREL.Commands;
using VeldeVo.ZL.GARTEREL.Controls.UserControls.View.Document;
using VeldeVo.ZL.GARTEREL.Objects.Extension;
using VeldeVo.ZL.GARTEREL.Service;
using VeldeVo.ZL.GARTEREL.Objects.Presentation;
using VeldeVo.ZL.GARTEREL.Objects.Entity.CommonDocument;
using VeldeVo.ZL.Entity.Cloud.AssistantFormula;
using DevExpress.Mvvm;
using VeldeVo.ZL.Entity.Models.AssitantFormula;
using DevExpress.Mvvm.POCO;
using System.Windows.Controls;
using VeldeVo.ZL.GARTEREL.Action;
using System.Windows.Threading;
using VeldeVo.ZL.GARTEREL.Unility.LogManage;
using System.Windows.Forms;
using Microsoft.Win32;
using VeldeVo.ZL.GARTEREL.PackageDocViewModel;

namespace VeldeVo.ZL.GARTEREL.ViewModels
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

            // Each lookup compares the node's string field with the struct Id converted to a
            // string, so a field that is null or matches no struct gives null. If several structs
            // share an Id, FirstOrDefault takes the first one. All four lookups always run, even
            // when an earlier one already found a match.
            var section = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.Section);
            var subsection = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.SubSection);
            var subentry = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.Subentry);
            var inspectionlot = this.Building.Structs.FirstOrDefault(m => m.Id.ToString() == node.InspectionLot);

            // Start from the inspection lot and fall back one level at a time. For example, if
            // node.InspectionLot matches nothing but node.Subentry matches struct S, the checks
            // below settle on S and skip subsection and section.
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

            // This is null only when none of the four fields match any struct, so callers must
            // handle a null result.
            return result;


        }
        #endregion
    }
}
