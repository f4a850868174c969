/*
 * Work invoice transfer object whose Reference list packs key fields into fixed positions that
 * ReferenceStr reads by index, so reordering the list changes the reference text. IsPaid comes
 * from being linked to a non-empty batch invoice id, not from the Paid amount.
 */
using System;
using System.Collections.Generic;
using System.Linq.Dynamic.Core.CustomTypeProviders;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

[DynamicLinqType]
public class WorkInvoiceDto: AuditedEntityDto<Guid>
{
    public long InvoiceNumber { get; set; }
    public string? Location {get;set;}
    public string? WorkId { get; set; }
    public string? WorkOrderId { get; set; }
    public string? ContractorName { get; set; }
    public decimal ContractorPrice { get; set; }
    public long? BatchInvoiceNumber { get; set; }
    public List<Guid>? JobItems { get; set; }

    public List<string> Reference => new ()
    {
        InvoiceNumber.ToString("00000"),
        WorkOrderId,
        Location,
        ContractorName,
        Id.ToString(),
        ContractorPrice.ToString("0.00"),
        BatchInvoiceId.ToString(),
        IsPaid.ToString(),
        WorkId,
        BatchInvoiceNumber.ToString()
    };
    /// <summary>
    /// InvoiceNumber 42, order W1, location L and contractor C give "INV-00042/W1-L_C". Null
    /// entries become empty text.
    /// </summary>
    public string ReferenceStr => $"INV-{Reference[0]}/{Reference[1]}-{Reference[2]}_{Reference[3]}";
    public DateTime CreatedDate { get; set; }
    public DateTime DueDate { get; set; }
    public decimal? Paid { get; set; }
    public bool IsPaid => BatchInvoiceId != null && BatchInvoiceId != Guid.Empty;
    public decimal Sum { get; set; }
    public Guid? BatchInvoiceId { get; set; }
    public List<Guid>? Materials { get; set; }
}
