/*
 * Integration tests drive the work application service the way the web pages do, each running
 * under a named user through the fixture's AsUser and resolving services from the provider it
 * passes in. TestWorks builds works from CSV-like import rows, the detail page's create form,
 * uploads and item posts. Every helper tags its work with a fresh order id, so tests sharing one
 * database collection filter only their own rows. The tests then read results back through
 * GetAsync and GetListAsync and check listing, filtering, completion, updates with their operation
 * log, assignment, contractor visibility, lookups and deletion.
 */
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Users;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.File;
using Works.Dispatcher.Job;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using Xunit;

namespace Works.Dispatcher.Tests;

/// <summary>Works made through the service as the pages make them, each under its own order id.</summary>
internal static class TestWorks
{
    /// <summary>
    /// Takes the prefix, a dash and the first 8 hex digits of a dashless Guid, then upper-cases it.
    /// For example, "IMP" is cut to 3 + 9 = 12 characters, giving something like "IMP-1A2B3C4D".
    /// Tests add "-A" or "-B" to one tag so a single Filter finds exactly their works.
    /// </summary>
    public static string NewOrderId(string prefix) => $"{prefix}-{Guid.NewGuid():N}"[..(prefix.Length + 9)].ToUpper();

    /// <summary>
    /// Resolves IWorkAppService from the provider AsUser supplies for the named user, which is
    /// "admin" unless given, and returns the call's result.
    /// </summary>
    public static Task<T> Service<T>(this DispatcherFixture f, Func<IWorkAppService, Task<T>> call, string user = "admin") =>
        f.AsUser(user, sp => call(sp.GetRequiredService<IWorkAppService>()));

    /// <summary>
    /// Overload for calls with no result: wraps them to return true so the generic AsUser can still
    /// be used.
    /// </summary>
    public static Task Service(this DispatcherFixture f, Func<IWorkAppService, Task> call, string user = "admin") =>
        f.AsUser(user, async sp => { await call(sp.GetRequiredService<IWorkAppService>()); return true; });

    /// <summary>
    /// Keeps the order the service returns, so tests can assert default and requested sorting by
    /// comparing id lists.
    /// </summary>
    public static Task<List<Guid>> IdsAsync(this DispatcherFixture f, GetWorkListDto query, string user = "admin") =>
        f.Service(async s => (await s.GetListAsync(query)).Items.Select(x => x.Id).ToList(), user);

    public static Task<BlobDto> BlobAsync(this DispatcherFixture f, string name) =>
        f.AsUser("admin", sp => sp.GetRequiredService<IFileAppService>().GetBlobAsync(new GetBlobRequestDto { Name = name }));

    /// <summary>
    /// The null-forgiving Value throws if the resolved current user has no id.
    /// </summary>
    public static Task<Guid> UserIdAsync(this DispatcherFixture f, string user) =>
        f.AsUser(user, sp => Task.FromResult(sp.GetRequiredService<ICurrentUser>().Id!.Value));

    /// <summary>One service order's CSV rows as IndexModel.OnPostImportAsync builds, merges and creates them.</summary>
    public static Task<WorkDto> ImportAsync(this DispatcherFixture f, string orderId, string priority, int dueInDays,
        params (string Code, decimal Quantity)[] rows) => f.AsUser("admin", async sp =>
    {
        var service = sp.GetRequiredService<IWorkAppService>();
        // One completion date is shared by every row and by the due-next date; the list test
        // relies on dueInDays, since a work due in 2 days matches Urgency = 5 and one due in 30
        // days does not.
        var completion = DateTime.Now.AddDays(dueInDays);
        // Builds one Work per row with identical order fields, so Work.MergeWorkJobs can fold them
        // into a single work with one job item per row. The import test checks that three rows
        // come back as one listed work.
        var work = Work.MergeWorkJobs(rows.Select(row => new Work
        {
            OrderId = orderId, PriorityCode = priority,
            WorkLocation = new WorkLocation { Address = "7 Import Lane" },
            WorkContactor = new WorkContactor { Name = "Tenant", Tel = "123", Type = nameof(WorkContactor) },
            WorkHandler = new WorkHandler { Name = "Handler", Tel = "456", Type = nameof(WorkHandler) },
            SafetyIssues = "None",
            WorkActualTime = new WorkActualTime { Issued = DateTime.Now },
            WorkTargetTime = new WorkTargetTime { Completion = completion },
            WorkDueNext = new WorkDueNext { CompletingDate = completion },
            JobItemTemplate = new JobItemTemplate { TypeCode = row.Code, Quantity = row.Quantity, Content = "row", Location = Location.Bedroom1 },
            WorkStatus = new WorkStatus { WorkType = WorkType.Issued, DataId = Guid.NewGuid() },
            AllContacts = "Tenant 123", WorkContent = "Imported order"
        }).ToList())!;
        // Priority and job types are resolved only after the merge, from the codes the rows
        // carried.
        work.Priority = await service.FindPriority(work.PriorityCode);
        foreach (var item in work.JobItemList.JobItems)
        {
            // Every imported item is flagged IsOriginal, which the import test uses to pick out
            // the rows it sent.
            item.Type = (await service.FindJobType(item.TypeCode))!;
            item.IsOriginal = true;
        }

        work.CreationTime = DateTime.Now;
        // The merged entity is mapped to a WorkDto because CreateAsync accepts only the DTO.
        return await service.CreateAsync(sp.GetRequiredService<IObjectMapper>().Map<Work, WorkDto>(work));
    });

