/*
 * Drives invoicing through the work service: completing an assigned work produces invoices per
 * contractor, invoices are gathered into numbered batches, batches are paid together with
 * contractor materials, and upstream payment lines are matched against works. CompletedWorkAsync
 * is the shared setup. It imports a work, assigns each item to the contractor named for its code,
 * completes the work and returns its invoices sorted by number. Each test tags its orders and
 * filters by that tag, so rows from other tests in the shared database do not affect the totals.
 * Seeded users such as TestContractor1 act as contractors and are looked up by name.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.Domain.Repositories;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.File;
using Works.Dispatcher.Works;
using Xunit;

namespace Works.Dispatcher.Tests;

[Collection(DispatcherCollection.Name)]
public class InvoiceServiceTests(DispatcherFixture fixture)
{
    /// <summary>An imported work whose items go to the named contractors in turn, completed; its invoices by number.</summary>
    private async Task<(WorkDto Work, List<WorkInvoiceDto> Invoices)> CompletedWorkAsync(string order, params (string Code, string Contractor)[] items)
    {
        // Every item is imported with quantity 1.
        var work = await fixture.ImportAsync(order, "PLN", 5, items.Select(x => (x.Code, 1m)).ToArray());
        foreach (var item in work.JobItemList!.JobItems)
        {
            // The contractor comes from the first entry with the item's code, so two entries with
            // the same code both go to the first entry's contractor.
            var contractor = (await fixture.UserIdAsync(items.First(x => x.Code == item.Type.Code).Contractor)).ToString();
            // AssignJobs returns true on success, so the test fails here if an assignment is
            // refused.
            Assert.True(await fixture.Service(s => s.AssignJobs(contractor, work.Id.ToString(), [item.Id.ToString()])));
        }

        await fixture.Service(s => s.BatchComplete([work.Id]));
        // Sorting by InvoiceNumber returns the invoices in the order they were issued, which the
        // callers rely on when indexing.
        var invoices = await fixture.Service(s => s.GetWorkInvoiceListAsync(new GetWorkInvoiceListDto { Filter = order, Sorting = "InvoiceNumber" }));
        return (work, invoices.Items.ToList());
    }

    [Fact]
    public async Task Completing_makes_one_numbered_invoice_per_contractor_and_stamps_its_items()
    {
        var order = TestWorks.NewOrderId("INV");
        var (work, invoices) = await CompletedWorkAsync(order, ("PHW001", "TestContractor1"), ("ELF001", "TestContractor1"), ("EPR002", "TestContractor2"));
        // Completing a second time must not add invoices: the total stays at 2, one per
        // contractor.
        await fixture.Service(s => s.BatchComplete([work.Id]));

        Assert.Equal(2, (await fixture.Service(s => s.GetWorkInvoiceListAsync(new GetWorkInvoiceListDto { Filter = order }))).TotalCount);
        // Numbers are consecutive, so the second invoice's number is the first's plus one.
        Assert.Equal(invoices[0].InvoiceNumber + 1, invoices[1].InvoiceNumber);
        var first = invoices.Single(x => x.ContractorName == "TestContractor1");
        // TestContractor1 holds PHW001 and ELF001 at contractor prices 80 and 52.50, a total of
        // 132.50. TestContractor2's EPR002 comes to 40.
        Assert.Equal((80m + 52.50m, "7 Import Lane", work.Id.ToString(), false), (first.ContractorPrice, first.Location, first.WorkId, first.IsPaid));
        Assert.Equal(40m, invoices.Single(x => x.ContractorName == "TestContractor2").ContractorPrice);

        // FindJobs loads the invoice's job items. Each one is stamped with the invoice id, the
        // invoice number padded to five digits, the order id and the location, and is finalised
        // today.
        var jobs = await fixture.Service(s => s.FindJobs(first.JobItems!));
        Assert.Equal(["ELF001", "PHW001"], jobs.Select(x => x.Type.Code).Order());
        Assert.All(jobs, x => Assert.Equal((first.Id, first.InvoiceNumber.ToString("00000"), order, "7 Import Lane"),
            (x.InvoiceId!.Value, x.InvoiceNumber, x.WorkOrderId, x.Location)));
        Assert.All(jobs, x => Assert.Equal(DateTime.Today, x.FinalisedDate.Date));
    }

    [Fact]
    public async Task Payment_summary_lists_invoices_and_gathers_the_checked_into_numbered_batches()
    {
        var order = TestWorks.NewOrderId("SUM");
        var (_, invoices) = await CompletedWorkAsync(order, ("PHW001", "TestContractor1"), ("EPR002", "TestContractor2"));

        // A lower-case filter still finds the tag. A page of size 1 holds invoices[1], the one
        // with the higher number, while TotalCount still counts both.
        var page = await fixture.Service(s => s.GetWorkInvoiceListAsync(new GetWorkInvoiceListDto { Filter = order.ToLower(), MaxResultCount = 1 }));
        Assert.Equal(2, page.TotalCount);
        Assert.Equal(invoices[1].Id, Assert.Single(page.Items).Id);
        // A start date of tomorrow excludes invoices made today.
        Assert.Equal(0, (await fixture.Service(s => s.GetWorkInvoiceListAsync(
            new GetWorkInvoiceListDto { Filter = order, StartDate = DateTime.Today.AddDays(1) }))).TotalCount);

        // Given invoice ids, GetBatchInvoiceAsync creates a batch, and the next batch gets the
        // following number. Given a batch id, it loads the stored batch, whose WorkInvoices keeps
        // the ids in the order they were passed.
        var batch = await fixture.Service(s => s.GetBatchInvoiceAsync(invoices.Select(x => x.Id)));
        var next = await fixture.Service(s => s.GetBatchInvoiceAsync([invoices[0].Id]));
        Assert.Equal(batch.InvoiceNumber + 1, next.InvoiceNumber);
        var stored = await fixture.Service(s => s.GetBatchInvoiceAsync(batch.Id));
        Assert.Equal(invoices.Select(x => x.Id), stored.WorkInvoices);
        Assert.False(stored.IsPaid);
    }

    [Fact]
    public async Task Paying_a_batch_pays_the_contractors_materials_and_binds_its_invoices()
    {
        var tag = TestWorks.NewOrderId("BAT");
        var (_, first) = await CompletedWorkAsync(tag + "-A", ("PHW001", "TestContractor3"));
        var (_, second) = await CompletedWorkAsync(tag + "-B", ("ELF001", "TestContractor3"));
        var invoiceIds = first.Concat(second).Select(x => x.Id).ToList();
        var contractor = await fixture.UserIdAsync("TestContractor3");
        Assert.True(await fixture.Service(s => s.SaveContractorMaterials([
            new ContractorMaterialDto { ContractorId = contractor, Price = 10, Description = tag },
            new ContractorMaterialDto { ContractorId = contractor, Price = 5, Description = tag }])));
        // The batch covers the invoices of both works.
        var batch = await fixture.Service(s => s.GetBatchInvoiceAsync(invoiceIds));

        // As BatchPaymentInvoice pays: every unpaid material of the invoices' contractor.
        var materialIds = (await fixture.Service(s => s.FindUnpaidContractorMaterials("TestContractor3"))).Select(x => x.Id).ToList();
        // Both pay calls run inside one service call, with materials paid first, and the batch is
        // paid with the material ids and invoice ids passed as a pair.
        await fixture.Service(async s =>
        {
            await s.PayMaterials(materialIds);
            await s.PayWorkInvoices(batch.Id, (materialIds, invoiceIds));
        });

        Assert.True((await fixture.Service(s => s.GetBatchInvoiceAsync(batch.Id))).IsPaid);
        var paid = await fixture.Service(s => s.FindWorkInvoiceDtos(invoiceIds));
        // Every invoice ends up paid, carries the batch number and lists all of the batch's
        // material ids.
        Assert.All(paid, x => Assert.Equal((true, batch.InvoiceNumber), (x.IsPaid, x.BatchInvoiceNumber!.Value)));
        Assert.All(paid, x => Assert.Equal(materialIds, x.Materials!));
        // FindPaidContractorMaterials resolves those ids back to the two materials, and afterwards
        // none is left unpaid for the contractor.
        var shown = await fixture.Service(s => s.FindPaidContractorMaterials(paid.SelectMany(x => x.Materials!)));
        Assert.Equal(materialIds.Order(), shown.Select(x => x.Id).Order());
        Assert.Equal(2, shown.Count(x => x.Description == tag));
        Assert.Empty(await fixture.Service(s => s.FindUnpaidContractorMaterials("TestContractor3")));

        // One invoice, as PaymentInvoice shows it, with its batch's number.
        Assert.Equal(batch.InvoiceNumber, (await fixture.Service(s => s.GetInvoiceAsync(invoiceIds[0])))!.BatchInvoiceNumber);
        // An unknown invoice id returns null rather than throwing.
        Assert.Null(await fixture.Service(s => s.GetInvoiceAsync(Guid.NewGuid())));
    }

    [Fact]
    public async Task Materials_are_kept_with_their_file_and_shown_per_contractor()
    {
        var tag = TestWorks.NewOrderId("MAT");
        // The file's id is also used as the blob's group id.
        var (fileId, fileName) = (Guid.NewGuid(), tag.ToLower() + ".pdf");
        var contractor = await fixture.UserIdAsync("TestContractor4");

        Assert.True(await fixture.Service(s => s.SaveContractorMaterials([
            new ContractorMaterialDto
            {
                // Only the first material carries a file, and its bytes are saved as a blob under
                // the file's name.
                ContractorId = contractor, Price = 12.5m, Description = tag, FileName = fileName, FileId = fileId,
                File = new SaveBlobInputDto { Name = fileName, Content = [7, 7], GroupId = fileId }
            },
            new ContractorMaterialDto { ContractorId = contractor, Price = 2.5m, Description = tag }])));
        // A contractor id that matches no user makes the whole save return false.
        Assert.False(await fixture.Service(s => s.SaveContractorMaterials([
            new ContractorMaterialDto { ContractorId = Guid.NewGuid(), Price = 1, Description = tag }])));

        var detail = await fixture.Service(s => s.GetMaterialDetailAsync(contractor));
        // Filtering by the tag and sorting by price puts the 2.5 material without a file first,
        // then the 12.5 one.
        var mine = detail!.Materials.Where(x => x.Description == tag).OrderBy(x => x.Price).ToList();
        Assert.Equal([2.5m, 12.5m], mine.Select(x => x.Price));
        // Contractor and Creator come back as user names, and new materials are unpaid.
        Assert.All(mine, x => Assert.Equal(("TestContractor4", "admin", false), (x.Contractor, x.Creator, x.IsPaid)));
        Assert.Equal((fileName, fileId), (mine[1].FileName, mine[1].FileId));
        Assert.Equal([7, 7], (await fixture.BlobAsync(fileName)).Content);
        // An unknown contractor id returns null instead of a detail.
        Assert.Null(await fixture.Service(s => s.GetMaterialDetailAsync(Guid.NewGuid())));
    }

    [Fact]
    public async Task Payment_list_matches_upstream_amounts_and_lists_force_paid_children()
    {
        var tag = TestWorks.NewOrderId("UPS");
        // Works A and B are plain PLN imports. C uses priority BIF and is then tied to A as its
        // force-paid parent.
        var parent = await fixture.ImportAsync(tag + "-A", "PLN", 5, ("PHW001", 1));
        await fixture.ImportAsync(tag + "-B", "PLN", 5, ("EPR002", 1));
        var child = await fixture.ImportAsync(tag + "-C", "BIF", 5, ("ELF001", 1));
        await fixture.AsUser("admin", async sp =>
        {
            // No page sets a work's force-paid parent: the data comes from elsewhere.
            var works = sp.GetRequiredService<IRepository<Work, Guid>>();
            var work = await works.GetAsync(child.Id);
            (work.ForcePaidDependencyWorkId, work.ForcePaidDependencyWorkOrderId) = (parent.Id, parent.OrderId);
            return await works.UpdateAsync(work, true);
        });

        // Upstream lines are netted per order, with INV amounts added and CR amounts subtracted.
        var (matched, mismatched, forcePaid) = await fixture.Service(s => s.GeneratePaymentList([
            new Payment { OrderId = tag + "-A", Type = "INV", Amount = 100 },
            new Payment { OrderId = tag + "-A", Type = "CR", Amount = 5 },
            new Payment { OrderId = tag + "-B", Type = "INV", Amount = 50 },
            new Payment { OrderId = tag + "-X", Type = "INV", Amount = 12 }]));

        var ok = Assert.Single(matched);
        // For A, 100 - 5 = 95 upstream against PHW001 at 95, so it matches.
        Assert.Equal((tag + "-A", 95m, 95m), (ok.OrderId, ok.Actual, ok.Upstream));
        // B's EPR002 comes to 48 against 50 upstream, and X has no work, so its actual is 0
        // against 12. Both are mismatched.
        Assert.Equal([(tag + "-B", 48m, 50m), (tag + "-X", 0m, 12m)], mismatched.Select(x => (x.OrderId, x.Actual, x.Upstream)).OrderBy(x => x.OrderId));
        var forced = Assert.Single(forcePaid);
        // C has no payment line but is listed as force-paid, with its parent's id and order id.
        Assert.Equal((tag + "-C", parent.Id, tag + "-A"), (forced.OrderId, forced.ParentId!.Value, forced.ParentOrderId));
    }
}
