/*
 * Exercises the web pages and download routes end to end, as admin and as contractors, posting
 * forms the way the pages do and reading the rendered HTML or JSON. Each test imports its own work
 * from a generated service-order CSV with a random order id, so its rows can be found by filter in
 * the shared database. Helpers read state back through the fixture as admin: WorkAsync resolves an
 * order id to its DTO, DbAsync runs a query on the DbContext, and Row cuts out the table row that
 * contains a given text. The assertions then compare page fragments, status codes and stored
 * values.
 */
using System.IO.Compression;
using System.Net;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.EntityFrameworkCore;
using Works.Dispatcher.Works;
using Xunit;

namespace Works.Dispatcher.Tests;

// From the user's side: each action started on its page or route of the web application.
[Collection(DispatcherCollection.Name)]
public class WorkPagesTests(DispatcherFixture fixture, WebApp web) : IClassFixture<WebApp>
{
    /// <summary>
    /// The id is the tag plus the first eight hex digits of a new Guid, in upper case.
    /// </summary>
    private static string NewOrder(string tag) => $"{tag}-{Guid.NewGuid().ToString("N")[..8].ToUpper()}";

    // A service-order export: a header, then a row a job line in the columns Index reads.
    private static Upload ServiceOrderCsv(string orderId, params (string Code, string Qty)[] lines) =>
        new($"{orderId}.csv", string.Join("\n", lines.Select(line =>
        {
            // Every line repeats the same order id, address and work fields, so the import merges
            // the lines into one work. Only the code and quantity cells differ between lines.
            var t = Enumerable.Repeat("", 28).ToArray();
            (t[0], t[2], t[7], t[8], t[13], t[17], t[19], t[22]) = (orderId, "Priority: URG", "7 Pipe Lane", "Ann", "Ann",
                "01/03/2031 09:30 AM", "15/03/2031 04:00 PM", "\"Leak, kitchen\"");
            (t[24], t[25], t[26], t[27]) = (line.Code, line.Qty, "Fix", "Location: Kitchen 1");
            // The header names the columns C0 to C27 and is placed before the data rows.
            return string.Join(",", t);
        }).Prepend(string.Join(",", Enumerable.Range(0, 28).Select(i => $"C{i}")))));

    // PHW001 x2 (95.00, contractor 80.00) and ELF001 x1 (65.00 / 52.50), imported on /Works.
    private async Task<WorkDto> ImportAsync(HttpClient admin, string orderId)
    {
        // Reading the response makes sure the request has finished before the work is looked up by
        // its order id.
        await (await admin.PostFormAsync("/Works?handler=Import", ("type", "ServiceOrder"),
            ("csvs", ServiceOrderCsv(orderId, ("PHW001", "2"), ("ELF001", "1"))))).ReadAsync();
        // This import totals 2 x 95.00 + 65.00 = 255.00, and its contractor total is 2 x 80.00 +
        // 52.50 = 212.50.
        return (await WorkAsync(orderId))!;
    }

    private Task<WorkDto?> WorkAsync(string orderId) => fixture.AsUser("admin", async sp =>
    {
        // Returns null when no work has the order id, while SingleOrDefault throws if two do.
        var id = await sp.GetRequiredService<DispatcherDbContext>().Works.Where(x => x.OrderId == orderId)
            .Select(x => (Guid?)x.Id).SingleOrDefaultAsync();
        return id == null ? null : await sp.GetRequiredService<IWorkAppService>().GetAsync(id.Value);
    });

    private Task<T> DbAsync<T>(Func<DispatcherDbContext, Task<T>> query) =>
        fixture.AsUser("admin", sp => query(sp.GetRequiredService<DispatcherDbContext>()));

    /// <summary>
    /// Matches on the normalized user name, which is the upper-cased name.
    /// </summary>
    private Task<Guid> UserIdAsync(string name) =>
        DbAsync(db => db.Users.Where(x => x.NormalizedUserName == name.ToUpper()).Select(x => x.Id).SingleAsync());

    private static async Task<JsonElement> JsonAsync(Task<HttpResponseMessage> response) =>
        JsonDocument.Parse(await (await response).ReadAsync()).RootElement;

    /// <summary>
    /// Posts every job id of the work, joined with commas.
    /// </summary>
    private static Task<HttpResponseMessage> AssignAsync(HttpClient admin, object contractorId, WorkDto work) =>
        admin.PostFormAsync("/Works/WorkDetail?handler=Assign", ("contractorId", contractorId), ("workId", work.Id),
            ("jobIds", string.Join(",", work.JobItemList!.JobItems.Select(x => x.Id))));

