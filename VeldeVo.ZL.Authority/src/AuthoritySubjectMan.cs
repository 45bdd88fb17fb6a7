/*
 * Gives static access to the pack-authority and lock-state subjects, exposing each type's Instance
 * as an ISubject.
 */
using VeldeVo.ZL.Core.Observable;

namespace VeldeVo.ZL.Authority
{
    public static class AuthoritySubjectMan
    {
        public static ISubject<PackAuthorityMan> PackAuthoritySubject => PackAuthorityMan.Instance;
        public static ISubject<LockStateInfo> LockMonitorSubject => LockMinotor.Instance;
    }
}
