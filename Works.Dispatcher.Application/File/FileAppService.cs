using Volo.Abp.Application.Services;
using Volo.Abp.BlobStoring;

namespace Works.Dispatcher.File;

/// <summary>
/// Keeps uploaded files as named blobs in the database; a second save under a name replaces it.
/// </summary>
public class FileAppService : ApplicationService, IFileAppService
{
    private readonly IBlobContainer _blobContainer;

    public FileAppService(IBlobContainer blobContainer)
    {
        _blobContainer = blobContainer;
    }

    public Task SaveBlobAsync(SaveBlobInputDto input) =>
        _blobContainer.SaveAsync(input.Name, input.Content ?? [], overrideExisting: true);

    public async Task<BlobDto> GetBlobAsync(GetBlobRequestDto input) => new()
    {
        Name = input.Name,
        Content = await _blobContainer.GetAllBytesOrNullAsync(input.Name)
                  ?? throw new FileNotFoundException($"No file is stored under the name {input.Name}.")
    };
}