    private static string Path(HttpResponseMessage response) => response.RequestMessage!.RequestUri!.PathAndQuery;

    // The table row holding the text's last occurrence.
    private static string Row(string page, string text)
    {
        var i = page.LastIndexOf(text, StringComparison.Ordinal);
        Assert.True(i >= 0, text);
        // Slices from the last <tr> before the match up to, but not including, the next </tr>. If
        // the text is missing, the assert fails and names the text.
        return page[page.LastIndexOf("<tr>", i, StringComparison.Ordinal)..page.IndexOf("</tr>", i, StringComparison.Ordinal)];
    }

    [Fact]
    public async Task Import_makes_one_priced_work_of_a_file_and_no_type_imports_nothing()
    {
        var admin = await web.ClientAsync("admin");
        var (order, other) = (NewOrder("IMP"), NewOrder("IMP"));

        var work = await ImportAsync(admin, order);
        // One file with two lines produces one work holding both items.
        Assert.Equal(new[] { "ELF001", "PHW001" }, work.JobItemList!.JobItems.Select(x => x.TypeCode).Order());
        Assert.Equal(("URG", "7 Pipe Lane", "Leak, kitchen"), (work.Priority!.Code, work.WorkLocation!.Address, work.WorkContent));
        var list = await admin.GetStringAsync($"/Works?Filter={order}");
        Assert.Contains($">{order}</a>", list);
        // 255.00 is the work total shown in the list.
        Assert.Contains("<td>255.00</td>", list);

        // An empty import type imports nothing, and the import page is shown again.
        var page = await (await admin.PostFormAsync("/Works?handler=Import", ("type", ""),
            ("csvs", ServiceOrderCsv(other, ("PHW001", "1"))))).ReadAsync();
        Assert.Contains("Import service orders", page);
        Assert.Null(await WorkAsync(other));
    }

    [Fact]
    public async Task Checked_works_complete_and_move_to_the_archive()
    {
        var admin = await web.ClientAsync("admin");
        var order = NewOrder("CMP");
        var works = new[] { await ImportAsync(admin, order + "-1"), await ImportAsync(admin, order + "-2") };

        // The work ids are joined with commas in the checkedWorks field.
        await (await admin.PostFormAsync("/Works?handler=Complete", ("checkedWorks", string.Join(",", works.Select(x => x.Id))))).ReadAsync();

        // Completed works leave the main list, where the order prefix would match either one, and
        // show as Completed in the archive.
        Assert.DoesNotContain($">{order}", await admin.GetStringAsync($"/Works?Filter={order}"));
        var archived = await admin.GetStringAsync($"/Works/WorkArchived?Filter={order}");
        Assert.Contains("<td>Completed</td>", Row(archived, $">{order}-1</a>"));
        Assert.Contains("<td>Completed</td>", Row(archived, $">{order}-2</a>"));
    }

    [Fact]
    public async Task Detail_page_creates_a_work_and_updates_its_fields()
    {
        var admin = await web.ClientAsync("admin");
        // create=true opens an empty form.
        Assert.Contains("<h1>New work</h1>", await admin.GetStringAsync("/Works/WorkDetail?create=true"));
        var (id, order) = (Guid.NewGuid(), NewOrder("NEW"));

        // Work.IsNew set to True marks the post as a create, and the page answers 204 with no
        // body.
        var created = await admin.PostFormAsync("/Works/WorkDetail", ("Work.Id", id), ("Work.IsNew", "True"),
            ("Work.OrderId", order), ("Work.PriorityCode", "RM"), ("Work.Address", "9 Elm Rd"), ("Work.Job", "Broken window"));
        Assert.Equal(HttpStatusCode.NoContent, created.StatusCode);
        var detail = await admin.GetStringAsync($"/Works/WorkDetail?id={id}");
        Assert.Contains($"<h1>Work {order}</h1>", detail);
        // The page shows the priority code followed by its description, and the creation appears
        // in its log.
        Assert.Contains("Priority RM Routine Maintenance", detail);
        Assert.Contains("CreateNewWork", detail);

        // A second post without IsNew updates the work, and the address change is logged with its
        // old and new values in brackets.
        var updated = await admin.PostFormAsync("/Works/WorkDetail", ("Work.Id", id), ("Work.OrderId", order),
            ("Work.WorkLocation.Address", "11 Elm Rd"), ("Work.WorkStatus.WorkType", "Issued"));
        Assert.Equal(HttpStatusCode.NoContent, updated.StatusCode);
        detail = await admin.GetStringAsync($"/Works/WorkDetail?id={id}");
        Assert.Contains("value=\"11 Elm Rd\"", detail);
        Assert.Contains("<td>Address</td><td>[9 Elm Rd]</td><td>[11 Elm Rd]</td>", detail);
    }

