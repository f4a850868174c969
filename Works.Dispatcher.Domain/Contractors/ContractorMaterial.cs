using Volo.Abp.Domain.Entities.Auditing;

namespace Works.Dispatcher.Contractors;

/// <summary>
/// One material bought by a contractor (table ContractorMaterial), paid together with a batch invoice.
/// </summary>
public class ContractorMaterial : AuditedAggregateRoot<Guid>
{
    public string Description { get; set; }
    public string Contractor { get; set; }
    public string Creator { get; set; }
    public Guid ContractorId { get; set; }
    public decimal Price { get; set; }
    public bool IsPaid { get; set; }
    public DateTime DateTime { get; set; }
    public string? FileName { get; set; }
    public Guid FileId { get; set; }
}
