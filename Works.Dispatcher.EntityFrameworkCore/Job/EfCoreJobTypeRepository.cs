/*
 * Reads job types through a DbSet fetched per call from the ABP context provider: one method looks
 * up a single job type by code, and the other returns a page filtered by year and sorted by a
 * caller-supplied string.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Threading.Tasks;
using Works.Dispatcher.EntityFrameworkCore;
using Works.Dispatcher.Works.Jobs;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Works.Dispatcher.Job;

public class EfCoreJobTypeRepository : EfCoreRepository<DispatcherDbContext, JobType, Guid>, IJobTypeRepository
{
    public EfCoreJobTypeRepository(IDbContextProvider<DispatcherDbContext> dbContextProvider) : base(
        dbContextProvider)
    {
    }
    
    public async Task<JobType> FindByCodeAsync(string code)
    {
        var dbSet = await GetDbSetAsync();
        // Returns the job type whose code equals the given code, case ignored by upper-casing both
        // sides; a null code throws.
        return await dbSet.FirstOrDefaultAsync(jobType => jobType.Code.ToUpper() == code.ToUpper());
    }

    /// <summary>
    /// A year of 0 or below skips the year filter; sorting is a dynamic LINQ string applied before
    /// paging, so with skipCount 20 and maxResultCount 10 the rows returned are 21 to 30 of that
    /// order.
    /// </summary>
    public async Task<List<JobType>> GetListAsync(int skipCount, int maxResultCount, string sorting, int year = 0)
    {
        var dbSet = await GetDbSetAsync();
        return await dbSet
            .WhereIf(year > 0, y => y.Year == year)
            .OrderBy(sorting)
            .Skip(skipCount)
            .Take(maxResultCount)
            .ToListAsync();
    }
}
