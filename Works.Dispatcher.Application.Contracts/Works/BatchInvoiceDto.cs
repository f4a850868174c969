/*
 * Batch invoice transfer object with an invoice number, the ids of the work invoices it groups, a
 * creation date and a paid flag.
 */
using System;
using System.Collections.Generic;
using System.Linq.Dynamic.Core.CustomTypeProviders;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

[DynamicLinqType]
public class BatchInvoiceDto: AuditedEntityDto<Guid>
{
    public long InvoiceNumber { get; set; }
    public List<Guid>? WorkInvoices { get; set; }
    public DateTime CreatedDate { get; set; }
    public bool IsPaid { get; set; }
}
