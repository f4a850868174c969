/*
 * Request for a paged, sorted list of contractor materials, narrowed by a text filter and a date
 * range.
 */
using System;
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Contractors;

public class GetContractorMaterialListDto : PagedAndSortedResultRequestDto
{
    public virtual string Filter { get; set; }
    public DateTime StartDate { get; set; }
    public DateTime EndDate { get; set; }
}
