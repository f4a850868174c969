/*
 * Groups one contractor's material entries into a single audited aggregate and derives the
 * contractor name, the total price and display values from that list.
 */
using System;
using Volo.Abp.Domain.Entities.Auditing;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Linq.Dynamic.Core.CustomTypeProviders;
using Volo.Abp.Users;
using Works.Dispatcher.Admin;

namespace Works.Dispatcher.Contractors;

[DynamicLinqType]
public class ContractorMaterials : AuditedAggregateRoot<Guid>
{
    /// <summary>
    /// ╨Ш╨б╨Я╨Ю╨Ы╨м╨Ч╨г╨Х╨в╨б╨п ╨в╨Ю╨Ы╨м╨Ъ╨Ю ╨Ф╨Ы╨п ╨б╨а╨Р╨Т╨Э╨Х╨Э╨Ш╨п ╨б ╨г╨Ц╨Х ╨Ш╨Ь╨Х╨Ѓ╨Ы╨Ш╨и╨Р╨п╨б╨п ╨Ч╨Р╨Я╨Ш╨б╨г
    /// </summary>
    public Guid ContractorId { get; set; }

    /// <summary>
    /// The name is read from the first material only, so a null or empty list yields an empty
    /// string.
    /// </summary>
    public string Contractor => Materials?.FirstOrDefault()?.Contractor ?? string.Empty;

    public List<ContractorMaterial> Materials { get; set; } = new();

    /// <summary>
    /// Null when Materials is null, while an empty list sums to 0.
    /// </summary>
    public decimal? Price => Materials?.Sum(x => x.Price);

    /// <summary>
    /// Formats with two decimals using the current culture, so 12.5 becomes "12.50" and a null
    /// price gives an empty string.
    /// </summary>
    public string PriceStr => Price?.ToString("0.00") ?? string.Empty;

    public List<string> MaterialInfo => [Contractor, ContractorId.ToString()];
}
