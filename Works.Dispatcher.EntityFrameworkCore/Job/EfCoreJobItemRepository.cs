/*
 * Serves as the Entity Framework Core repository for JobItem entities keyed by Guid, with all data
 * access inherited from ABP's EfCoreRepository.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Works.Dispatcher.EntityFrameworkCore;
using Works.Dispatcher.Works.Jobs;
using Volo.Abp.Domain.Repositories.EntityFrameworkCore;
using Volo.Abp.EntityFrameworkCore;

namespace Works.Dispatcher.Job;

public class EfCoreJobItemRepository : EfCoreRepository<DispatcherDbContext, JobItem, Guid>, IJobItemRepository
{
    /// <summary>
    /// The base class gets its DispatcherDbContext from this provider.
    /// </summary>
    public EfCoreJobItemRepository(IDbContextProvider<DispatcherDbContext> dbContextProvider) : base(dbContextProvider)
    {
    }
}
