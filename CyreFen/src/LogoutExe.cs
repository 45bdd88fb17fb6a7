using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using VeldeVo.Common.CloudLink.Logic;
using VeldeVo.Common.Controls.Forms;

namespace VeldeVo.MainModel.FamilyManager.CommandExe
{
    /// <summary>
    /// 退出协同云：注销当前用户并关闭打开的云窗口
    /// </summary>
    public static class LogoutExe
    {
        public static Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            CloudOperateClass.CurrentClass().LogOut();
            FormManager.GetInstance().CloseAllForm();
            return Result.Succeeded;
        }
    }
}