    /// <summary>A new work as WorkDetail.OnPostAsync posts it after ?create=true.</summary>
    public static Task<WorkDto> CreateOnPageAsync(this DispatcherFixture f, string orderId, string priority = "PLN") =>
        f.Service(async s =>
        {
            // The id is chosen up front so every child record can carry it as WorkId and get its
            // own DataId before the service sees the DTO.
            var id = Guid.NewGuid();
            var dto = new WorkDto
            {
                Id = id, OrderId = orderId, WorkContent = "Leaking tap", CreationTime = DateTime.Now,
                WorkLocation = new WorkLocation { DataId = Guid.NewGuid(), WorkId = id, Address = "1 Page Street" },
                WorkDueNext = new WorkDueNext { DataId = Guid.NewGuid(), WorkId = id, CompletingDate = DateTime.Now.AddDays(3) },
                WorkContactor = new WorkContactor { DataId = Guid.NewGuid(), WorkId = id, Tel = "Home: 555", Type = "WorkContactor" },
                JobItemList = new JobDetail { DataId = Guid.NewGuid(), WorkId = id },
                WorkActualTime = new WorkActualTime { DataId = Guid.NewGuid(), WorkId = id, Issued = DateTime.Now },
                WorkStatus = new WorkStatus { DataId = Guid.NewGuid(), WorkId = id, WorkType = WorkType.Issued },
                Priority = await s.FindPriority(priority)
            };
            // Set after the initializer because the log entry stores dto.ToString() as its
            // after-value, which needs the finished DTO. The create test expects exactly one
            // CreateNewWork entry afterwards.
            dto.WorkOperations = [new WorkOperation("Work", "CreateNewWork", "Empty", dto.ToString(), "ADMIN") { DataId = Guid.NewGuid(), WorkId = id }];
            return await s.CreateAsync(dto);
        });

    /// <summary>Files posted to WorkDetail with a target of "file" or "image", one upload group.</summary>
    public static Task<WorkDto> UploadAsync(this DispatcherFixture f, Guid workId, string target, Guid group, params string[] names)
    {
        // Target selects what UpdateAsync saves; the upload test shows "file" ending in
        // WorkAttachments and "image" in WorkImages.
        var dto = new WorkDto { Target = target };
        foreach (var name in names)
            dto.Files.Add(name, new SaveBlobInputDto { Name = name, Content = System.Text.Encoding.UTF8.GetBytes(name), GroupId = group });
        return f.Service(s => s.UpdateAsync(workId, dto));
    }

    /// <summary>
    /// Posts a single item with Target "item", optionally as another user, which the contractor
    /// test uses to add a contractor-created item.
    /// </summary>
    public static Task<WorkDto> AddItemAsync(this DispatcherFixture f, Guid workId, JobItem item, string user = "admin") =>
        f.Service(s => s.UpdateAsync(workId, new WorkDto { Target = "item", Item = item }), user);
}

