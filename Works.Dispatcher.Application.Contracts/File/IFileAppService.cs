/*
 * Declares the service calls that save a blob and read one back.
 */
using System.Threading.Tasks;
using Volo.Abp.Application.Services;

namespace Works.Dispatcher.File;

public interface IFileAppService : IApplicationService
{
    Task SaveBlobAsync(SaveBlobInputDto input);

    Task<BlobDto> GetBlobAsync(GetBlobRequestDto input);
}