    [Fact]
    public async Task Detail_page_adds_an_item_a_comment_and_files_answering_json()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("DET"));
        var file = $"note-{Guid.NewGuid():N}.txt";
        // Each post sends Work.Id first, then Work.Target, which selects what the form adds, then
        // the given fields.
        Task<JsonElement> Post(string target, params (string, object)[] fields) => JsonAsync(admin.PostFormAsync("/Works/WorkDetail",
            fields.Prepend(("Work.Target", target)).Prepend(("Work.Id", work.Id)).ToArray()));

        // The lower-case code is stored in upper case, and the item adds 3 x 85.00 to the 255.00
        // import, 510.00 in all.
        var item = await Post("item", ("Item.TypeCode", "caa001"), ("Item.Quantity", "3"), ("Item.Note", "extra"));
        var comment = await Post("comment", ("Comment.Comment", "Tenant away until Friday"));
        // Each target answers with JSON: the item's id, the comment's id and creation time, and
        // the ids and names of the uploaded files.
        var files = await Post("file", ("UploadFileDto.Files", new Upload(file, "hello")));

        var added = (await WorkAsync(work.OrderId!))!;
        var newItem = added.JobItemList!.JobItems.Single(x => x.Id == item.GetProperty("id").GetGuid());
        Assert.Equal(("CAA001", 255.00m + 3 * 85.00m), (newItem.TypeCode, added.TotalPrice));
        Assert.Equal(added.WorkComments.Single(x => x.Comment == "Tenant away until Friday").Id, comment.GetProperty("id").GetGuid());
        Assert.NotEmpty(comment.GetProperty("createdDate").GetString()!);
        Assert.Equal(added.WorkAttachments.Single().Id, files.GetProperty("fileIds")[0].GetGuid());
        Assert.Equal(file, files.GetProperty("filenames")[0].GetString());

        var detail = await admin.GetStringAsync($"/Works/WorkDetail?id={work.Id}");
        Assert.Contains("<td>CAA001</td>", detail);
        Assert.Contains("Tenant away until Friday", detail);
        // Files are linked by name through the download route.
        Assert.Contains($"href=\"/download/{file}\"", detail);
    }

    [Fact]
    public async Task Assign_answers_204_or_400_and_the_contractor_sees_the_items()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("ASG"));

        // An unknown contractor id is refused with 400, while a real one gets 204.
        Assert.Equal(HttpStatusCode.BadRequest, (await AssignAsync(admin, Guid.NewGuid(), work)).StatusCode);
        Assert.Equal(HttpStatusCode.NoContent, (await AssignAsync(admin, await UserIdAsync("TestContractor1"), work)).StatusCode);

        // The assigned contractor sees the work and its items but not the contractor selector, and
        // another contractor's list leaves the work out.
        var contractor = await web.ClientAsync("TestContractor1");
        Assert.Contains($">{work.OrderId}</a>", await contractor.GetStringAsync($"/Works?Filter={work.OrderId}"));
        var detail = await contractor.GetStringAsync($"/Works/WorkDetail?id={work.Id}");
        Assert.Contains("<td>PHW001</td>", detail);
        Assert.Contains("<td>ELF001</td>", detail);
        Assert.DoesNotContain("Select Contractor", detail);
        var other = await web.ClientAsync("TestContractor2");
        Assert.DoesNotContain($">{work.OrderId}</a>", await other.GetStringAsync($"/Works?Filter={work.OrderId}"));
    }

    [Fact]
    public async Task Archived_page_marks_works_paid_from_a_paid_orders_csv()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("ARC"));
        await (await admin.PostFormAsync("/Works?handler=Complete", ("checkedWorks", work.Id))).ReadAsync();
        // The CSV's fourth column holds "Invoice #" plus the order id, and the line for the
        // unknown order is skipped.
        var csv = new Upload("paid.csv", $"Date,Ref,Amount,Description\nd,R1,255.00,Invoice #{work.OrderId}\nd,R2,1.00,Invoice #NO-SUCH-ORDER\n");

        // With an empty type nothing is marked, so the work stays Completed.
        var page = await (await admin.PostFormAsync("/Works/WorkArchived?handler=Paid", ("type", ""), ("csv", csv))).ReadAsync();
        Assert.Contains("<td>Completed</td>", Row(page, work.OrderId!));

        // With type PaidOrders, the same CSV marks the work Paid, both on the page and in storage.
        page = await (await admin.PostFormAsync($"/Works/WorkArchived?handler=Paid&Filter={work.OrderId}",
            ("type", "PaidOrders"), ("csv", csv))).ReadAsync();
        Assert.Contains("<td>Paid</td>", Row(page, work.OrderId!));
        Assert.Equal(WorkType.Paid, (await WorkAsync(work.OrderId!))!.WorkStatus!.WorkType);
    }

    [Fact]
    public async Task Calendar_shows_a_work_in_its_month()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("CAL"));
        // The month parameter chooses the month shown: the work appears in its due month and is
        // absent from the next one.
        var page = await admin.GetStringAsync("/Works/Calendar?month=2031-03");
        Assert.Contains("Calendar March 2031", page);
        Assert.Contains("<td>Sat 15 Mar</td><td>Sat 15 Mar</td>", Row(page, work.OrderId!));
        Assert.DoesNotContain(work.OrderId!, await admin.GetStringAsync("/Works/Calendar?month=2031-04"));
    }

    [Fact]
    public async Task Files_download_one_by_one_as_group_and_all_zips_and_a_pdf_opens()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("DL"));
        var tag = Guid.NewGuid().ToString("N")[..8];
        var (pdf, txt, png) = ($"plan-{tag}.pdf", $"list-{tag}.txt", $"photo-{tag}.png");
        // Each Send posts its files in a single form, so the pdf and txt arrive together.
        Task<HttpResponseMessage> Send(string target, params Upload[] files) => admin.PostFormAsync("/Works/WorkDetail",
            files.Select(f => ("UploadFileDto.Files", (object)f)).Prepend(("Work.Target", target)).Prepend(("Work.Id", work.Id)).ToArray());
        await (await Send("file", new Upload(pdf, "%PDF-1.4 plan"), new Upload(txt, "list"))).ReadAsync();
        await (await Send("image", new Upload(png, "png bytes"))).ReadAsync();

        // A pdf gets a viewer link on the detail page, and the viewer links back to the raw
        // download.
        Assert.Contains($"PDFViewer?fileName={pdf}", await admin.GetStringAsync($"/Works/WorkDetail?id={work.Id}"));
        Assert.Contains($"href=\"/download/{pdf}\"", await admin.GetStringAsync($"/Works/PDFViewer?fileName={pdf}"));
        Assert.Equal("%PDF-1.4 plan", await admin.GetStringAsync($"/download/{pdf}"));

        async Task<string[]> Zip(string url)
        {
            var response = await admin.GetAsync(url);
            // Zip downloads are named with the order id, a dash and the address.
            Assert.Equal($"{work.OrderId}-7 Pipe Lane.zip", response.Content.Headers.ContentDisposition!.FileNameStar);
            using var zip = new ZipArchive(await response.Content.ReadAsStreamAsync());
            // Entry names are sorted, so list- comes before plan-.
            return zip.Entries.Select(e => e.Name).Order().ToArray();
        }
        // The first attachment's group holds the two files posted together, not the image.
        var group = (await WorkAsync(work.OrderId!))!.WorkAttachments.First().GroupId;
        Assert.Equal(new[] { txt, pdf }, await Zip($"/download/group?workId={work.Id}&groupKey={group}"));
        // downloadAll with target image zips only the image.
        Assert.Equal(new[] { png }, await Zip($"/downloadAll/?workId={work.Id}&target=image"));
    }

    [Fact]
    public async Task Export_gives_the_non_imported_codes_as_csv()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("EXP"));
        // EPR002 is added on the detail page, so unlike the two import lines it is not imported.
        await (await admin.PostFormAsync("/Works/WorkDetail", ("Work.Id", work.Id), ("Work.Target", "item"), ("Item.TypeCode", "EPR002"),
            ("Item.Quantity", "2"), ("Item.Note", "extra"), ("Item.JobLocation.Location", "Kitchen1"))).ReadAsync();

        var response = await admin.GetAsync($"/export/?workId={work.Id}");
        Assert.Equal($"{work.OrderId}-Non-Imported-Codes.csv", response.Content.Headers.ContentDisposition!.FileNameStar);
        // Lines end with CRLF, the quantity prints as 2.0 and the location is humanized.
        Assert.Equal("Code,Quantity,Location,Note\r\nEPR002,2.0,Kitchen 1,extra\r\n", await response.ReadAsync());
    }

    [Fact]
    public async Task Invoices_are_batched_on_the_summary_paid_with_materials_and_open_one_by_one()
    {
        var admin = await web.ClientAsync("admin");
        var work = await ImportAsync(admin, NewOrder("PAY"));
        var contractorId = await UserIdAsync("TestContractor3");
        var material = $"Copper pipe {Guid.NewGuid():N}";
        // The material is saved before the work is assigned to the same contractor.
        await fixture.AsUser("admin", sp => sp.GetRequiredService<IWorkAppService>().SaveContractorMaterials(
            [new ContractorMaterialDto { ContractorId = contractorId, Price = 20m, Description = material, DateTime = DateTime.Now }]));
        Assert.Equal(HttpStatusCode.NoContent, (await AssignAsync(admin, contractorId, work)).StatusCode);
        await (await admin.PostFormAsync("/Works?handler=Complete", ("checkedWorks", work.Id))).ReadAsync();
        var invoiceId = await DbAsync(db => db.WorkInvoices.Where(x => x.WorkOrderId == work.OrderId).Select(x => x.Id).SingleAsync());

        var summary = await admin.GetStringAsync($"/Works/PaymentSummary?Input.Filter={work.OrderId}");
        // 212.50 is the contractor total of the imported items, and each invoice row has a
        // checkbox carrying its id.
        Assert.Contains("<td>212.50</td>", summary);
        Assert.Contains($"<input type=\"checkbox\" value=\"{invoiceId}\" />", summary);

        // Batching redirects to the new batch's page, which shows the batch as Unpaid and lists
        // the material.
        var batch = await admin.PostFormAsync("/Works/PaymentSummary?handler=BatchPayment", ("checkedInvoices", invoiceId));
        var page = await batch.ReadAsync();
        Assert.StartsWith("/Works/BatchPaymentInvoice?id=", Path(batch));
        Assert.Contains(" · Unpaid</p>", page);
        // 244.38 equals 212.50 x 1.15 = 244.375, rounded to cents.
        Assert.Contains("<td>212.50</td><td>244.38</td>", page);
        Assert.Contains(material, page);

        // The batch id is the query value after id= in the final path.
        var batchId = Path(batch).Split("id=")[1];
        // Paying answers 204. Afterwards the page shows Paid, keeps the material and drops the pay
        // button, and the summary links to the batch.
        Assert.Equal(HttpStatusCode.NoContent,
            (await admin.PostFormAsync("/Works/BatchPaymentInvoice?handler=Pay", ("Id", batchId))).StatusCode);
        page = await admin.GetStringAsync(Path(batch));
        Assert.Contains(" · Paid</p>", page);
        Assert.Contains($"<td>{material}</td>", page);
        Assert.DoesNotContain("Pay this batch", page);
        Assert.Contains($"BatchPaymentInvoice?id={batchId}", await admin.GetStringAsync($"/Works/PaymentSummary?Input.Filter={work.OrderId}"));

        // The single invoice page names the contractor, lists the items and shows 244.38 in a
        // header cell.
        var invoice = await admin.GetStringAsync($"/Works/PaymentInvoice?id={invoiceId}");
        Assert.Contains("Contractor TestContractor3", invoice);
        Assert.Contains("<td>PHW001</td>", invoice);
        Assert.Contains("<th>244.38</th>", invoice);
    }

    [Fact]
    public async Task Contractor_materials_page_matches_an_upstream_payments_csv()
    {
        var admin = await web.ClientAsync("admin");
        Assert.Contains("TESTCONTRACTOR1", await admin.GetStringAsync("/Works/ContractorMaterial"));
        var (paid, differs, child) =
            (await ImportAsync(admin, NewOrder("PM")), await ImportAsync(admin, NewOrder("PM")), await ImportAsync(admin, NewOrder("PM")));
        await DbAsync(async db =>
        {
            // The third work is turned into a BIF child of the first directly in the database.
            var bif = await db.Works.SingleAsync(x => x.Id == child.Id);
            (bif.PriorityCode, bif.ForcePaidDependencyWorkId, bif.ForcePaidDependencyWorkOrderId) = ("BIF", paid.Id, paid.OrderId);
            return await db.SaveChangesAsync();
        });
        // Each upload is a payments CSV with Type in column 2, a description holding # and the
        // order id in column 4, and Amount in column 7.
        Task<JsonElement> Send(string lines) => JsonAsync(admin.PostFormAsync("/Works/ContractorMaterial?handler=UploadPayment",
            ("csvs", new Upload("payments.csv", "Date,Type,Ref,Description,A,B,Amount\r\n" + lines))));

        // For the paid work, 250.00 (the $ is accepted) plus 5.00 from a lower-case inv line makes
        // 255.00, its total, so it matches. For the differing work, 300.00 minus a 10.00 credit
        // gives 290.00 against 255.00. #NO- plus the paid work's id names no work, so that line is
        // mismatched at 1.00 even though it ends with the paid work's id.
        var result = await Send($"d,INV,R1,Order # {paid.OrderId},,,$250.00\r\nd,inv,R2,#{paid.OrderId},,,5.00\r\n" +
            $"d,INV,R3,#{differs.OrderId},,,300.00\r\nd,CR,R4,#{differs.OrderId},,,10.00\r\nd,INV,R5,#NO-{paid.OrderId},,,1.00");
        Assert.Equal(paid.OrderId, result.GetProperty("matched").EnumerateArray().Single().GetProperty("orderId").GetString());
        Assert.Equal(new[] { (differs.OrderId, 290m), ("NO-" + paid.OrderId, 1m) },
            result.GetProperty("mismatched").EnumerateArray().Select(x => (x.GetProperty("orderId").GetString(), x.GetProperty("upstream").GetDecimal())));
        // The BIF child has no payment line but is listed with its parent's order id.
        var forcePaid = result.GetProperty("forcePaid").EnumerateArray().Single();
        Assert.Equal((child.OrderId, paid.OrderId),
            (forcePaid.GetProperty("orderId").GetString(), forcePaid.GetProperty("parentOrderId").GetString()));

        // A line with an unknown type makes the handler answer with the JSON string Error.
        Assert.Equal("Error", (await Send($"d,XYZ,R1,#{paid.OrderId},,,1.00")).GetString());
    }

    [Fact]
    public async Task Materials_are_added_with_their_file_and_listed_for_the_contractor()
    {
        var admin = await web.ClientAsync("admin");
        var contractorId = await UserIdAsync("TestContractor4");
        var (description, file) = ($"Timber {Guid.NewGuid():N}", $"receipt-{Guid.NewGuid():N}.pdf");
        // The modal page for a contractor id shows the add form.
        Assert.Contains("<h1>Add materials</h1>", await admin.GetStringAsync($"/Works/ContractorMaterialCreateModal?id={contractorId}"));

        // materialsInfo is a JSON array, and each entry's FileName ties it to the uploaded file of
        // that name. The handler answers true.
        var saved = await admin.PostFormAsync($"/Works/ContractorMaterialCreateModal?id={contractorId}", ("materialsInfo",
                JsonSerializer.Serialize(new[]
                    { new { ContractorId = contractorId, Price = 12.5m, Description = description, FileName = file, DateTime = "2031-03-02" } })),
            ("files", new Upload(file, "%PDF-1.4 receipt")));
        Assert.Equal("true", await saved.ReadAsync());

        var detail = await admin.GetStringAsync($"/Works/ContractorMaterialDetail?id={contractorId}");
        Assert.Contains("<h1>Materials of TestContractor4</h1>", detail);
        // The material's row shows its date, a download link, the price to two decimals, the
        // creator and Unpaid.
        var row = Row(detail, description);
        Assert.Contains("<td>2031-03-02</td>", row);
        Assert.Contains($"<a href=\"/download/{file}\">{file}</a>", row);
        Assert.Contains("<td>12.50</td><td>admin</td><td>Unpaid</td>", row);
        Assert.Equal("%PDF-1.4 receipt", await admin.GetStringAsync($"/download/{file}"));
        // An unknown contractor id shows the empty-list message.
        Assert.Contains("No materials found", await admin.GetStringAsync($"/Works/ContractorMaterialDetail?id={Guid.NewGuid()}"));
    }
}