[Collection(DispatcherCollection.Name)]
public class WorkServiceTests(DispatcherFixture fixture)
{
    /// <summary>
    /// Reads one work as the given user; the service throws KeyNotFoundException for an unknown id.
    /// </summary>
    private Task<WorkDto> GetAsync(Guid id, string user = "admin") => fixture.Service(s => s.GetAsync(id), user);

    [Fact]
    public async Task Import_merges_the_rows_of_one_order_into_one_priced_work()
    {
        var order = TestWorks.NewOrderId("IMP");
        // Three rows with different codes under one order id, urgent and due in 5 days.
        var created = await fixture.ImportAsync(order, "URG", 5, ("PHW001", 1), ("ELF001", 2), ("EPR002", 1));

        // The order id filter must match exactly one listed work, proving the rows were merged
        // rather than created separately.
        var listed = Assert.Single((await fixture.Service(s => s.GetListAsync(new GetWorkListDto { Filter = order }))).Items);
        Assert.Equal(created.Id, listed.Id);
        Assert.Equal(["ELF001", "EPR002", "PHW001"], listed.JobItemList!.JobItems.Where(x => x.IsOriginal).Select(x => x.Type.Code).Order());
        // The total is quantity times unit price summed: 95 for PHW001, 2 × 65 for ELF001 and 48
        // for EPR002, so 273.
        Assert.Equal(95m + 2 * 65m + 48m, listed.TotalPrice);
        Assert.Equal(("URG", "7 Import Lane"), (listed.PriorityCode, listed.WorkLocation!.Address));
        Assert.Single(listed.WorkOperations, x => x.Operation == "CreateNewWork");
        // Creator id and name come from the calling user, not from the imported data.
        Assert.Equal((await fixture.UserIdAsync("admin"), "admin"), (listed.CreatorId, listed.CreatorName));
    }

