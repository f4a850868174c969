/*
 * Aggregate that groups work invoices into one numbered batch by holding their ids, with a paid
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;

namespace Works.Dispatcher.Works
{
    public class BatchInvoice : FullAuditedAggregateRoot<Guid>
    {
        /// <summary>
        /// DataId is an unmapped alias for Id, so the key is stored only once.
        /// </summary>
        [NotMapped]
        public Guid DataId
        {
            get => Id;
            set => Id = value;
        }

        public long InvoiceNumber { get; set; }
        public List<Guid> WorkInvoices { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsPaid { get; set; }
    }
}
