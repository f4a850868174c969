/*
 * Feeds hand-written CSV text through each mapper by way of CsvParserFactory and reads each row's
 * Result, which is null when a row fails to map. Parse joins the rows with newlines, and Row
 * builds a 28-cell comma line with only the chosen cells filled, so each test states just the
 * columns it cares about. The service-order tests trace cells into a Work and its job template,
 * and the others cover the complete, paid, price-list and priority mappers.
 */
using TinyCsvParser;
using Works.Dispatcher.Job;
using Works.Dispatcher.Misc;
using Works.Dispatcher.Utils;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Xunit;

namespace Works.Dispatcher.Tests;

// The CSV mappers, run through the TinyCsvParser stand-in on rows written here.
public class CsvMapperTests
{
    /// <summary>
    /// The first string passed is a header row. Each test expects one result per following row, so
    /// the parser skips the header.
    /// </summary>
    private static List<T?> Parse<T>(TinyCsvParser.Mapping.ICsvMapping<T> mapping, params string[] rows) =>
        CsvParserFactory.Create(mapping)
            .ReadFromString(new CsvReaderOptions(new[] { "\n" }), string.Join("\n", rows))
            .Select(x => x.Result).ToList();

    private static string Row(params (int Index, string Value)[] cells)
    {
        // The 28 cells cover indexes 0 to 27, the last column the service-order mapper reads. A
        // value that contains a comma has to be quoted by the caller.
        var tokens = Enumerable.Repeat(string.Empty, 28).ToArray();
        foreach (var (index, value) in cells) tokens[index] = value;
        return string.Join(",", tokens);
    }

    [Fact]
    public void Service_order_row_becomes_a_work_with_a_job_template()
    {
        // Cell 2 keeps only the text after the colon, cell 13 is quoted so its comma stays inside
        // one field, and cell 22 shows doubled quotes turning into single ones. Dates are read day
        // first.
        var row = Row((0, "H1-26-1234A-1/1"), (2, "Priority: URG"), (7, "1 Main St"), (8, "Ann"), (9, "Home: 555"),
            (10, "Bob"), (11, "021"), (12, "Dog"), (13, "\"Ann, Bob\""), (17, "01/12/2026 09:30 AM"),
            (19, "10/12/2026 16:00 PM"), (22, "\"Leak, \"\"urgent\"\"\""), (24, "PHW001"), (25, "2.5"),
            (26, "Fix tap"), (27, "Location: Kitchen 1"));

        var work = Parse(new WorkServiceOrderCsvMapper(), "header", row).Single()!;

        Assert.Equal("H1-26-1234A-1/1", work.OrderId);
        Assert.Equal("URG", work.PriorityCode);
        Assert.Equal("1 Main St", work.WorkLocation.Address);
        Assert.Equal(("Ann", "Home: 555"), (work.WorkContactor.Name, work.WorkContactor.Tel));
        Assert.Equal("Ann, Bob", work.AllContacts);
        Assert.Equal("Leak, \"urgent\"", work.WorkContent);
        Assert.Equal(new DateTime(2026, 12, 1, 9, 30, 0), work.WorkActualTime.Issued);
        // The due cell holds 16:00 followed by PM and still gives 16:00.
        Assert.Equal(new DateTime(2026, 12, 10, 16, 0, 0), work.WorkDueNext.CompletingDate);
        Assert.Equal(WorkType.Issued, work.WorkStatus.WorkType);
        // "Location: Kitchen 1" maps to Location.Kitchen1, and cell 25 parses as the decimal 2.5.
        Assert.Equal(("PHW001", 2.5m, Location.Kitchen1), (work.JobItemTemplate!.TypeCode, work.JobItemTemplate.Quantity, work.JobItemTemplate.Location));
    }

    [Fact]
    public void Service_order_with_unknown_location_or_bad_date_keeps_defaults()
    {
        // "Garage" has no "Location:" prefix and matches no enum value, and the issued cell is not
        // a date. Neither problem fails the row: both fields keep their defaults.
        var row = Row((0, "X-1"), (2, "P: PLN"), (17, "not a date"), (24, "ELF001"), (25, "1"), (27, "Garage"));
        var work = Parse(new WorkServiceOrderCsvMapper(), "header", row).Single()!;
        Assert.Equal(Location.SelectLocation, work.JobItemTemplate!.Location);
        Assert.Equal(default, work.WorkActualTime.Issued);
    }

    [Fact]
    public void Complete_and_paid_orders_read_their_order_column()
    {
        Assert.Equal("ORD-1", Parse(new WorkCompleteOrderCsvMapper(), "h", "a,b,ORD-1").Single()!.OrderId);
        // The paid mapper takes the trimmed text after # in the fourth column. A row without #
        // yields null, and quoting keeps the comma inside the id.
        var paid = Parse(new WorkPaidOrderCsvMapper(), "h", "1,2,3,Invoice #AB12 ", "1,2,3,no hash", "1,2,3,\"x #CD34, y\"");
        Assert.Equal("AB12", paid[0]!.OrderId);
        Assert.Null(paid[1]);
        Assert.Equal("CD34, y", paid[2]!.OrderId);
    }

    [Fact]
    public void Price_list_and_priorities_map_their_columns()
    {
        // The price cells carry the HR unit after the number, which the mapper strips, so 95.00HR
        // gives 95.00. A non-numeric year turns the whole row into null.
        var type = Parse(new JobTypeCsvMapper(), "h", "PHW001,2025,1,Hot water,\"Repair, valves\",HR,95.00HR,80.00").Single()!;
        Assert.Equal(("PHW001", 2025, "Repair, valves", 95.00m, 80.00m), (type.Code, type.Year, type.LongDescription, type.Price, type.ContractorPrice));
        Assert.Null(Parse(new JobTypeCsvMapper(), "h", "PHW001,this year,1,a,b,HR,1,1").Single());

        var priority = Parse(new PriorityCsvMapper(), "h", "URG,Urgent Health and Safety").Single()!;
        Assert.Equal(("URG", "Urgent Health and Safety"), (priority.Code, priority.Description));
    }
}
