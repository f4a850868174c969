/*
 * Exercises pure logic on WorkDto, WorkInvoiceDto, JobType, JobItem, JobLocation and Work using
 * objects built in memory. Dto sets a status type, an issued time some days back and a due time
 * some days ahead, plus one extra hour so that a due of 0 days still lies in the future. The tests
 * read the colour and progress derived from those times, the invoice reference, job prices,
 * location names, the merging of import rows and the change log.
 */
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Xunit;

namespace Works.Dispatcher.Tests;

// Rules the entities and DTOs hold, checked without a database.
public class DomainRulesTests
{
    /// <summary>
    /// WorkStatusInfo is read by reflection, so the test depends only on a property with the given
    /// name existing on whatever object it holds.
    /// </summary>
    private static object? Info(WorkDto dto, string name) =>
        dto.WorkStatusInfo.GetType().GetProperty(name)!.GetValue(dto.WorkStatusInfo);

    private static WorkDto Dto(WorkType type, int issuedDaysAgo, int dueInDays) => new()
    {
        WorkStatus = new WorkStatus { WorkType = type },
        WorkActualTime = new WorkActualTime { Issued = DateTime.Now.AddDays(-issuedDaysAgo) },
        WorkDueNext = new WorkDueNext { CompletingDate = DateTime.Now.AddDays(dueInDays).AddHours(1) }
    };

    [Fact]
    public void Status_colour_follows_type_then_due_date()
    {
        // The status type is checked first: DAYWORK is blue and Completed is purple even when
        // overdue. For Issued, a past due time gives red, and issued 2 days ago with 8 to go gives
        // orange. Issued 8 days ago with 2 to go, issued today and due within the hour, and a DTO
        // with no status all stay white.
        Assert.Equal("blue", Info(Dto(WorkType.DAYWORK, 1, 10), "Color"));
        Assert.Equal("purple", Info(Dto(WorkType.Completed, 1, -3), "Color"));
        Assert.Equal("red", Info(Dto(WorkType.Issued, 10, -2), "Color"));
        Assert.Equal("orange", Info(Dto(WorkType.Issued, 2, 8), "Color"));
        Assert.Equal("white", Info(Dto(WorkType.Issued, 8, 2), "Color"));
        Assert.Equal("white", Info(Dto(WorkType.Issued, 0, 0), "Color"));
        Assert.Equal("white", Info(new WorkDto { WorkDueNext = new WorkDueNext { CompletingDate = DateTime.Now.AddDays(3) } }, "Color"));
    }

    [Fact]
    public void Progress_counts_elapsed_days_against_the_due_span()
    {
        // Issued 3 days ago and due in 1 day plus an hour gives Elapsed 3, Total 4, and Progress
        // 3/4 = 75.
        var status = Dto(WorkType.Issued, 3, 1).Status!;
        Assert.Equal(3, status.Elapsed);
        Assert.Equal(4, status.Total);
        Assert.Equal(75, status.Progress);
        Assert.Equal(0, new WorkDto().Status!.Elapsed);
        // Without a Total, Progress has nothing to divide by and stays null.
        Assert.Null(new ProgressStatus { Elapsed = 2 }.Progress);
    }

    [Fact]
    public void Invoice_reference_pads_the_number()
    {
        var dto = new WorkInvoiceDto
        {
            InvoiceNumber = 42, WorkOrderId = "H1-26-1234A", Location = "1 Main St", ContractorName = "TESTCONTRACTOR1"
        };
        // The number is padded to five digits and joined as INV-number/order-location_contractor.
        Assert.Equal("INV-00042/H1-26-1234A-1 Main St_TESTCONTRACTOR1", dto.ReferenceStr);
        Assert.False(dto.IsPaid);
    }

    [Fact]
    public void Job_prices_strip_the_unit_and_round_to_even()
    {
        // Price strips the Uom suffix from SPTInclGSTWithMargin, and RootCode is the first three
        // characters of Code.
        var type = new JobType { Code = "PLB001", Uom = "EA", SPTInclGSTWithMargin = "2.125EA", BasePriceInclGST = "1.50" };
        Assert.Equal(2.125m, type.Price);
        Assert.Equal("PLB", type.RootCode);
        // 2.125 x 1 rounds half to even, giving 2.12. ContractorPrice uses BasePriceInclGST, so
        // 1.50 x 3 = 4.50. An item without a Type prices at 0.
        Assert.Equal(2.12m, new JobItem { Quantity = 1, Type = type }.Price);
        Assert.Equal(4.50m, new JobItem { Quantity = 3, Type = type }.ContractorPrice);
        Assert.Equal(0m, new JobItem { Quantity = 3 }.Price);
        // If the text is still not a number once the unit is stripped, Price throws rather than
        // returning 0.
        Assert.Throws<FormatException>(() => new JobType { Uom = "EA", SPTInclGSTWithMargin = "n/a" }.Price);
    }

    [Fact]
    public void Job_location_is_humanized()
    {
        Assert.Equal("Entry Hallway 1", new JobLocation { Location = Location.EntryHallway1 }.HumanizedLocation);
        Assert.Equal("Bedroom 2", new JobLocation { Location = Location.Bedroom2 }.HumanizedLocation);
        Assert.Equal("Unit", new JobLocation { Location = Location.Unit }.HumanizedLocation);
        // SelectLocation and the default value both humanize to an empty string.
        Assert.Equal(string.Empty, new JobLocation { Location = Location.SelectLocation }.HumanizedLocation);
        Assert.Equal(string.Empty, new JobLocation().HumanizedLocation);
    }

    [Fact]
    public void Merge_makes_one_work_with_an_item_per_row()
    {
        var rows = new[] { "PLB001", "ELE002", "CAR003" }.Select(code => new Work
        {
            OrderId = "H1-26-1234A-1/1",
            JobItemTemplate = new JobItemTemplate { TypeCode = code, Quantity = 2, Location = Location.Kitchen1 }
        }).ToList();

        // The first row is reused as the merged work and takes one item per row, in input order.
        var work = Work.MergeWorkJobs(rows)!;

        Assert.Same(rows[0], work);
        Assert.Equal(new[] { "PLB001", "ELE002", "CAR003" }, work.JobItemList.JobItems.Select(x => x.TypeCode));
        Assert.All(work.JobItemList.JobItems, x => Assert.Equal("Imported", x.Source));
        Assert.Equal(work.Id, work.JobItemList.WorkId);
        Assert.Null(Work.MergeWorkJobs(Array.Empty<Work>()));
        // An empty list and null both return null rather than throwing.
        Assert.Null(Work.MergeWorkJobs(null!));
    }

    [Fact]
    public void Update_operation_logs_only_changed_fields()
    {
        var work = new Work { OrderId = "A" };
        // SafetyIssues has equal before and after values, so only OrderId is logged, with each
        // side wrapped in brackets.
        work.UpdateOperation("Work", "ADMIN", new Dictionary<string, string[]>
        {
            ["OrderId"] = new[] { "A", "B" },
            ["SafetyIssues"] = new[] { "none", "none" }
        });
        work.UpdateOperation("Item", "Add", "Empty", "PLB001", "ADMIN");

        var logged = work.WorkOperations.ToList();
        Assert.Equal(2, logged.Count);
        Assert.Equal(("OrderId", "[A]", "[B]"), (logged[0].Operation, logged[0].Before, logged[0].After));
        Assert.Equal("Add", logged[1].Operation);
    }
}
