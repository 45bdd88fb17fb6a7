/*
 * Explicit numeric codes for image categories; values 4 through 9 are unassigned.
 */
namespace VeldeVo.CloudClient.ViewModel
{
    public enum eImageMoudule
    {
        Project = 1,
        Company = 2,
        User = 3,
        Other = 10
    }
}
