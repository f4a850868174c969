/*
 * Serves the works for the application layer: every read goes through one split query that loads a
 * work with all its children, and every write maps to or from WorkDto, adds an entry to the work's
 * operation log through UpdateOperation and saves at once with autoSave. Whether the caller is
 * admin changes three things: the list filter, the ordering of job items in GetAsync and who owns
 * a job item added through UpdateAsync. CreateAsync inserts the work and, when a target came with
 * it, hands it on to UpdateAsync, which loads it again by id. Files are saved as blobs through the
 * file service before the work records their names, and the file lookups read those names back.
 * The batch methods change the status one work at a time, saving each on its own.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Identity;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.File;
using Works.Dispatcher.Job;
using Works.Dispatcher.Works.Jobs;
using Works.Dispatcher.Works.Misc;

namespace Works.Dispatcher.Works;

/// <summary>
/// The works: list, detail, create, update, assign, complete, files and lookups. A user who is not
/// admin sees only the works assigned to them. Invoices and payments are in WorkAppService.Invoices.
/// </summary>
public partial class WorkAppService : ApplicationService, IWorkAppService
{
    /// <summary>
    /// The role IsAdmin checks; a caller without it is narrowed in GetListAsync and GetAsync and
    /// becomes the owner of job items they add.
    /// </summary>
    private const string AdminRole = "admin";
    /// <summary>
    /// Paid filter 0 keeps the works outside these types and 3 keeps only the works inside them.
    /// </summary>
    private static readonly WorkType[] ArchivedTypes = [WorkType.Completed, WorkType.Cancel, WorkType.Paid];

    protected readonly IRepository<Work, Guid> _workRepository;
    protected readonly IJobTypeRepository _jobTypeRepository;
    protected readonly IRepository<Priority, Guid> _priorityRepository;
    protected readonly IContractorRepository _contractorRepository;
    protected readonly IJobItemRepository _jobItemRepository;
    protected readonly IRepository<WorkInvoice, Guid> _workInvoiceRepository;
    protected readonly IRepository<BatchInvoice, Guid> _batchInvoiceRepository;
    protected readonly IRepository<ContractorMaterial, Guid> _materialRepository;
    /// <summary>
    /// Stores each uploaded file by name before UpdateAsync records it on the work.
    /// </summary>
    protected readonly IFileAppService _fileAppService;
    /// <summary>
    /// Read only to turn role ids into names in GetContractorLookupAsync.
    /// </summary>
    protected readonly IRepository<IdentityRole, Guid> _roleRepository;

    public WorkAppService(IRepository<Work, Guid> workRepository, IJobTypeRepository jobTypeRepository,
        IRepository<Priority, Guid> priorityRepository, IContractorRepository contractorRepository,
        IJobItemRepository jobItemRepository, IRepository<WorkInvoice, Guid> workInvoiceRepository,
        IRepository<BatchInvoice, Guid> batchInvoiceRepository, IRepository<ContractorMaterial, Guid> materialRepository,
        IFileAppService fileAppService, IRepository<IdentityRole, Guid> roleRepository, IServiceProvider serviceProvider)
    {
        _workRepository = workRepository;
        _jobTypeRepository = jobTypeRepository;
        _priorityRepository = priorityRepository;
        _contractorRepository = contractorRepository;
        _jobItemRepository = jobItemRepository;
        _workInvoiceRepository = workInvoiceRepository;
        _batchInvoiceRepository = batchInvoiceRepository;
        _materialRepository = materialRepository;
        _fileAppService = fileAppService;
        _roleRepository = roleRepository;
        ServiceProvider = serviceProvider;
    }

    private bool IsAdmin => CurrentUser.IsInRole(AdminRole);

    /// <summary>
    /// The upper-cased name written as the author of operations, comments and files, or empty when
    /// there is none. Where a job item's Contractor is set or compared, the name is used in its own
    /// case instead.
    /// </summary>
    private string UserName => CurrentUser.UserName?.ToUpper() ?? string.Empty;

    /// <summary>
    /// The works with every child the detail page and the list read, tracked for updates.
    /// </summary>
    private async Task<IQueryable<Work>> GetWorksWithDetailsAsync() => (await _workRepository.GetQueryableAsync())
        .Include(x => x.WorkRequester).Include(x => x.Priority).Include(x => x.WorkStatus).Include(x => x.WorkDueNext)
        .Include(x => x.WorkLocation).Include(x => x.WorkContactor).Include(x => x.WorkHandler)
        .Include(x => x.WorkComments).Include(x => x.WorkOperations).Include(x => x.WorkImages)
        .Include(x => x.WorkAttachments).Include(x => x.WorkTargetTime).Include(x => x.WorkActualTime)
        .Include(x => x.WorkInvoices).Include(x => x.Creator)
        .Include(x => x.JobItemList).ThenInclude(x => x.JobItems).ThenInclude(x => x.Type)
        .Include(x => x.JobItemList).ThenInclude(x => x.JobItems).ThenInclude(x => x.JobLocation)
        .Include(x => x.JobItemList).ThenInclude(x => x.JobAssets)
        .AsSplitQuery();

    /// <summary>
    /// Null when no work has the id; the callers that use this directly skip such a work instead of
    /// failing.
    /// </summary>
    private async Task<Work?> FindWorkAsync(Guid id) =>
        await (await GetWorksWithDetailsAsync()).FirstOrDefaultAsync(x => x.Id == id);

    /// <summary>
    /// Used where a missing work is an error: an unknown id throws KeyNotFoundException.
    /// </summary>
    private async Task<Work> GetWorkAsync(Guid id) =>
        await FindWorkAsync(id) ?? throw new KeyNotFoundException($"There is no work with id {id}.");

    /// <summary>
    /// Reads Creator, WorkComments and WorkOperations, so the work must come from the detail query
    /// or have them loaded.
    /// </summary>
    private WorkDto MapToDto(Work work)
    {
        var dto = ObjectMapper.Map<Work, WorkDto>(work);
        dto.CreatorName = work.Creator?.UserName;
        dto.ContractorPrice = work.ContractorTotalPrice;
        // Comments and operations go oldest first, and a null collection becomes an empty list.
        dto.WorkComments = work.WorkComments?.OrderBy(x => x.CreatedDate).ToList() ?? [];
        dto.WorkOperations = work.WorkOperations?.OrderBy(x => x.CreatedDate).ToList() ?? [];
        return dto;
    }

    public async Task<WorkDto> GetAsync(Guid id)
    {
        var dto = MapToDto(await GetWorkAsync(id));
        // Only non-admin callers get the reordered job items; a work without a job item list is
        // returned as mapped.
        if (!IsAdmin && dto.JobItemList != null)
        {
            // The contractor's own items first: UpdateAssignedJobs leaves them out of the assigned ones.
            dto.JobItemList.UpdateContractorJobs(CurrentUser.Id);
            dto.JobItemList.UpdateAssignedJobs(CurrentUser.UserName ?? string.Empty);
        }

        return dto;
    }

    /// <summary>
    /// Filters: text (order id, address, content, contacts), priority code ("All" or empty for any),
    /// Urgency n &gt; 0 for works due within n days (overdue included), Paid 0 the works not archived, 1 paid, 2 unpaid, 3 archived
    /// (completed, cancelled or paid), creation date range (DateTime.MinValue leaves a side open).
    /// Sorting names WorkDto's members; the default is the newest first.
    /// </summary>
    public async Task<PagedResultDto<WorkDto>> GetListAsync(GetWorkListDto input)
    {
        // The text is upper-cased here and each column is upper-cased in the query, so case is
        // ignored.
        var filter = input.Filter?.Trim().ToUpper();
        // "All" turns the priority filter off, as does an empty or null code through the
        // IsNullOrEmpty check below.
        var priority = input.Priority == "All" ? null : input.Priority;
        // ContractorIds is comma-joined text (see AssignJobs), so the caller's id is matched as
        // text; "-" stands in when the caller has no id.
        var userId = CurrentUser.Id?.ToString() ?? "-";
        // Local time. With Urgency 3, a work due two days ago or two days ahead is kept and one
        // due in five days is not; Urgency 0 turns the filter off.
        var dueBefore = DateTime.Now.AddDays(input.Urgency);
        // All filters run in the database, then every matching work is loaded with its details.
        var works = await (await GetWorksWithDetailsAsync())
            .WhereIf(!IsAdmin, x => x.ContractorIds.Contains(userId))
            .WhereIf(!string.IsNullOrEmpty(filter), x => x.OrderId.ToUpper().Contains(filter!)
                || x.WorkLocation.Address.ToUpper().Contains(filter!) || x.WorkContent!.ToUpper().Contains(filter!)
                || x.AllContacts.ToUpper().Contains(filter!))
            .WhereIf(!string.IsNullOrEmpty(priority), x => x.PriorityCode == priority || x.Priority.Code == priority)
            .WhereIf(input.Urgency > 0, x => x.WorkDueNext.CompletingDate != null && x.WorkDueNext.CompletingDate < dueBefore)
            .WhereIf(input.Paid == 1, x => x.WorkStatus.WorkType == WorkType.Paid)
            .WhereIf(input.Paid == 2, x => x.WorkStatus == null || x.WorkStatus.WorkType != WorkType.Paid)
            .WhereIf(input.Paid == 0, x => x.WorkStatus == null || !ArchivedTypes.Contains(x.WorkStatus.WorkType))
            .WhereIf(input.Paid == 3, x => ArchivedTypes.Contains(x.WorkStatus.WorkType))
            .WhereIf(input.StartDate != DateTime.MinValue, x => x.CreationTime >= input.StartDate)
            .WhereIf(input.EndDate != DateTime.MinValue, x => x.CreationTime < input.EndDate.Date.AddDays(1))
            .ToListAsync();

        // Sorting and paging run in memory over the mapped DTOs. With 45 matches, SkipCount 40 and
        // MaxResultCount 10, the page holds 5 works and the total is 45.
        var dtos = works.Select(MapToDto).AsQueryable();
        dtos = string.IsNullOrWhiteSpace(input.Sorting)
            ? dtos.OrderByDescending(x => x.CreationTime)
            : dtos.OrderBy(input.Sorting);
        return new PagedResultDto<WorkDto>(works.Count,
            dtos.Skip(input.SkipCount).Take(input.MaxResultCount).ToList());
    }

    /// <summary>
    /// Saves the work under the id its children already point at, with its children, the job items
    /// priced by their codes, its priority and a CreateNewWork operation when none came with it.
    /// </summary>
    public async Task<WorkDto> CreateAsync(WorkDto input)
    {
        var work = ObjectMapper.Map<WorkDto, Work>(input);
        // A creator id that came with the input is kept; otherwise the caller becomes the creator.
        work.CreatorId ??= CurrentUser.Id;
        // With no priority in the input, the priority is found by the mapped PriorityCode; with
        // one, it is found by its id and then, failing that, by its code.
        work.Priority = input.Priority == null ? await FindPriority(work.PriorityCode)
            : await _priorityRepository.FindAsync(input.Priority.Id) ?? await FindPriority(input.Priority.Code);
        // PriorityCode follows the priority that was found, so both agree; when none was found,
        // the mapped code stays.
        work.PriorityCode = work.Priority?.Code ?? work.PriorityCode;
        // Each job item gets the job type of its code; an unknown or blank code leaves Type null.
        foreach (var item in work.JobItemList?.JobItems ?? [])
            item.Type = await FindJobType(item.TypeCode);
        // The creation entry is added only when the input carried no operations of its own.
        if (work.WorkOperations == null || work.WorkOperations.Count == 0)
            work.UpdateOperation("Work", "CreateNewWork", "Empty", input.ToString(), UserName);

        // Saved at once, because UpdateAsync below reloads the work by its id.
        await _workRepository.InsertAsync(work, autoSave: true);
        // With a target, the returned DTO is the one UpdateAsync builds, carrying the new item,
        // comment or file ids.
        return input.Target == null ? MapToDto(work) : await UpdateAsync(work.Id, input);
    }

    /// <summary>
    /// By input.Target: "item" adds input.Item, "comment" input.Comment, "file" and "image" keep
    /// input.Files and add them to the work as one group; no target updates the work's fields and
    /// logs each change.
    /// </summary>
    public async Task<WorkDto> UpdateAsync(Guid id, WorkDto input)
    {
        // The work is loaded tracked, with all its children; an unknown id throws before anything
        // is saved.
        var work = await GetWorkAsync(id);
        JobItem? item = null;
        WorkComment? comment = null;
        var fileIds = new List<Guid>();
        switch (input.Target)
        {
            // A target whose payload is null, or any target text not listed, matches no case: the
            // work is saved unchanged and the result carries no item, comment or file ids.
            case "item" when input.Item != null:
                item = await NewJobItemAsync(input.Item);
                // The job item list is made with the first item added.
                work.JobItemList ??= new JobDetail { DataId = Guid.NewGuid() };
                work.JobItemList.JobItems.Add(item);
                work.UpdateOperation("Item", "AddItem", "Empty", item.ToString()!, UserName);
                break;
            // A comment is added without an entry in the operation log.
            case "comment" when input.Comment != null:
                comment = new WorkComment
                {
                    DataId = Guid.NewGuid(), WorkId = work.Id, Comment = input.Comment.Comment, CreatorName = UserName,
                    CreatorId = CurrentUser.Id
                };
                work.WorkComments ??= [];
                work.WorkComments.Add(comment);
                break;
            case "file":
            case "image":
                // Each blob is saved before the work is; FileAppService replaces a blob already
                // stored under the same name.
                foreach (var file in input.Files.Values)
                {
                    await _fileAppService.SaveBlobAsync(file);
                    // The target decides the entity type; the file keeps its GroupId, which
                    // GetFileNamesByGroupKey later matches.
                    WorkFile workFile = input.Target == "image"
                        ? new WorkImage { FileName = file.Name, GroupId = file.GroupId }
                        : new WorkAttachment { FileName = file.Name, GroupId = file.GroupId };
                    workFile.DataId = Guid.NewGuid();
                    workFile.WorkId = work.Id;
                    workFile.CreatorName = UserName;
                    // The setters copy the list, so each is set before it is added to.
                    work.WorkImages ??= [];
                    work.WorkAttachments ??= [];
                    if (workFile is WorkImage image) work.WorkImages.Add(image);
                    else work.WorkAttachments.Add((WorkAttachment)workFile);
                    fileIds.Add(workFile.Id);
                }

                break;
            // No target means a plain edit of the work's fields.
            case null:
                UpdateFields(work, input);
                break;
        }

        // One save covers whichever case ran.
        await _workRepository.UpdateAsync(work, autoSave: true);
        var result = MapToDto(work);
        // The new item, comment and file ids go back to the caller alongside the work.
        result.Item = item;
        result.Comment = comment;
        result.FileIds = fileIds;
        return result;
    }

    /// <summary>
    /// Each value is resolved as the input's when given and the work's otherwise, logged as before
    /// and after pairs, and only then written to the work. The log reads the old values from the
    /// work, so it must come before the assignments.
    /// </summary>
    private void UpdateFields(Work work, WorkDto input)
    {
        // A blank order id keeps the current one.
        var orderId = string.IsNullOrWhiteSpace(input.OrderId) ? work.OrderId : input.OrderId;
        var status = input.WorkStatus?.WorkType ?? work.WorkStatus?.WorkType;
        var address = input.WorkLocation?.Address ?? work.WorkLocation?.Address;
        var description = input.WorkLocation?.Description ?? work.WorkLocation?.Description;
        // An AttendingDate left at its default counts as not given.
        var attending = input.WorkDueNext is { AttendingDate: var a } && a != default ? a : work.WorkDueNext?.AttendingDate;
        var completing = input.WorkDueNext?.CompletingDate ?? work.WorkDueNext?.CompletingDate;
        // Nullable values fall back to the current ones, so this method cannot clear them to null.
        var appointment = input.AppointmentTime ?? work.AppointmentTime;
        var safety = input.SafetyIssues ?? work.SafetyIssues;
        // An empty content keeps the current text.
        var content = string.IsNullOrEmpty(input.WorkContent) ? work.WorkContent : input.WorkContent;
        // IsFollowUp and EnableHint are always taken from the input, since a bool has no absent
        // value.
        work.UpdateOperation("Work", UserName, new Dictionary<string, string[]>
        {
            ["OrderId"] = [work.OrderId, orderId],
            ["WorkStatus"] = [work.WorkStatus?.WorkType.ToString(), status?.ToString()],
            ["Address"] = [work.WorkLocation?.Address, address],
            ["Description"] = [work.WorkLocation?.Description, description],
            ["AttendingDate"] = [work.WorkDueNext?.AttendingDate.ToString(), attending?.ToString()],
            ["CompletingDate"] = [work.WorkDueNext?.CompletingDate?.ToString(), completing?.ToString()],
            ["AppointmentTime"] = [work.AppointmentTime?.ToString(), appointment?.ToString()],
            ["IsFollowUp"] = [work.IsFollowUp.ToString(), input.IsFollowUp.ToString()],
            ["EnableHint"] = [work.EnableHint.ToString(), input.EnableHint.ToString()],
            ["SafetyIssues"] = [work.SafetyIssues, safety],
            ["WorkContent"] = [work.WorkContent, content]
        });
        work.OrderId = orderId;
        // The status is written only when one is known, and a WorkStatus is made if the work has
        // none.
        if (status != null) (work.WorkStatus ??= new WorkStatus { DataId = Guid.NewGuid() }).WorkType = status.Value;
        // Location and due dates are always present after an edit; a missing address or
        // description is stored as empty text.
        work.WorkLocation ??= new WorkLocation { DataId = Guid.NewGuid() };
        work.WorkLocation.Address = address ?? string.Empty;
        work.WorkLocation.Description = description ?? string.Empty;
        work.WorkDueNext ??= new WorkDueNext { DataId = Guid.NewGuid() };
        // With no attending date anywhere, the default DateTime is stored.
        work.WorkDueNext.AttendingDate = attending ?? default;
        work.WorkDueNext.CompletingDate = completing;
        work.AppointmentTime = appointment;
        work.IsFollowUp = input.IsFollowUp;
        work.EnableHint = input.EnableHint;
        work.SafetyIssues = safety;
        work.WorkContent = content;
    }

    /// <summary>
    /// A job item priced by its code's job type; one a contractor adds is theirs and assigned to them.
    /// </summary>
    private async Task<JobItem> NewJobItemAsync(JobItem posted)
    {
        // A job item added by a non-admin caller is created by, owned by and assigned to that
        // caller.
        var byContractor = !IsAdmin;
        // When the type is found, its code replaces the posted one, so "ab12" is stored in the
        // type's own case.
        var type = await FindJobType(posted.TypeCode);
        return new JobItem
        {
            DataId = Guid.NewGuid(), TypeCode = type?.Code ?? posted.TypeCode, Type = type,
            Quantity = posted.Quantity, Content = posted.Content ?? string.Empty, Note = posted.Note ?? string.Empty,
            JobLocation = new JobLocation { DataId = Guid.NewGuid(), Location = posted.JobLocation?.Location },
            IsCreatedByContractor = byContractor, CreatorId = CurrentUser.Id,
            Contractor = byContractor ? CurrentUser.UserName : null, ContractorId = byContractor ? CurrentUser.Id : null
        };
    }

    public async Task DeleteAsync(Guid id)
    {
        // An unknown id is ignored rather than reported.
        var work = await FindWorkAsync(id);
        if (work != null)
            await _workRepository.DeleteAsync(work, autoSave: true);
    }

    /// <summary>
    /// The contractors, each with the names of their roles.
    /// </summary>
    public async Task<ListResultDto<ContractorLookupDto>> GetContractorLookupAsync()
    {
        var contractors = await _contractorRepository.GetContractorsAsync();
        // Role ids with no matching role are kept in RoleIds but left out of RoleNames.
        var roles = (await _roleRepository.GetListAsync()).ToDictionary(x => x.Id, x => x.Name);
        return new ListResultDto<ContractorLookupDto>(contractors.OrderBy(x => x.UserName).Select(x =>
        {
            var roleIds = x.Roles.Select(r => r.RoleId).ToList();
            return new ContractorLookupDto
            {
                Id = x.Id, NormalizedUserName = x.NormalizedUserName, RoleIds = roleIds,
                RoleNames = roleIds.Where(roles.ContainsKey).Select(r => roles[r]).ToList()
            };
        }).ToList());
    }

    /// <summary>
    /// Every user, who may create works.
    /// </summary>
    public async Task<ListResultDto<CreatorLookupDto>> GetCreatorLookupAsync()
    {
        var users = await _contractorRepository.GetListAsync();
        return new ListResultDto<CreatorLookupDto>(users.OrderBy(x => x.UserName)
            .Select(x => new CreatorLookupDto { Id = x.Id, Name = x.UserName }).ToList());
    }

    /// <summary>
    /// The first priority with exactly this code; when there is none, the result is null despite
    /// the return type.
    /// </summary>
    public async Task<Priority> FindPriority(string priorityCode) =>
        (await _priorityRepository.GetListAsync(x => x.Code == priorityCode)).FirstOrDefault()!;

    /// <summary>
    /// The job type of exactly that code, case ignored; the latest year and version when several.
    /// </summary>
    public async Task<JobType?> FindJobType(string typeCode)
    {
        // A blank code finds no type, without a query.
        if (string.IsNullOrWhiteSpace(typeCode)) return null;
        var code = typeCode.Trim().ToUpper();
        // Both sides are upper-cased. Given AB12 of year 2023 version 5 and AB12 of year 2024
        // version 0, the 2024 one is picked: year is compared before version.
        return (await _jobTypeRepository.GetListAsync(x => x.Code.ToUpper() == code))
            .OrderByDescending(x => x.Year).ThenByDescending(x => x.Version).FirstOrDefault();
    }

    /// <summary>
    /// "image" gives images, "file" attachments and any other target both.
    /// </summary>
    public async Task<IEnumerable<(string FileName, string OrderId, string? ShipTo)>> GetFileNames(string workId,
        string target) =>
        await GetFilesAsync(workId, work => target switch
        {
            "image" => work.WorkImages,
            "file" => work.WorkAttachments,
            _ => work.WorkImages.Concat<WorkFile>(work.WorkAttachments)
        });

    /// <summary>
    /// A group key that is not a Guid gives no files.
    /// </summary>
    public async Task<IEnumerable<(string FileName, string OrderId, string? ShipTo)>> GetFileNamesByGroupKey(
        string workId, string groupKey) =>
        await GetFilesAsync(workId, work => Guid.TryParse(groupKey, out var group)
            ? work.WorkImages.Concat<WorkFile>(work.WorkAttachments).Where(x => x.GroupId == group)
            : []);

    /// <summary>
    /// The stored files that select picks, each with the work's order id and address; linked
    /// pictures (a URL, as the sample works have) are not stored and left out.
    /// </summary>
    private async Task<List<(string FileName, string OrderId, string? ShipTo)>> GetFilesAsync(string workId,
        Func<Work, IEnumerable<WorkFile>> select)
    {
        // A work id that is not a Guid, or names no work, gives an empty list.
        var work = Guid.TryParse(workId, out var id) ? await FindWorkAsync(id) : null;
        if (work == null) return [];
        // Null collections become empty so the selectors can concatenate them.
        work.WorkImages ??= [];
        work.WorkAttachments ??= [];
        // ShipTo is the work's address, or null when it has no location.
        return select(work).Where(x => !x.FileName.Contains("://"))
            .Select(x => (x.FileName, work.OrderId, work.WorkLocation?.Address)).ToList();
    }

    /// <summary>
    /// Each work not yet completed becomes Completed, with an operation in its log and its work
    /// invoices made.
    /// </summary>
    public async Task BatchComplete(IEnumerable<Guid> ids)
    {
        // Each id is handled once even when listed twice.
        foreach (var id in ids.Distinct())
        {
            var work = await FindWorkAsync(id);
            // Completed and Paid works are skipped; any other status, a cancelled one included,
            // becomes Completed.
            if (work == null || work.WorkStatus?.WorkType is WorkType.Completed or WorkType.Paid) continue;
            // "Empty" stands as the old value when the work has no status.
            var before = work.WorkStatus?.WorkType.ToString() ?? "Empty";
            (work.WorkStatus ??= new WorkStatus { DataId = Guid.NewGuid() }).WorkType = WorkType.Completed;
            work.UpdateOperation("WorkStatus", "Complete", before, nameof(WorkType.Completed), UserName);
            // The work is saved before its invoices are made from it.
            await _workRepository.UpdateAsync(work, autoSave: true);
            await CreateWorkInvoicesAsync(work);
        }
    }

    /// <summary>
    /// Gives the listed job items of the work to the contractor; false when the contractor or the
    /// work is unknown, an id is not a Guid or no listed item is on the work.
    /// </summary>
    public async Task<bool> AssignJobs(string contractorId, string workId, string[] jobIds)
    {
        var jobItemIds = new List<Guid>();
        // One id that is not a Guid fails the whole call before anything changes.
        foreach (var s in jobIds ?? [])
        {
            if (!Guid.TryParse(s, out var jobId)) return false;
            jobItemIds.Add(jobId);
        }

        if (!Guid.TryParse(contractorId, out var cid) || !Guid.TryParse(workId, out var wid)) return false;
        var contractor = await _contractorRepository.FindAsync(cid);
        // The work is loaded only when the contractor exists.
        var work = contractor == null ? null : await FindWorkAsync(wid);
        // Listed ids that are not among the work's job items are passed over.
        var items = work?.JobItemList?.JobItems.Where(x => jobItemIds.Contains(x.Id)).ToList() ?? [];
        if (items.Count == 0) return false;

        foreach (var item in items)
        {
            // Each item logs its old contractor name, or "Empty", and the new one.
            work!.UpdateOperation("Item", "Assign", item.Contractor ?? "Empty", contractor!.UserName, UserName);
            item.Contractor = contractor.UserName;
            item.ContractorId = contractor.Id;
        }

        // ContractorIds is comma-joined text and the check is on that text. Adding b to "" gives
        // "b", and adding b to "a" gives "a,b"; the empty entry is dropped so no comma leads.
        if (!work!.ContractorIds.Contains(cid.ToString()))
            work.ContractorIds = string.Join(",", new[] { work.ContractorIds, cid.ToString() }.Where(x => x != ""));
        await _workRepository.UpdateAsync(work, autoSave: true);
        return true;
    }

    /// <summary>
    /// The job types whose code contains the text, case ignored, by code.
    /// </summary>
    public async Task<IEnumerable<JobTypeItem>> LookupCode(string code)
    {
        // A null or blank code matches every job type, because each code contains the empty text.
        var text = code?.Trim().ToUpper() ?? string.Empty;
        return (await _jobTypeRepository.GetListAsync(x => x.Code.ToUpper().Contains(text)))
            .OrderBy(x => x.Code).Select(x => new JobTypeItem(x)).ToList();
    }

    /// <summary>
    /// The job items that were not imported (added later or by hand) and the work's order id.
    /// </summary>
    public async Task<(IEnumerable<ExportedJobCode> jobTypeCodes, string orderId)> GetNonImportedJobs(string workId)
    {
        var work = Guid.TryParse(workId, out var id) ? await FindWorkAsync(id) : null;
        // Items marked original or with the Source "Imported" are left out; the rest go in
        // creation order.
        var codes = work?.JobItemList?.JobItems.Where(x => !x.IsOriginal && x.Source != "Imported")
            .OrderBy(x => x.CreatedDate)
            .Select(x => new ExportedJobCode
            {
                Code = x.TypeCode, Quantity = x.Quantity, Location = x.JobLocation?.HumanizedLocation ?? string.Empty,
                Note = x.Note ?? string.Empty
            }).ToList() ?? [];
        // When the work is unknown, the id text stands in for the order id and the list is empty.
        return (codes, work?.OrderId ?? workId);
    }

    /// <summary>
    /// The works of those order ids become Paid, each with an operation in its log; order ids that
    /// match no work are passed over.
    /// </summary>
    public async Task BatchPaidByWorkId(IEnumerable<string> ids)
    {
        // Blank ids are dropped, the rest trimmed and duplicates removed.
        var orderIds = ids.Where(x => !string.IsNullOrWhiteSpace(x)).Select(x => x.Trim()).Distinct().ToList();
        // Only the status and operations are loaded, the two parts this method changes.
        var works = await (await _workRepository.GetQueryableAsync()).Include(x => x.WorkStatus)
            .Include(x => x.WorkOperations).Where(x => orderIds.Contains(x.OrderId)).ToListAsync();
        // Works already Paid are skipped; any other status, or none, becomes Paid.
        foreach (var work in works.Where(x => x.WorkStatus?.WorkType != WorkType.Paid))
        {
            var before = work.WorkStatus?.WorkType.ToString() ?? "Empty";
            (work.WorkStatus ??= new WorkStatus { DataId = Guid.NewGuid() }).WorkType = WorkType.Paid;
            work.UpdateOperation("WorkStatus", "Paid", before, nameof(WorkType.Paid), UserName);
            await _workRepository.UpdateAsync(work, autoSave: true);
        }
    }
}
