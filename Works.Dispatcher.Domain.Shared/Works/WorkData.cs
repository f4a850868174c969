/*
 * Abstract base for records tied to a work order. Each record has a Guid key reachable as Id or
 * DataId, a WorkId link, a creator name and a creation time, and sorts by that time.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;

namespace Works.Dispatcher.Works
{
    public abstract class WorkData : FullAuditedAggregateRoot<Guid>, IComparable
    {
        [NotMapped]
        public Guid DataId
        {
            get => base.Id;
            set => base.Id = value;
        }

        public override Guid Id
        {
            // Both Id and DataId resolve to the base key, so the two never differ.
            get => DataId;
            protected set => DataId = value;
        }

        public string CreatorName { get; set; }

        [ForeignKey("WorkOrderId")]
        public Guid WorkId { get; set; }

        public int CompareTo(object obj) //define the comparaison function
        {
            if (obj is WorkData data)
            {
                return CreatedDate.CompareTo(data.CreatedDate);
            }

            // Objects that are not WorkData compare as equal to this record.
            return 0;
        }

        public DateTime CreatedDate { get; set; } = DateTime.Now;
    }
}
