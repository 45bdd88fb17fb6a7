/*
 * Contract for an entity whose identifier type the implementer chooses through TKey.
 */
namespace VeldeVo.ZL.Entity.EntityFrameworkBase.Entity
{
    public interface IEntity<TKey>
    {
        TKey Id { get; set; }
    }
}
