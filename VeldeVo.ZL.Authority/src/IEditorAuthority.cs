/*
 * Adds one read-write boolean, EditorAvailable, to the IAuthority contract.
 */
namespace VeldeVo.ZL.Authority
{
    public interface IEditorAuthority : IAuthority, INode
    {
        bool EditorAvailable { get; set; }
    }
}
