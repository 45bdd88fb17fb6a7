/*
 * A plain carrier of three ids held as strings, with no change notification; each is null until
 * set.
 */
namespace VeldeVo.ZL.Architecture.Model
{
    public class CatalogTreeDto
    {
        public string Id { get; set; }

        public string NodeId { get; set; }

        public string ParentId { get; set; }
    }
}
