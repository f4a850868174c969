/*
 * Repository contract for job types that adds a lookup by code and a paged, sorted list with an
 * optional year argument defaulting to 0.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Domain.Repositories;
using Works.Dispatcher.Job;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Job;

public interface IJobTypeRepository : IRepository<JobType, Guid>
{
    Task<JobType> FindByCodeAsync(string code);
    Task<List<JobType>> GetListAsync(int skipCount, int maxResultCount, string sorting, int year = 0);
}
