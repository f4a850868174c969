/*
 * Carries one work order with its parts and works out many display values from them on every read.
 * These cover requester and priority text, schedule progress, a status color, a phone number, an
 * HTML job summary and an order info list. The schedule values compare WorkActualTime.Issued (or
 * IssuedActual) and WorkDueNext.CompletingDate with the local DateTime.Now, so the same object
 * gives different results over time. The color comes from the work type when that type has its own
 * color, and otherwise from how the deadline stands.
 */
using System;
using System.Collections.Generic;
using System.Linq.Dynamic.Core.CustomTypeProviders;
using Volo.Abp.Application.Dtos;
using File = Works.Dispatcher.File;

namespace Works.Dispatcher.Works;

[DynamicLinqType]
public class WorkDto : AuditedEntityDto<Guid>
{
    public string? OrderId { get; set; }
    public WorkRequester? WorkRequester { get; set; }
    public string? WorkRequesterName => WorkRequester?.Name.ToString();
    public Misc.Priority? Priority { get; set; }
    public string? PriorityCode => Priority?.Code ?? string.Empty;
    public WorkStatus? WorkStatus { get; set; }
    public bool EnableHint { get; set; }
    /// <summary>
    /// With no actual time this is a zeroed status rather than null. Otherwise, a work issued 4
    /// days ago with completion due 10 days after issue gives Elapsed 4, Total 10, Progress 40.
    /// </summary>
    public ProgressStatus? Status => WorkActualTime is null ? new() : new()
    {
        Elapsed = (DateTime.Now - WorkActualTime.Issued).Days,
        Total = WorkDueNext?.CompletingDate is null ? null : (WorkDueNext.CompletingDate - WorkActualTime.Issued).Value.Days,
        Status = WorkStatus?.WorkType.ToString() ?? string.Empty
    };
    public object? WorkInfo => new { Id, TotalPrice };
    public WorkDueNext? WorkDueNext { get; set; }
    /// <summary>
    /// TimeSpan.Days truncates toward zero, so 12 hours past the due date still gives 0. The work
    /// is not overdue until a full day has passed.
    /// </summary>
    public int? RemainingDays => WorkDueNext?.CompletingDate?.Subtract(DateTime.Now).Days;
    private int? TotalDays =>
        WorkDueNext?.CompletingDate is null ? null :
            (WorkDueNext.CompletingDate - (WorkActualTime?.Issued ?? IssuedActual))?.Days;
    /// <summary>
    /// A null RemainingDays compares as false, so works without a due date are never overdue.
    /// </summary>
    private bool IsOverDue => RemainingDays < 0;
    /// <summary>
    /// This is true when more than half the span remains: 6 of 10 days gives 0.6. A null in either
    /// operand, or a span of zero days, makes it false.
    /// </summary>
    private bool IsHalfWay => !IsOverDue && TotalDays != 0 ?
        (decimal?)RemainingDays / TotalDays > 0.5m : false;
    /// <summary>
    /// Any other work type, and a missing status, fall to white. White is the only value that lets
    /// the overdue and halfway colors apply.
    /// </summary>
    private string GeneralColor => WorkStatus?.WorkType switch
    {
        WorkType.DAYWORK => "blue",
        WorkType.APROVEDWORKS => "green",
        WorkType.Completed => "purple",
        _ => "white"
    };
    public object WorkStatusInfo => new
    {
        Status = WorkStatus?.WorkType.ToString(),
        RemainingDays,
        ScheduleStart = WorkDueNext?.AttendingDate,
        ScheduleEnd = WorkDueNext?.CompletingDate,
        Color = GeneralColor == "white" ?
            IsOverDue ? "red" : IsHalfWay ? "orange" : GeneralColor : GeneralColor
    };
    public Guid ContractorId { get; set; }
    public string? CreatorName { get; set; }
    public WorkLocation? WorkLocation { get; set; }
    public WorkContactor? WorkContactor { get; set; }
    public WorkHandler? WorkHandler { get; set; }
    /// <summary>
    /// Keeps the second colon-separated segment, trimmed, so "Mobile: 0123" gives "0123". A
    /// contactor that is not a Contact gives an empty string.
    /// </summary>
    public string Tel => (WorkContactor as Contact)?.Tel?.Contains(":") == true ?
        (WorkContactor as Contact)?.Tel?.Split(":")[1].Trim() : (WorkContactor as Contact)?.Tel ?? string.Empty;
    public string? AllContacts { get; set; }
    public List<string> SubForcePaidWorkList { get; set; } = new();
    public string WorkContent { get; set; } = string.Empty;
    public ICollection<WorkComment> WorkComments { get; set; } = new List<WorkComment>();
    public ICollection<WorkOperation> WorkOperations { get; set; } = new List<WorkOperation>();
    public ICollection<WorkImage> WorkImages { get; set; } = new List<WorkImage>();
    public ICollection<WorkAttachment> WorkAttachments { get; set; } = new List<WorkAttachment>();
    public ICollection<Guid> FileIds { get; set; } = new List<Guid>();
    public IDictionary<string, File.SaveBlobInputDto> Files { get; set; } = new Dictionary<string, File.SaveBlobInputDto>();
    public Jobs.JobDetail? JobItemList { get; set; }
    public Jobs.JobItem? Item { get; set; }
    public WorkComment? Comment { get; set; }
    private const string Br = "</br>";
    /// <summary>
    /// When JobItemList is null, both counts render as empty text. A null JobAssets leaves only the
    /// asset count blank.
    /// </summary>
    public string Job => $"<b>MAINT:</b>{WorkContent}{Br}All Contacts: {AllContacts}{Br}<span><em>{JobItemList?.JobItems.Count} items, {JobItemList?.JobAssets?.Count} assets, {CreatorName}, <a>not mandatory</a></em></span>";
    public WorkTargetTime? WorkTargetTime { get; set; }
    public WorkActualTime? WorkActualTime { get; set; }
    public DateTime? AppointmentTime { get; set; }
    public DateTime? IssuedActual { get; set; }
    public bool IsFollowUp { get; set; }
    public string SafetyIssues { get; set; }
    public string? Target { get; set; }
    public int WorkPaid { get; set; } = 0;
    /// <summary>
    /// Only the value 1 counts as paid; 0 and every other number read as Unpaid.
    /// </summary>
    public string PaymentStatus => WorkPaid == 1 ? "Paid" : "Unpaid";
    public decimal TotalPrice { get; set; }
    public decimal? ContractorPrice { get; set; }
    public static WorkDto? Empty => null;
    public IEnumerable<WorkInvoice>? WorkInvoices { get; set; }
    /// <summary>
    /// This flag depends only on the Completed status, not on WorkPaid.
    /// </summary>
    private bool IsPaid => WorkStatus?.WorkType == WorkType.Completed;
    /// <summary>
    /// The positions are fixed: order id, id, total, contractor price, hint flag, paid flag. A null
    /// ContractorPrice renders as a bare "$".
    /// </summary>
    public IEnumerable<string> OrderInfo => new[]
    {
            OrderId ?? string.Empty, Id.ToString(), $"${TotalPrice}", $"${ContractorPrice}", EnableHint.ToString(), IsPaid.ToString()
        };
    public override string ToString()
    {
        return $"Id: {Id}, Priority: {PriorityCode}, Requester: {WorkRequesterName}, Location: {WorkLocation?.Address}";
    }
}
