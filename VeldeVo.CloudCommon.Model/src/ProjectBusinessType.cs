/*
 * Scopes a project as company or personal, with All set to -1.
 */
namespace VeldeVo.CloudCommon.Model
{
    public enum ProjectBusinessType
    {
        All=-1,
        Company=0,
        Personal=1
    }
}
