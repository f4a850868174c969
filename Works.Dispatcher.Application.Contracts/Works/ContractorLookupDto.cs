/*
 * Contractor lookup entry whose display name joins the normalized user name with its role names,
 * leaving out the CONTRACTOR and admin roles.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

public class ContractorLookupDto : EntityDto<Guid>
{
    public Guid Id { get; set; }
    public string? NormalizedUserName { get; set; }

    /// <summary>
    /// With roles CONTRACTOR and SUPPLIER this gives "NAME [SUPPLIER]". With no roles it gives
    /// "NAME []".
    /// </summary>
    public string? Name => NormalizedUserName + " [" + string.Join(",", FilteredRoleNames) + "]";

    public IEnumerable<string> FilteredRoleNames =>
        RoleNames?.Where(x => x != "CONTRACTOR" && x != "admin").ToList() ?? [];

    public ICollection<string>? RoleNames { get; set; }
    public ICollection<Guid>? RoleIds { get; set; }
}
