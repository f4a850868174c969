/*
 * Aggregate for a coded priority with a description. Empty is simply null.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;

namespace Works.Dispatcher.Works.Misc
{
    public class Priority:FullAuditedAggregateRoot<Guid>
    {
        public string Description { get; set; }
        public string Code { get; set; }

        public static Priority Empty => null;
    }
}
