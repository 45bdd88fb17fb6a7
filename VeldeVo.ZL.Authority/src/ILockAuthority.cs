/*
 * Adds one read-write boolean, LockAvailable, to the IAuthority contract.
 */
namespace VeldeVo.ZL.Authority
{
    public interface ILockAuthority : IAuthority, INode
    {
        bool LockAvailable { get; set; }
    }
}