    [Fact]
    public async Task List_filters_by_text_priority_urgency_and_dates_then_sorts_and_pages()
    {
        var tag = TestWorks.NewOrderId("LST");
        var a = await fixture.ImportAsync(tag + "-A", "PLN", 30, ("PHW001", 1));
        var b = await fixture.ImportAsync(tag + "-B", "URG", 2, ("PHW001", 1));

        // A lower-cased tag still matches the upper-case order ids, so the filter ignores case.
        // The default order puts B, which is urgent and due in 2 days, before A.
        Assert.Equal([b.Id, a.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag.ToLower() }));
        // Sorting by OrderId gives A then B, and Priority "All" filters nothing out.
        Assert.Equal([a.Id, b.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Sorting = "OrderId", Priority = "All" }));
        Assert.Equal([b.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Priority = "URG" }));
        Assert.Equal([b.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Urgency = 5 }));
        // Both works were created today, so a range of today through today keeps both; the next
        // two lines show start and end bounds each exclude them.
        Assert.Equal(2, (await fixture.IdsAsync(new GetWorkListDto { Filter = tag, StartDate = DateTime.Today, EndDate = DateTime.Today })).Count);
        Assert.Empty(await fixture.IdsAsync(new GetWorkListDto { Filter = tag, StartDate = DateTime.Today.AddDays(1) }));
        Assert.Empty(await fixture.IdsAsync(new GetWorkListDto { Filter = tag, EndDate = DateTime.Today.AddDays(-1) }));

        // Descending OrderId gives B, A; skipping 1 and taking 1 leaves only A, while TotalCount
        // still counts both matches.
        var page = await fixture.Service(s => s.GetListAsync(new GetWorkListDto { Filter = tag, Sorting = "OrderId desc", SkipCount = 1, MaxResultCount = 1 }));
        Assert.Equal(2, page.TotalCount);
        Assert.Equal(a.Id, Assert.Single(page.Items).Id);
    }

    [Fact]
    public async Task Complete_makes_the_checked_works_completed_and_moves_them_to_the_archive()
    {
        var tag = TestWorks.NewOrderId("CMP");
        var a = await fixture.ImportAsync(tag + "-A", "PLN", 5, ("PHW001", 1));
        var b = await fixture.ImportAsync(tag + "-B", "PLN", 5, ("PHW001", 1));
        var open = await fixture.ImportAsync(tag + "-C", "PLN", 5, ("PHW001", 1));

        // Completes two of the three works in one call and leaves C open.
        await fixture.Service(s => s.BatchComplete([a.Id, b.Id]));

        foreach (var work in new[] { await GetAsync(a.Id), await GetAsync(b.Id) })
        {
            Assert.Equal(WorkType.Completed, work.WorkStatus!.WorkType);
            // Each completed work gets exactly one Complete entry in its operation log.
            Assert.Single(work.WorkOperations, x => x.Operation == "Complete");
        }

        // The default list drops completed works, leaving only C; the Paid = 3 query returns just
        // the two completed ones.
        Assert.Equal([open.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag }));
        Assert.Equal([a.Id, b.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag, Paid = 3, Sorting = "OrderId" }));
    }

    [Fact]
    public async Task Create_from_the_detail_page_saves_the_work_with_its_children()
    {
        var order = TestWorks.NewOrderId("NEW");
        var created = await fixture.CreateOnPageAsync(order, "URG");

        var work = await GetAsync(created.Id);
        Assert.Equal((order, "URG", WorkType.Issued), (work.OrderId, work.PriorityCode, work.WorkStatus!.WorkType));
        Assert.Equal(("1 Page Street", "Home: 555"), (work.WorkLocation!.Address, work.WorkContactor!.Tel));
        Assert.NotNull(work.WorkDueNext!.CompletingDate);
        Assert.NotNull(work.JobItemList);
        Assert.Single(work.WorkOperations, x => x.Operation == "CreateNewWork");
        Assert.Equal((await fixture.UserIdAsync("admin"), "admin"), (work.CreatorId, work.CreatorName));
        // A random id that was never created must throw rather than return null.
        await Assert.ThrowsAsync<KeyNotFoundException>(() => GetAsync(Guid.NewGuid()));
    }

    [Fact]
    public async Task Update_adds_an_item_priced_by_its_code_and_a_comment()
    {
        var work = await fixture.CreateOnPageAsync(TestWorks.NewOrderId("UPD"));

        // The code is sent in lower case; the saved item comes back with type code "PWC002".
        var withItem = await fixture.AddItemAsync(work.Id, new JobItem
        {
            TypeCode = "pwc002", Quantity = 2, JobLocation = new JobLocation { Location = Location.Kitchen1 }
        });
        // A second update with Target "comment" adds a comment without touching the item.
        var withComment = await fixture.Service(s => s.UpdateAsync(work.Id,
            new WorkDto { Target = "comment", Comment = new WorkComment { Comment = "Called the tenant" } }));

        var saved = await GetAsync(work.Id);
        var item = Assert.Single(saved.JobItemList!.JobItems);
        // The item id returned by the update is the id that was stored.
        Assert.Equal((withItem.Item!.Id, "PWC002", Location.Kitchen1), (item.Id, item.Type.Code, item.JobLocation!.Location));
        // 841.00 is the expected total for two PWC002 items on a work that had no items before.
        Assert.Equal(841.00m, saved.TotalPrice);
        Assert.Contains(saved.WorkOperations, x => x.Operation == "AddItem");
        var comment = Assert.Single(saved.WorkComments);
        // Comment author is stored upper case ("ADMIN"), unlike the work's CreatorName; its
        // CreatedDate is filled in by the service.
        Assert.Equal((withComment.Comment!.Id, "Called the tenant", "ADMIN"), (comment.Id, comment.Comment, comment.CreatorName));
        Assert.NotEqual(default, withComment.Comment.CreatedDate);
    }

    [Fact]
    public async Task Update_keeps_uploaded_files_and_images_each_upload_as_one_group()
    {
        // Lower-cased order id doubles as a unique file name prefix so blob names do not clash
        // across runs.
        var name = TestWorks.NewOrderId("UPL").ToLower();
        var work = await fixture.CreateOnPageAsync(name);
        var group = Guid.NewGuid();

        var files = await fixture.UploadAsync(work.Id, "file", group, name + ".pdf", name + ".txt");
        var images = await fixture.UploadAsync(work.Id, "image", Guid.NewGuid(), name + ".jpg");

        var saved = await GetAsync(work.Id);
        // FileIds returned by each upload are the ids of the saved attachments or images.
        Assert.Equal(files.FileIds.Order(), saved.WorkAttachments.Select(x => x.Id).Order());
        // Both files from the one call keep the shared group id.
        Assert.All(saved.WorkAttachments, x => Assert.Equal(group, x.GroupId));
        Assert.Equal(images.FileIds.Single(), Assert.Single(saved.WorkImages).Id);
        // Reading the image blob back by name and decoding its bytes must give the name again.
        Assert.Equal(name + ".jpg", System.Text.Encoding.UTF8.GetString((await fixture.BlobAsync(name + ".jpg")).Content));
    }

    [Fact]
    public async Task Update_without_target_changes_the_fields_and_logs_each_change()
    {
        var order = TestWorks.NewOrderId("FLD");
        var work = await fixture.CreateOnPageAsync(order);

        // No Target means a field update; fields left unset, such as WorkContent, must keep their
        // values.
        await fixture.Service(s => s.UpdateAsync(work.Id, new WorkDto
        {
            OrderId = order + "B", WorkLocation = new WorkLocation { Address = "2 Page Street" },
            WorkStatus = new WorkStatus { WorkType = WorkType.Onsite }, IsFollowUp = true, SafetyIssues = "Dog"
        }));

        var saved = await GetAsync(work.Id);
        Assert.Equal((order + "B", "2 Page Street", WorkType.Onsite, true, "Dog", "Leaking tap"),
            (saved.OrderId, saved.WorkLocation!.Address, saved.WorkStatus!.WorkType, saved.IsFollowUp, saved.SafetyIssues, saved.WorkContent));
        // ToDictionary would throw on a repeated operation name, so this also requires each
        // changed field to be logged once.
        var logged = saved.WorkOperations.Where(x => x.Operation != "CreateNewWork").ToDictionary(x => x.Operation, x => (x.Before, x.After));
        Assert.Equal(["Address", "IsFollowUp", "OrderId", "SafetyIssues", "WorkStatus"], logged.Keys.Order());
        // Before and after values are logged in square brackets.
        Assert.Equal(($"[{order}]", $"[{order}B]"), logged["OrderId"]);
    }

    [Fact]
    public async Task Assign_gives_the_listed_items_to_the_contractor_and_refuses_bad_input()
    {
        var work = await fixture.ImportAsync(TestWorks.NewOrderId("ASG"), "PLN", 5, ("PHW001", 1), ("ELF001", 1), ("EPR002", 1));
        var other = await fixture.ImportAsync(TestWorks.NewOrderId("ASG"), "PLN", 5, ("PHW001", 1));
        var contractor = (await fixture.UserIdAsync("TestContractor2")).ToString();
        var items = work.JobItemList!.JobItems.Select(x => x.Id.ToString()).ToArray();
        // Local helper passes contractor, work and item ids as strings, as the page does, and
        // returns the service's success flag.
        Task<bool> Assign(string contractorId, Guid workId, params string[] ids) =>
            fixture.Service(s => s.AssignJobs(contractorId, workId.ToString(), ids));

        // Each refused call returns false: a "0" contractor id, an unknown contractor, an unknown
        // work, a non-Guid item id alongside a valid one, and an item that belongs to another
        // work.
        Assert.False(await Assign("0", work.Id, items[0]));
        Assert.False(await Assign(Guid.NewGuid().ToString(), work.Id, items[0]));
        Assert.False(await Assign(contractor, Guid.NewGuid(), items[0]));
        Assert.False(await Assign(contractor, work.Id, items[0], "x"));
        Assert.False(await Assign(contractor, work.Id, other.JobItemList!.JobItems.Single().Id.ToString()));
        // Only a known contractor with items of this work succeeds.
        Assert.True(await Assign(contractor, work.Id, items[0], items[1]));

        var saved = await GetAsync(work.Id);
        var given = saved.JobItemList!.JobItems.Where(x => x.IsAssigned).ToList();
        Assert.Equal(items[..2].Order(), given.Select(x => x.Id.ToString()).Order());
        Assert.All(given, x => Assert.Equal(("TestContractor2", contractor), (x.Contractor, x.ContractorId.ToString())));
        // One Assign entry per assigned item, and none from the refused calls, gives exactly 2.
        Assert.Equal(2, saved.WorkOperations.Count(x => x.Operation == "Assign"));
    }

    [Fact]
    public async Task A_contractor_lists_only_assigned_works_and_sees_its_own_and_assigned_items()
    {
        var tag = TestWorks.NewOrderId("CON");
        var work = await fixture.ImportAsync(tag + "-A", "PLN", 5, ("PHW001", 1), ("ELF001", 1));
        await fixture.ImportAsync(tag + "-B", "PLN", 5, ("PHW001", 1));
        var assigned = work.JobItemList!.JobItems.First().Id;
        var contractor = (await fixture.UserIdAsync("TestContractor1")).ToString();
        // Before any assignment the contractor lists none of the tagged works.
        Assert.Empty(await fixture.IdsAsync(new GetWorkListDto { Filter = tag }, "TestContractor1"));
        Assert.True(await fixture.Service(s => s.AssignJobs(contractor, work.Id.ToString(), [assigned.ToString()])));

        // An item the contractor adds itself is marked IsCreatedByContractor and kept in
        // ContractorJobItems.
        var own = await fixture.AddItemAsync(work.Id, new JobItem { TypeCode = "EPR002", Quantity = 1 }, "TestContractor1");

        // After assignment only work A is listed for the contractor; B stays hidden.
        Assert.Equal([work.Id], await fixture.IdsAsync(new GetWorkListDto { Filter = tag }, "TestContractor1"));
        var seen = (await GetAsync(work.Id, "TestContractor1")).JobItemList!;
        // The contractor sees just the one assigned item in AssignedJobItems.
        Assert.Equal(assigned, Assert.Single(seen.AssignedJobItems!).Id);
        var ownItem = Assert.Single(seen.ContractorJobItems!);
        Assert.Equal((own.Item!.Id, true, "TestContractor1"), (ownItem.Id, ownItem.IsCreatedByContractor, ownItem.Contractor));
        // An admin read leaves AssignedJobItems null.
        Assert.Null((await GetAsync(work.Id)).JobItemList!.AssignedJobItems);
    }

    [Fact]
    public async Task Lookups_find_codes_creators_and_contractors_and_delete_removes_a_work()
    {
        // Code lookup ignores case and returns only codes containing the text.
        var codes = (await fixture.Service(s => s.LookupCode("pw"))).Select(x => x.Code).ToList();
        Assert.Contains("PWC002", codes);
        Assert.All(codes, x => Assert.Contains("PW", x));
        Assert.Empty(await fixture.Service(s => s.LookupCode("NO-SUCH-CODE")));
        var creators = (await fixture.Service(s => s.GetCreatorLookupAsync())).Items.Select(x => x.Name).ToList();
        Assert.Contains("TestContractor1", creators);
        var contractors = (await fixture.Service(s => s.GetContractorLookupAsync())).Items;
        Assert.Contains(contractors, x => x.NormalizedUserName == "TESTCONTRACTOR1" && x.RoleNames!.Contains("@CONTRACTOR"));
        var (byCode, byName, jobType, fragment) = await fixture.AsUser("admin", async sp =>
        {
            var repository = sp.GetRequiredService<IContractorRepository>();
            var jobTypes = sp.GetRequiredService<IJobTypeRepository>();
            // Contractor lookups by trade code and by partial, lower-case name, plus job type
            // lookups by code.
            return ((await repository.FindByCodeAsync("PLB")).Select(x => x.UserName).ToList(),
                (await repository.FindByNameAsync("contractor2")).Select(x => x.UserName).ToList(),
                (await jobTypes.FindByCodeAsync("pwc002"))?.Code, await jobTypes.FindByCodeAsync("PWC"));
        });
        Assert.Contains("TestContractor1", byCode);
        Assert.Equal(["TestContractor2"], byName);
        Assert.Equal("PWC002", jobType);
        // Job type lookup needs the full code: "pwc002" finds PWC002 but "PWC" alone returns null.
        Assert.Null(fragment);

        var order = TestWorks.NewOrderId("DEL");
        var work = await fixture.ImportAsync(order, "PLN", 5, ("PHW001", 1));
        // After deletion the work drops out of the list and a direct read throws.
        await fixture.Service(s => s.DeleteAsync(work.Id));
        Assert.Empty(await fixture.IdsAsync(new GetWorkListDto { Filter = order }));
        await Assert.ThrowsAsync<KeyNotFoundException>(() => GetAsync(work.Id));
    }
}
