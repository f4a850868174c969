/*
 * Checks three read paths of the work service against the shared database fixture: marking
 * completed works paid by order id, listing a work's uploaded file names by target or by upload
 * group, and exporting the job items added after import. Each test tags its orders with
 * TestWorks.NewOrderId and filters by that tag, so works left by other tests in the collection
 * stay out of the counts. Works are built through the fixture's import, upload and add-item
 * helpers, then read back through fixture.Service calls.
 */
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Xunit;

namespace Works.Dispatcher.Tests;

[Collection(DispatcherCollection.Name)]
public class ArchiveAndFilesTests(DispatcherFixture fixture)
{
    [Fact]
    public async Task Paid_order_ids_mark_their_works_paid_and_unknown_ones_are_passed_over()
    {
        // The two works differ only in their order-id suffix, and the paid call later picks one of
        // them by that text, not by its Guid.
        var tag = TestWorks.NewOrderId("PAID");
        var paid = await fixture.ImportAsync(tag + "-A", "PLN", 5, ("PHW001", 1));
        var unpaid = await fixture.ImportAsync(tag + "-B", "PLN", 5, ("PHW001", 1));
        // Both works are completed before either is paid.
        await fixture.Service(s => s.BatchComplete([paid.Id, unpaid.Id]));

        // The list mixes a known order id, one that matches no work and an empty string, and only
        // the -A work changes. The second call repeats the id so the assertions can show that
        // paying twice logs a single Paid operation.
        await fixture.Service(s => s.BatchPaidByWorkId([tag + "-A", tag + "-NONE", ""]));
        await fixture.Service(s => s.BatchPaidByWorkId([tag + "-A"]));

        var work = await fixture.Service(s => s.GetAsync(paid.Id));
        Assert.Equal((WorkType.Paid, "Paid"), (work.WorkStatus!.WorkType, work.PaymentStatus));
        Assert.Single(work.WorkOperations, x => x.Operation == "Paid");
        // The Paid filter gives only paid works for 1, only unpaid ones for 2, and both for 3,
        // which here means the two tagged works.
        Assert.Equal([paid.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Paid = 1 }));
        Assert.Equal([unpaid.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Paid = 2 }));
        Assert.Equal(2, (await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Paid = 3 })).Count);
    }

    [Fact]
    public async Task File_names_come_with_the_works_order_and_address_by_target_or_group()
    {
        var order = TestWorks.NewOrderId("ZIP");
        var name = order.ToLower();
        var work = await fixture.CreateOnPageAsync(order);
        var group = Guid.NewGuid();
        // Two files share one group key, a third gets its own key, and the image goes under
        // another target. All names are lower-case copies of the order id.
        await fixture.UploadAsync(work.Id, "file", group, name + "-1.pdf", name + "-2.pdf");
        await fixture.UploadAsync(work.Id, "file", Guid.NewGuid(), name + "-3.pdf");
        await fixture.UploadAsync(work.Id, "image", Guid.NewGuid(), name + ".jpg");
        var id = work.Id.ToString();

        var files = (await fixture.Service(s => s.GetFileNames(id, "file"))).ToList();
        // Order() makes the check independent of the order in which the service returns the names.
        Assert.Equal([name + "-1.pdf", name + "-2.pdf", name + "-3.pdf"], files.Select(x => x.FileName).Order());
        // Every entry carries the work's order id and its address as ShipTo.
        Assert.All(files, x => Assert.Equal((order, "1 Page Street"), (x.OrderId, x.ShipTo)));
        Assert.Equal([name + ".jpg"], (await fixture.Service(s => s.GetFileNames(id, "image"))).Select(x => x.FileName));
        Assert.Equal([name + "-1.pdf", name + "-2.pdf"],
            (await fixture.Service(s => s.GetFileNamesByGroupKey(id, group.ToString()))).Select(x => x.FileName).Order());
        // An unknown group key and an unknown work id both give an empty list, and a blob name
        // that was never uploaded throws FileNotFoundException.
        Assert.Empty(await fixture.Service(s => s.GetFileNamesByGroupKey(id, "no-group")));
        Assert.Empty(await fixture.Service(s => s.GetFileNames(Guid.NewGuid().ToString(), "file")));
        await Assert.ThrowsAsync<FileNotFoundException>(() => fixture.BlobAsync(name + "-none.pdf"));
    }

    [Fact]
    public async Task Non_imported_jobs_are_the_items_added_after_the_import()
    {
        var order = TestWorks.NewOrderId("EXP");
        // The two items brought in by the import count as imported, so only the EPR002 item added
        // by hand should come back.
        var work = await fixture.ImportAsync(order, "PLN", 5, ("PHW001", 1), ("ELF001", 2));
        await fixture.AddItemAsync(work.Id, new JobItem
        {
            TypeCode = "EPR002", Quantity = 3, Note = "by hand", JobLocation = new JobLocation { Location = Location.Bedroom2 }
        });

        var (codes, orderId) = await fixture.Service(s => s.GetNonImportedJobs(work.Id.ToString()));
        Assert.Equal(order, orderId);
        var row = Assert.Single(codes);
        // Quantity comes back as a decimal, and Location as the humanized enum name, so Bedroom2
        // reads "Bedroom 2".
        Assert.Equal(("EPR002", 3m, "Bedroom 2", "by hand"), (row.Code, row.Quantity, row.Location, row.Note));
    }
}
