/*
 * Paged, sorted list request for codes, narrowed by a text filter.
 */
using Volo.Abp.Application.Dtos;

namespace Works.Dispatcher.Works;

public class GetCodeListDto : PagedAndSortedResultRequestDto
{
    public virtual string Filter { get; set; }
}
