// Stand-in for Volo.Abp.BlobStoring and its database provider (not served here): one container
// that keeps named blobs in a database table, mapped by builder.ConfigureBlobStoring().
using Microsoft.EntityFrameworkCore;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Domain.Entities;
using Volo.Abp.Domain.Repositories;

namespace Volo.Abp.BlobStoring
{
    public interface IBlobContainer
    {
        /// <summary>Throws when a blob of that name exists and overrideExisting is false.</summary>
        Task SaveAsync(string name, byte[] bytes, bool overrideExisting = false);

        Task<byte[]?> GetAllBytesOrNullAsync(string name);
    }
}

namespace Volo.Abp.BlobStoring.Database
{
    public class DatabaseBlob : AggregateRoot<Guid>
    {
        public string Name { get; protected set; }
        public byte[] Content { get; set; }

        protected DatabaseBlob() { }

        public DatabaseBlob(Guid id, string name, byte[] content)
        {
            Id = id;
            Name = name;
            Content = content;
        }
    }

    [ExposeServices(typeof(IBlobContainer))]
    public class DatabaseBlobContainer : IBlobContainer, ITransientDependency
    {
        private readonly IRepository<DatabaseBlob, Guid> _blobs;

        public DatabaseBlobContainer(IRepository<DatabaseBlob, Guid> blobs) => _blobs = blobs;

        public async Task SaveAsync(string name, byte[] bytes, bool overrideExisting = false)
        {
            var blob = await FindAsync(name);
            if (blob == null)
            {
                await _blobs.InsertAsync(new DatabaseBlob(Guid.NewGuid(), name, bytes), autoSave: true);
                return;
            }
            // When a blob of that name already exists, this stub throws InvalidOperationException,
            // where ABP's database provider throws BlobAlreadyExistsException. Names are also
            // matched across all blobs here, with no container or tenant in the match.
            if (!overrideExisting)
                throw new InvalidOperationException($"A blob named '{name}' already exists.");
            blob.Content = bytes;
            await _blobs.UpdateAsync(blob, autoSave: true);
        }

        public async Task<byte[]?> GetAllBytesOrNullAsync(string name) => (await FindAsync(name))?.Content;

        private async Task<DatabaseBlob?> FindAsync(string name) =>
            (await _blobs.GetListAsync(b => b.Name == name)).FirstOrDefault();
    }
}

namespace Volo.Abp.BlobStoring.Database.EntityFrameworkCore
{
    public static class BlobStoringDbContextModelBuilderExtensions
    {
        public static void ConfigureBlobStoring(this ModelBuilder builder)
        {
            builder.Entity<DatabaseBlob>(b =>
            {
                b.HasIndex(x => x.Name).IsUnique();
                b.Property(x => x.Name).IsRequired();
            });
        }
    }
}
