/*
 * Models a dispatched work order as an audited aggregate with a Guid key. It holds requester,
 * status, location, contacts, times, job items, comments, images, attachments, invoices and an
 * operation log. Most child properties use setters that pass the value, this work's Id and the
 * creator id to DataUtils.InitWorkData before storing the result. Read-only members derive the
 * root order id, a force-paid flag, address text and rounded price totals. Helpers merge job
 * templates from several works into one work and append change records to the operation log.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Volo.Abp.Domain.Entities.Auditing;
using System.Linq.Dynamic.Core.CustomTypeProviders;
using Volo.Abp.Identity;
using Works.Dispatcher.Utils;
using Works.Dispatcher.Works.Jobs;
using Works.Dispatcher.Works.Misc;

namespace Works.Dispatcher.Works;

/// <summary>
/// Registered with Dynamic LINQ so that string-built query expressions can reference this type and
/// its members.
/// </summary>
[DynamicLinqType]
public class Work : AuditedAggregateRoot<Guid>
{
    /// <summary>
    /// base order id , aka full component id
    /// Hx-xx-26x-1234A-1/1
    /// @link <see cref="ComponentIdBuilder"/>
    /// </summary>
    public string OrderId { get; set; }

    /// <summary>
    /// For a root order, returns the text before the first hyphen, and otherwise an empty string.
    /// For example, "A-1-B" gives "A", "A-2-B" gives "", and an id with no hyphen comes back whole.
    /// It is not mapped to a column because it is derived from OrderId.
    /// </summary>
    [NotMapped]
    public string? RootOrderId { 
        get => IsRootOrder ? OrderId.Split("-")[0] : string.Empty; 
    }
    
    /// <summary>
    /// 1/92 => full order id
    /// 1/1  => base order id
    /// @link <see cref="ComponentIdBuilder"/>
    /// </summary>
    private bool IsRootOrder => !OrderId.Contains('-') || OrderId.Split("-")[1] == "1";
    
    /// <summary>
    /// The initializer gives each new work a fresh Guid before any object-initializer setter runs,
    /// so the wrapped setters below already receive a non-empty Id.
    /// </summary>
    public override Guid Id { get; protected set; } = Guid.NewGuid();

    private WorkRequester _workRequester;

    public WorkRequester WorkRequester
    {
        get => _workRequester;
        // Like every wrapped setter here, this passes Guid.Empty as the creator id while CreatorId
        // is still null.
        set => _workRequester = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    public Priority Priority { get; set; }
    public string PriorityCode { get; set; }
    
    /// <summary>
    /// True only when PriorityCode is exactly "BIF", both dependency fields are set and
    /// SubForcePaidWorkList is empty. A single entry in that list makes it false.
    /// </summary>
    [NotMapped]
    public bool ForcePaid => PriorityCode == "BIF" && ForcePaidDependencyWorkOrderId != null && ForcePaidDependencyWorkId != null && SubForcePaidWorkList.Count == 0;

    public Guid? ForcePaidDependencyWorkId { get; set; }
    public string? ForcePaidDependencyWorkOrderId { get; set; }
    public List<string> SubForcePaidWorkList { get; set; } = new List<string>();
    
    private WorkStatus _workStatus;

    public WorkStatus WorkStatus
    {
        get => _workStatus;
        set => _workStatus = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    private WorkDueNext _workDueNext;

    public WorkDueNext WorkDueNext
    {
        get => _workDueNext;
        set => _workDueNext = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    
    public IdentityUser Creator { get; set; }
    
    private WorkLocation _workLocation;

    public WorkLocation WorkLocation
    {
        get => _workLocation;
        set => _workLocation = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    /// <summary>
    /// Never null: it falls back to "No Address" both when WorkLocation is null and when its
    /// Address is null.
    /// </summary>
    public string? Location => this.WorkLocation?.Address ?? "No Address";
    private WorkContactor _workContactor;

    public WorkContactor WorkContactor
    {
        get => _workContactor;
        set => _workContactor = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    private WorkHandler _workHandler;

    public WorkHandler WorkHandler
    {
        get => _workHandler;
        set => _workHandler = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    public string AllContacts { get; set; }
    public string ContractorIds { get; set; } = string.Empty;

    private List<WorkComment> _workComments;
    public ICollection<WorkComment> WorkComments
    {
        get => _workComments;
        set => _workComments = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    /// <summary>
    /// Stays null until a list is assigned or UpdateOperation creates one on first use.
    /// </summary>
    private List<WorkOperation>? _workOperations;
    public ICollection<WorkOperation> WorkOperations
    {
        get => _workOperations;
        set => _workOperations = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    private List<WorkImage> _workImages;
    public List<WorkImage> WorkImages
    {
        get => _workImages;
        set => _workImages = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    private List<WorkAttachment> _workAttachments;
    public List<WorkAttachment> WorkAttachments
    {
        get => _workAttachments;
        set => _workAttachments = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    
    private JobDetail _jobItemList;

    public JobDetail JobItemList
    {
        get => _jobItemList;
        set => _jobItemList = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }

    public JobItemTemplate? JobItemTemplate { get; set; }
    
    private WorkTargetTime _workWorkTargetTime;

    public WorkTargetTime WorkTargetTime
    {
        get => _workWorkTargetTime;
        set => _workWorkTargetTime = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    
    private WorkActualTime _workWorkActualTime;

    public WorkActualTime WorkActualTime
    {
        get => _workWorkActualTime;
        set => _workWorkActualTime = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    public bool IsFollowUp { get; set; }
    public string? WorkContent { get; set; } = string.Empty;
    public string? SafetyIssues { get; set; }

    /// <summary>
    /// 1 when the status is Paid, otherwise 0, including when WorkStatus is null.
    /// </summary>
    public int WorkPaid => this.WorkStatus?.WorkType == WorkType.Paid ? 1 : 0;
    public DateTime? AppointmentTime { get; set; }
    /// <summary>
    /// Null when WorkActualTime is null.
    /// </summary>
    public DateTime? IssuedActual => this.WorkActualTime?.Issued;

    /// <summary>
    /// Sums Price over the job items and rounds to two places with decimal.Round's default to-even
    /// rule. So 10.005 plus 2.000 gives 12.00, not 12.01. A null JobItemList gives 0.
    /// </summary>
    [NotMapped]
    public decimal TotalPrice => decimal.Round((this.JobItemList?.JobItems.Sum(i => i.Price) ?? decimal.Zero), 2);

    [NotMapped]
    public decimal ContractorTotalPrice =>
        decimal.Round((this.JobItemList?.JobItems.Sum(i => i.ContractorPrice) ?? decimal.Zero), 2);

    /// <summary>
    /// A settable, unmapped value, kept apart from ContractorTotalPrice, which is computed from the
    /// job items.
    /// </summary>
    [NotMapped]
    public decimal? ContractorPrice { get; set; } 
    public bool EnableHint { get; set; }

    private List<WorkInvoice> _workInvoices;
    public List<WorkInvoice> WorkInvoices
    {
        get => _workInvoices;
        set => _workInvoices = DataUtils.InitWorkData(value, Id, CreatorId ?? Guid.Empty);
    }
    
    /// <summary>
    /// Returns the first work of source with its JobItemList replaced by one job item per input
    /// work, each built by JobItem.FromTemplate from that work's JobItemTemplate. For example,
    /// three works leave the first holding three items. The first work is changed in place, and its
    /// earlier job items are dropped. A null or empty source gives null.
    /// </summary>
    public static Work? MergeWorkJobs(IEnumerable<Work> source)
    {
        var works = (source as Work[] ?? source?.ToArray())!;
        var result = works?.FirstOrDefault();
        if(result == null) return result;
        var jobItems = works.Select(x => JobItem.FromTemplate(x.JobItemTemplate!))?.ToList();
        result.JobItemList = new JobDetail(){ JobItems = jobItems };
        return result;
    }

    public void UpdateOperation(string target, string operation, string before, string after, string creatorName)
    {
        _workOperations ??= new List<WorkOperation>();
        _workOperations.Add(new WorkOperation(target, operation, before, after, creatorName));
    }

    /// <summary>
    /// Each value array holds the before value at index 0 and the after value at index 1, so every
    /// array needs at least two elements. Unchanged entries are skipped, and changed ones are
    /// logged with both sides in brackets. For example, {"Tel": ["1","2"], "Name": ["A","A"]} adds
    /// one Tel operation, from "[1]" to "[2]".
    /// </summary>
    public void UpdateOperation(string target, string creatorName, Dictionary<string, string[]> operations)
    {
        var items = operations
            .Select(item => {
                var value = operations[item.Key];
                return value[0] != value[1] ? new WorkOperation(target, item.Key, $"[{value[0]}]", $"[{value[1]}]", creatorName) : null;
            })
            .Where(x => x != null)
            .ToList();
        _workOperations ??= new List<WorkOperation>();
        _workOperations.AddRange(items);
    }
}
