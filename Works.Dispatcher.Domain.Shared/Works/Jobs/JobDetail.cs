/*
 * Work-level record holding a job's items and assets. Assigning either collection passes it
 * through InitJobData with this detail's Id and creator id. The Update methods build and cache
 * per-user views of the items. UpdateAssignedJobs passes ContractorJobItems to RemoveAll, so its
 * result depends on whether a contractor view was built first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Works.Dispatcher.Utils;

namespace Works.Dispatcher.Works.Jobs
{
    public class JobDetail : WorkData
    {
        private ICollection<JobItem> _jobItems = new List<JobItem>();
        private ICollection<JobAsset> _jobAssets = new List<JobAsset>();

        public ICollection<JobItem> JobItems
        {
            get => _jobItems;
            // When CreatorId is null, Guid.Empty is passed as the creator.
            set => _jobItems = value.InitJobData(Id, CreatorId ?? Guid.Empty);
        }

        /// <summary>
        /// Gives the distinct, comma-joined, upper-cased locations of all items. For example, two
        /// items at Unit and one with no JobLocation give "UNIT,", because the null entry joins as
        /// empty text.
        /// </summary>
        public string JobLocations =>
            string.Join(",", JobItems.Select(x => x.JobLocation?.Location.ToString().ToUpper()).Distinct());

        public ICollection<JobAsset> JobAssets
        {
            get => _jobAssets;
            set => _jobAssets = value.InitJobData(Id, CreatorId ?? Guid.Empty);
        }

        public ICollection<JobItem>? ContractorJobItems;
        public ICollection<JobItem>? AssignedJobItems;

        public Guid JobDetailWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public void UpdateAssignedJobs(string currentUserName)
        {
            // Because of ??=, the list is built once and then kept, so later calls with another
            // user name reuse it. The IsAssigned filter runs first, so Contractor is non-null when
            // it is upper-cased. Names match case-insensitively through ToUpper.
            AssignedJobItems ??= _jobItems.Where(x => x.IsAssigned).Where(x => x.Contractor.ToUpper() == currentUserName.ToUpper()).ToList();
            AssignedJobItems.RemoveAll(ContractorJobItems);
        }

        public void UpdateContractorJobs(Guid? currentUserId)
        {
            // Also cached on first call, and it shares its field with the parameterless overload,
            // so whichever overload runs first decides the list.
            ContractorJobItems ??= _jobItems.Where(x => x.CreatorId == currentUserId).ToList();
        }

        public void UpdateContractorJobs()
        {
            ContractorJobItems ??= _jobItems.Where(x => x.IsCreatedByContractor).ToList();
        }
    }
}
