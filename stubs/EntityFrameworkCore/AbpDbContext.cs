// Stand-in for Volo.Abp.EntityFrameworkCore (not served here): the DbContext base that stamps who
// and when on added entities, the per-scope DbContext provider, the options that pick the database
// and the ReplaceDbContext attribute.
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Metadata.Conventions;
using Microsoft.EntityFrameworkCore.ValueGeneration;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Entities.Auditing;
using Volo.Abp.Users;

namespace Volo.Abp.EntityFrameworkCore;

public abstract class AbpDbContext<TDbContext> : DbContext where TDbContext : DbContext
{
    protected AbpDbContext(DbContextOptions<TDbContext> options) : base(options)
    {
    }

    /// <summary>
    /// Strings and navigations are optional unless mapped IsRequired(), as the dispatcher's mapping
    /// expects, although the projects compile with nullable annotations.
    /// </summary>
    protected override void ConfigureConventions(ModelConfigurationBuilder configurationBuilder)
    {
        configurationBuilder.Conventions.Remove(typeof(NonNullableReferencePropertyConvention));
        configurationBuilder.Conventions.Remove(typeof(NonNullableNavigationConvention));
        configurationBuilder.Conventions.Add(_ => new GuidKeysMadeInCodeConvention());
    }

    public override int SaveChanges(bool acceptAllChangesOnSuccess)
    {
        StampCreation();
        return base.SaveChanges(acceptAllChangesOnSuccess);
    }

    public override Task<int> SaveChangesAsync(bool acceptAllChangesOnSuccess, CancellationToken cancellationToken = default)
    {
        StampCreation();
        return base.SaveChangesAsync(acceptAllChangesOnSuccess, cancellationToken);
    }

    /// <summary>
    /// Added entities get the current time when CreationTime is unset and the current user's id when
    /// CreatorId is null. The user comes from the service provider that AddDbContext gave the options
    /// (the DI scope); a context made without one stamps no creator.
    /// </summary>
    private void StampCreation()
    {
        var services = this.GetService<IDbContextOptions>().FindExtension<CoreOptionsExtension>()?.ApplicationServiceProvider;
        var userId = services?.GetService<ICurrentUser>()?.Id;
        foreach (var entry in ChangeTracker.Entries().Where(e => e.State == EntityState.Added))
        {
            if (entry.Entity is ICreationStamped stamped)
            {
                if (stamped.CreationTime == default)
                {
                    stamped.CreationTime = DateTime.Now;
                }
                stamped.CreatorId ??= userId;
            }
        }
    }
}

/// <summary>
/// Guid primary keys are not store-generated: a new Guid is made on Add when the key is unset. So a
/// new entity with its id already set, added to a tracked entity's navigation, is found as Added
/// (EF takes a set, store-generated key for an existing row).
/// </summary>
internal class GuidKeysMadeInCodeConvention : IModelFinalizingConvention
{
    public void ProcessModelFinalizing(IConventionModelBuilder modelBuilder, IConventionContext<IConventionModelBuilder> context)
    {
        foreach (var entityType in modelBuilder.Metadata.GetEntityTypes())
        {
            if (entityType.FindPrimaryKey()?.Properties is [{ ClrType: var type } key] && type == typeof(Guid) && !key.IsForeignKey())
            {
                key.Builder.ValueGenerated(ValueGenerated.Never);
                key.Builder.HasValueGenerator((_, _) => new GuidValueGenerator());
            }
        }
    }
}

public interface IDbContextProvider<TDbContext>
{
    Task<TDbContext> GetDbContextAsync();
}

/// <summary>Hands out the DbContext of the DI scope it is resolved in.</summary>
internal class DbContextProvider<TDbContext> : IDbContextProvider<TDbContext>
{
    private readonly TDbContext _dbContext;

    public DbContextProvider(TDbContext dbContext)
    {
        _dbContext = dbContext;
    }

    public Task<TDbContext> GetDbContextAsync() => Task.FromResult(_dbContext);
}

public class AbpDbContextOptions
{
    /// <summary>Set by UseSqlite: configures each DbContext's options from the DI services.</summary>
    internal Action<IServiceProvider, DbContextOptionsBuilder>? ConfigureProvider { get; set; }
}

/// <summary>The context also serves as the given context type (an interface it implements).</summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class ReplaceDbContextAttribute : Attribute
{
    public Type DbContextType { get; }

    public ReplaceDbContextAttribute(Type dbContextType)
    {
        DbContextType = dbContextType;
    }
}

public class AbpDbContextRegistrationOptions
{
    internal bool DefaultRepositories { get; private set; }

    /// <summary>
    /// Makes IRepository&lt;TEntity, TKey&gt; resolvable for every entity of the context, aggregate
    /// root or not, so includeAllEntities changes nothing here.
    /// </summary>
    public void AddDefaultRepositories(bool includeAllEntities = false)
    {
        DefaultRepositories = true;
    }
}
