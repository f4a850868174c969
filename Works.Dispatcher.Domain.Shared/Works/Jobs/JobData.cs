/*
 * Base aggregate for job records. It gives each record a job-detail foreign key and orders records
 * by CreatedDate, so lists of them sort by age.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;

namespace Works.Dispatcher.Works.Jobs
{
    public class JobData : FullAuditedAggregateRoot<Guid>, IComparable
    {
        [NotMapped]
        public Guid DataId
        {
            get => base.Id;
            set => base.Id = value;
        }

        /// <summary>
        /// Id and DataId both read and write the same base key, so setting either one changes the
        /// other.
        /// </summary>
        public override Guid Id
        {
            get => DataId;
            protected set => DataId = value;
        }

        [ForeignKey("JobDetail")]
        public Guid JobDetailId { get; set; }

        public int CompareTo(object obj) //define the comparaison function
        {
            if (obj is JobData data)
            {
                return CreatedDate.CompareTo(data.CreatedDate);
            }

            // Anything that is not JobData compares as equal to this entry.
            return 0;
        }

        /// <summary>
        /// Stamped with local time when the object is constructed.
        /// </summary>
        public DateTime CreatedDate { get; set; } = DateTime.Now;
    }
}
