/*
 * Adds one read-write boolean, ProjectAvailable, to the IAuthority contract.
 */
namespace VeldeVo.ZL.Authority
{
    public interface IProjectAuthority : IAuthority, INode
    {
        bool ProjectAvailable { get; set; }
    }
}
