// Stand-in for Volo.Abp.Domain.Repositories.EntityFrameworkCore (not served here): IRepository over
// the DbSet of a DbContext that IDbContextProvider hands out (one per DI scope).
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Volo.Abp.DependencyInjection;
using Volo.Abp.EntityFrameworkCore;

namespace Volo.Abp.Domain.Repositories.EntityFrameworkCore;

public class EfCoreRepository<TDbContext, TEntity, TKey> : IRepository<TEntity, TKey>, ITransientDependency
    where TDbContext : DbContext
    where TEntity : class
{
    private readonly IDbContextProvider<TDbContext> _dbContextProvider;

    public EfCoreRepository(IDbContextProvider<TDbContext> dbContextProvider)
    {
        _dbContextProvider = dbContextProvider;
    }

    protected Task<TDbContext> GetDbContextAsync() => _dbContextProvider.GetDbContextAsync();

    protected async Task<DbSet<TEntity>> GetDbSetAsync() => (await GetDbContextAsync()).Set<TEntity>();

    public async Task<IQueryable<TEntity>> GetQueryableAsync() => await GetDbSetAsync();

    public async Task<IQueryable<TEntity>> WithDetailsAsync(params Expression<Func<TEntity, object>>[] propertySelectors)
    {
        IQueryable<TEntity> query = await GetDbSetAsync();
        foreach (var selector in propertySelectors)
        {
            query = query.Include(selector);
        }
        return query;
    }

    /// <summary>
    /// An unknown id throws KeyNotFoundException here, where ABP's repository throws
    /// EntityNotFoundException.
    /// </summary>
    public async Task<TEntity> GetAsync(TKey id, bool includeDetails = true) =>
        await FindAsync(id, includeDetails) ?? throw new KeyNotFoundException($"There is no {typeof(TEntity).Name} with id {id}.");

    public async Task<TEntity?> FindAsync(TKey id, bool includeDetails = true)
    {
        if (!includeDetails)
        {
            return await (await GetDbSetAsync()).FindAsync(id);
        }
        // The id reaches the query through a closure, so EF sends it as a parameter.
        Expression<Func<TKey>> idValue = () => id;
        var entity = Expression.Parameter(typeof(TEntity));
        var hasId = Expression.Lambda<Func<TEntity, bool>>(
            Expression.Equal(Expression.Property(entity, "Id"), idValue.Body), entity);
        return await (await QueryAsync(true)).FirstOrDefaultAsync(hasId);
    }

    public async Task<List<TEntity>> GetListAsync(bool includeDetails = false) =>
        await (await QueryAsync(includeDetails)).ToListAsync();

    public async Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false) =>
        await (await QueryAsync(includeDetails)).Where(predicate).ToListAsync();

    public async Task<long> GetCountAsync() => await (await GetDbSetAsync()).LongCountAsync();

    public async Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false)
    {
        var dbContext = await GetDbContextAsync();
        await dbContext.Set<TEntity>().AddAsync(entity);
        await SaveIfAsync(dbContext, autoSave);
        return entity;
    }

    public async Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false)
    {
        var dbContext = await GetDbContextAsync();
        await dbContext.Set<TEntity>().AddRangeAsync(entities);
        await SaveIfAsync(dbContext, autoSave);
    }

    public async Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false)
    {
        var dbContext = await GetDbContextAsync();
        // A tracked entity's changes are found on save; Update would mark its new children as
        // existing rows.
        if (dbContext.Entry(entity).State == EntityState.Detached)
        {
            dbContext.Update(entity);
        }
        await SaveIfAsync(dbContext, autoSave);
        return entity;
    }

    public async Task DeleteAsync(TEntity entity, bool autoSave = false)
    {
        var dbContext = await GetDbContextAsync();
        dbContext.Remove(entity);
        await SaveIfAsync(dbContext, autoSave);
    }

    private static async Task SaveIfAsync(DbContext dbContext, bool autoSave)
    {
        if (autoSave)
        {
            await dbContext.SaveChangesAsync();
        }
    }

    /// <summary>
    /// With details: every navigation path from TEntity that does not come back to a type already
    /// on the path, loaded in split queries.
    /// </summary>
    private async Task<IQueryable<TEntity>> QueryAsync(bool includeDetails)
    {
        var dbContext = await GetDbContextAsync();
        IQueryable<TEntity> query = dbContext.Set<TEntity>();
        if (!includeDetails)
        {
            return query;
        }
        // Details here mean every navigation path the EF model reaches. ABP's repository instead
        // applies only the includes set as the entity's DefaultWithDetailsFunc, and none when that
        // is not set.
        var entityType = dbContext.Model.FindEntityType(typeof(TEntity))!;
        foreach (var path in NavigationPaths(entityType, [entityType]))
        {
            query = query.Include(path);
        }
        return query.AsSplitQuery();
    }

    private static IEnumerable<string> NavigationPaths(IEntityType type, List<IEntityType> onPath)
    {
        foreach (var navigation in type.GetNavigations())
        {
            var target = navigation.TargetEntityType;
            if (onPath.Contains(target))
            {
                continue;
            }
            yield return navigation.Name;
            foreach (var rest in NavigationPaths(target, [.. onPath, target]))
            {
                yield return navigation.Name + "." + rest;
            }
        }
    }
}
