// Stand-in for Volo.Abp.Domain.Repositories (not served here): the repository members the project
// calls. EfCoreRepository implements them over a DbSet.
using System.Linq.Expressions;

namespace Volo.Abp.Domain.Repositories;

/// <summary>
/// includeDetails loads the entity's navigations too. Without autoSave the changes stay tracked in
/// the scope's DbContext until a later save.
/// </summary>
public interface IRepository<TEntity, TKey> where TEntity : class
{
    /// <summary>Throws KeyNotFoundException when there is no such entity.</summary>
    Task<TEntity> GetAsync(TKey id, bool includeDetails = true);
    Task<TEntity?> FindAsync(TKey id, bool includeDetails = true);
    Task<List<TEntity>> GetListAsync(bool includeDetails = false);
    Task<List<TEntity>> GetListAsync(Expression<Func<TEntity, bool>> predicate, bool includeDetails = false);
    Task<long> GetCountAsync();
    /// <summary>A tracked queryable over the entity's DbSet.</summary>
    Task<IQueryable<TEntity>> GetQueryableAsync();
    /// <summary>The queryable with each selected navigation included.</summary>
    Task<IQueryable<TEntity>> WithDetailsAsync(params Expression<Func<TEntity, object>>[] propertySelectors);
    Task<TEntity> InsertAsync(TEntity entity, bool autoSave = false);
    Task InsertManyAsync(IEnumerable<TEntity> entities, bool autoSave = false);
    Task<TEntity> UpdateAsync(TEntity entity, bool autoSave = false);
    Task DeleteAsync(TEntity entity, bool autoSave = false);
}
