/*
 * Invoice for a work order's contractor. It references its job items and materials by id and can
 * belong to a BatchInvoice.
 */
using System;
using System.Collections.Generic;

namespace Works.Dispatcher.Works
{
    public class WorkInvoice : WorkData
    {
        public long InvoiceNumber { get; set; }

        public string Location { get; set; }

        public Guid? ContractorId { get; set; }
        public string ContractorName { get; set; }

        public List<Guid> JobItems { get; set; }

        public string WorkOrderId { get; set; }
        public decimal? Paid { get; set; }
        public decimal ContractorPrice { get; set; }

        public DateTime DueDate { get; set; }

        /// <summary>
        /// Alias of WorkId; writing either one updates the same value.
        /// </summary>
        public Guid WorkInvoiceWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        /// <summary>
        /// Alias of ContractorId; writing either one updates the same value.
        /// </summary>
        public Guid? WorkInvoiceContractorId
        {
            get => ContractorId;
            set => ContractorId = value;
        }

        public List<Guid> Materials { get; set; }

        public Guid? BatchInvoiceId { get; set; }
    }
}
