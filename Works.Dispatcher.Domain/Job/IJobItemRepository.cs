/*
 * Repository contract for JobItem entities keyed by Guid, with no extra members.
 */
using Volo.Abp.Domain.Repositories;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Job;

public interface IJobItemRepository : IRepository<JobItem, Guid>
{
}
