// Stand-in for Volo.Abp.Domain.Entities and Volo.Abp.Domain.Entities.Auditing (not served here):
// entity bases with a virtual Id and the creation audit properties, which AbpDbContext stamps.
namespace Volo.Abp.Domain.Entities
{
    public abstract class Entity<TKey>
    {
        public virtual TKey Id { get; protected set; }
    }

    public abstract class AggregateRoot<TKey> : Entity<TKey>
    {
    }
}

namespace Volo.Abp.Domain.Entities.Auditing
{
    /// <summary>What AbpDbContext fills in on an added entity when unset.</summary>
    internal interface ICreationStamped
    {
        DateTime CreationTime { get; set; }
        Guid? CreatorId { get; set; }
    }

    public abstract class AuditedAggregateRoot<TKey> : AggregateRoot<TKey>, ICreationStamped
    {
        public DateTime CreationTime { get; set; }
        public Guid? CreatorId { get; set; }
    }

    public abstract class FullAuditedAggregateRoot<TKey> : AuditedAggregateRoot<TKey>
    {
    }
}
