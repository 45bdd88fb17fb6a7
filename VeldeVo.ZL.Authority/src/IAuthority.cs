/*
 * Extends INode with a group string, a boolean Allow flag and a key string.
 */
namespace VeldeVo.ZL.Authority
{
    public interface IAuthority : INode
    {
        string AuthorityGroup { get; set; }

        bool Allow { get; set; }

        string AuthorityKey { get; set; }
    }
}
