// Stand-in for Volo.Abp.Application.Services (not served here): the application service bases
// that IWorkAppService, IFileAppService and their implementations use.
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Users;

namespace Volo.Abp.Application.Services;

public interface IApplicationService { }

public interface ICrudAppService<TEntityDto, in TKey, in TGetListInput, in TCreateUpdateInput> : IApplicationService
{
    Task<TEntityDto> GetAsync(TKey id);

    Task<PagedResultDto<TEntityDto>> GetListAsync(TGetListInput input);

    Task<TEntityDto> CreateAsync(TCreateUpdateInput input);

    Task<TEntityDto> UpdateAsync(TKey id, TCreateUpdateInput input);

    Task DeleteAsync(TKey id);
}

/// <summary>
/// No property injection here: a derived service takes IServiceProvider in its constructor and
/// sets ServiceProvider, from which ObjectMapper and CurrentUser come.
/// </summary>
public abstract class ApplicationService : IApplicationService, ITransientDependency
{
    public IServiceProvider ServiceProvider { get; set; }

    protected IObjectMapper ObjectMapper => ServiceProvider.GetRequiredService<IObjectMapper>();

    protected ICurrentUser CurrentUser => ServiceProvider.GetRequiredService<ICurrentUser>();
}
