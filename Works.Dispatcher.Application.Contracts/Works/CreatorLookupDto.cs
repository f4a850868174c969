/*
 * Lookup entry pairing a creator's id from the base with a display name.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

public class CreatorLookupDto : EntityDto<Guid>
{
    public string? Name { get; set; }
}
