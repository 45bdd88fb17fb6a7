/*
 * Declares a read-write name plus integer Id, ParentId and OrderId.
 */
namespace VeldeVo.ZL.Authority
{
    public interface INode
    {
        string NNodeName { get; set; }

        int Id { get; set; }

        int ParentId { get; set; }

        int OrderId { get; set; }
    }
}
