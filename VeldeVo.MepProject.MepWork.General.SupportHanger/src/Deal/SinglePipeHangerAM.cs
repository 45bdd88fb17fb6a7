using VeldeVo.MepProject.MepWork.General.SupportHanger.Base.Model;

namespace VeldeVo.MepProject.MepWork.General.SupportHanger.Deal.SinglePipeHanger.Model
{
    /// <summary>
    /// 单管支吊架布置
    /// </summary>
    public class SinglePipeHangerAM : AbstractManager
    {
    }
}
