// Stand-in for Volo.Abp.Application.Dtos (not served here): the DTO bases that the project's DTOs
// derive from and the list results its services answer with.
namespace Volo.Abp.Application.Dtos;

public class EntityDto<TKey>
{
    public TKey Id { get; set; }
}

public class AuditedEntityDto<TKey> : EntityDto<TKey>
{
    public DateTime CreationTime { get; set; }
    public Guid? CreatorId { get; set; }
}

public class PagedAndSortedResultRequestDto
{
    public int SkipCount { get; set; }
    public int MaxResultCount { get; set; } = 10;
    public string? Sorting { get; set; }
}

public class ListResultDto<T>
{
    public IReadOnlyList<T> Items { get; set; }

    public ListResultDto(IReadOnlyList<T> items) => Items = items;
}

public class PagedResultDto<T> : ListResultDto<T>
{
    public long TotalCount { get; set; }

    public PagedResultDto(long totalCount, IReadOnlyList<T> items) : base(items) => TotalCount = totalCount;
}
