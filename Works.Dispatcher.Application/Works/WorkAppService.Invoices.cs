/*
 * Serves invoice and payment operations: it lists and reads work invoices, creates and pays batch
 * invoices, stores contractor materials and marks them paid, and matches upstream payment lines
 * against work totals. Every invoice read passes through ToInvoiceDtosAsync, which adds the batch
 * number and the marked-up sum. New numbers are read from the current maximum and saved at once
 * with autoSave, so the next call sees them. A batch made by
 * GetBatchInvoiceAsync(IEnumerable<Guid>) is later closed by PayWorkInvoices. Materials are saved
 * unpaid by SaveContractorMaterials and become paid through PayMaterials.
 */
using Microsoft.EntityFrameworkCore;
using System.Linq.Dynamic.Core;
using Volo.Abp.Application.Dtos;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Works;

/// <summary>
/// Work invoices, batch invoices, contractor materials and the matching of upstream payments.
/// Invoice and batch numbers are the highest stored number plus one: SQLite assigns none.
/// </summary>
public partial class WorkAppService
{
    public async Task<WorkInvoiceDto?> GetInvoiceAsync(Guid id)
    {
        var invoice = await _workInvoiceRepository.FindAsync(id);
        // The single invoice is wrapped in a list so it goes through the same batch lookup as the
        // list methods.
        return invoice == null ? null : (await ToInvoiceDtosAsync([invoice])).Single();
    }

    /// <summary>
    /// The work invoices the payment summary lists: Filter matches the order id, location or
    /// contractor, the date range the creation date; highest number first unless sorted.
    /// </summary>
    public async Task<PagedResultDto<WorkInvoiceDto>> GetWorkInvoiceListAsync(GetWorkInvoiceListDto input)
    {
        // The filter and every compared column are uppercased, so matching ignores case; a
        // whitespace-only filter trims to empty and applies no filter.
        var filter = input.Filter?.Trim().ToUpper();
        var query = (await _workInvoiceRepository.GetQueryableAsync())
            .WhereIf(!string.IsNullOrEmpty(filter), x => x.WorkOrderId.ToUpper().Contains(filter!)
                || x.Location.ToUpper().Contains(filter!) || x.ContractorName.ToUpper().Contains(filter!))
            .WhereIf(input.StartDate != DateTime.MinValue, x => x.CreatedDate >= input.StartDate)
            .WhereIf(input.EndDate != DateTime.MinValue, x => x.CreatedDate < input.EndDate.Date.AddDays(1));
        // The count is taken before Skip and Take, so it is the total across all pages.
        var count = await query.CountAsync();
        // Sorting is a System.Linq.Dynamic.Core expression string, applied as given.
        var invoices = await query.OrderBy(string.IsNullOrWhiteSpace(input.Sorting) ? "InvoiceNumber desc" : input.Sorting)
            .Skip(input.SkipCount).Take(input.MaxResultCount).ToListAsync();
        return new PagedResultDto<WorkInvoiceDto>(count, await ToInvoiceDtosAsync(invoices));
    }

    public async Task<ICollection<JobItem>> FindJobs(IEnumerable<Guid> jobIds)
    {
        // A null id list becomes empty, which yields an empty result.
        var ids = jobIds?.ToList() ?? [];
        return await (await _jobItemRepository.WithDetailsAsync(x => x.Type, x => x.JobLocation!)).Where(x => ids.Contains(x.Id)).ToListAsync();
    }

    public async Task<BatchInvoiceDto> GetBatchInvoiceAsync(IEnumerable<Guid> workInvoiceIds)
    {
        // The cast to long? makes MaxAsync give null on an empty table instead of throwing, so the
        // first batch gets number 1.
        var number = await (await _batchInvoiceRepository.GetQueryableAsync()).MaxAsync(x => (long?)x.InvoiceNumber) ?? 0;
        var batch = new BatchInvoice
        {
            DataId = Guid.NewGuid(), InvoiceNumber = number + 1, WorkInvoices = workInvoiceIds.ToList(),
            CreatedDate = DateTime.Now
        };
        // Saved at once so the next call's maximum includes this number.
        await _batchInvoiceRepository.InsertAsync(batch, true);
        return ObjectMapper.Map<BatchInvoice, BatchInvoiceDto>(batch);
    }

    public Task<BatchInvoice> GetBatchInvoiceAsync(Guid id) => _batchInvoiceRepository.GetAsync(id);

    public async Task<ICollection<WorkInvoiceDto>> FindWorkInvoiceDtos(List<Guid> workInvoiceIds)
    {
        // A null list is treated as empty, which gives an empty result.
        var ids = workInvoiceIds ?? [];
        // Sorted by invoice number ascending after loading.
        return await ToInvoiceDtosAsync((await _workInvoiceRepository.GetListAsync(x => ids.Contains(x.Id)))
            .OrderBy(x => x.InvoiceNumber).ToList());
    }

    public async Task PayWorkInvoices(Guid id, (List<Guid> materialIds, IEnumerable<Guid> workInvoiceIds) info)
    {
        // GetAsync throws when the batch is missing, so nothing is changed in that case.
        var batch = await _batchInvoiceRepository.GetAsync(id);
        var ids = info.workInvoiceIds.ToList();
        // Ids with no stored invoice are skipped. Every matched invoice gets the same material
        // list, replacing any earlier list.
        foreach (var invoice in await _workInvoiceRepository.GetListAsync(x => ids.Contains(x.Id)))
        {
            invoice.BatchInvoiceId = id;
            invoice.Materials = info.materialIds.ToList();
        }

        // The batch is marked paid even when none of the invoice ids match.
        batch.IsPaid = true;
        await _batchInvoiceRepository.UpdateAsync(batch, true);
    }

    /// <summary>
    /// An unknown contractor gives null.
    /// </summary>
    public async Task<ContractorMaterialsDto?> GetMaterialDetailAsync(Guid contractorId)
    {
        // Only the contractor's existence is checked, without loading its details.
        if (await _contractorRepository.FindAsync(contractorId, false) == null)
            return null;
        var materials = await _materialRepository.GetListAsync(x => x.ContractorId == contractorId);
        return new ContractorMaterialsDto
        {
            ContractorId = contractorId,
            Materials = ToMaterialDtos(materials.OrderBy(x => x.DateTime))
        };
    }

    /// <summary>
    /// Keeps each material unpaid under its contractor's name, with its file saved as a blob;
    /// false, saving nothing, when a contractor is unknown.
    /// </summary>
    public async Task<bool> SaveContractorMaterials(IEnumerable<ContractorMaterialDto> dtos)
    {
        var list = dtos.ToList();
        var contractors = new Dictionary<Guid, string>();
        // Every distinct contractor is checked before any blob or material is written, so one
        // unknown id leaves nothing saved.
        foreach (var id in list.Select(x => x.ContractorId).Distinct())
        {
            var contractor = await _contractorRepository.FindAsync(id, false);
            if (contractor == null)
                return false;
            contractors[id] = contractor.UserName;
        }

        var materials = new List<ContractorMaterial>();
        foreach (var dto in list)
        {
            // A material without a file gets a null FileName and Guid.Empty as its FileId.
            if (dto.File != null)
                await _fileAppService.SaveBlobAsync(dto.File);
            // The material stores the contractor's user name, which FindUnpaidContractorMaterials
            // matches on later. A default DateTime is replaced by the current time.
            materials.Add(new ContractorMaterial
            {
                Description = dto.Description ?? string.Empty, Contractor = contractors[dto.ContractorId],
                Creator = CurrentUser.UserName ?? string.Empty, ContractorId = dto.ContractorId, Price = dto.Price,
                IsPaid = false, DateTime = dto.DateTime == default ? DateTime.Now : dto.DateTime,
                FileName = dto.File?.Name, FileId = dto.File?.GroupId ?? Guid.Empty
            });
        }

        await _materialRepository.InsertManyAsync(materials, true);
        return true;
    }

    /// <summary>
    /// Sums each order's lines (a CR line lowers it) and compares the sum with the work's total
    /// price. The force-paid list holds the works that Work.ForcePaid marks whose parent order is
    /// among the payments.
    /// </summary>
    public async Task<(ICollection<PaymentResult> successList, ICollection<PaymentResult> failedList,
        ICollection<ForcePaidResult> forcePaidList)> GeneratePaymentList(List<Payment> payments)
    {
        // Lines are grouped by uppercased order id, so ids that differ only in case are merged. A
        // CR line subtracts whatever its sign, so 100 plus CR 30 and 100 plus CR -30 both give 70.
        var upstream = payments.GroupBy(x => x.OrderId.ToUpper()).ToDictionary(g => g.Key,
            g => g.Sum(x => x.Type.ToUpper() == "CR" ? -Math.Abs(x.Amount) : x.Amount));
        var orderIds = upstream.Keys.ToList();
        var works = await (await _workRepository.GetQueryableAsync())
            .Include(x => x.JobItemList).ThenInclude(x => x.JobItems).ThenInclude(x => x.Type)
            .Where(x => orderIds.Contains(x.OrderId.ToUpper())).ToListAsync();

        var succeeded = new List<PaymentResult>();
        var failed = new List<PaymentResult>();
        foreach (var (orderId, amount) in upstream)
        {
            // When several works share an order id, only the first one found is compared.
            var work = works.FirstOrDefault(x => x.OrderId.ToUpper() == orderId);
            // The result succeeds only when a work exists and its total price equals the sum
            // exactly. A missing work counts as failed with Actual 0, even when the upstream sum
            // is 0.
            var result = new PaymentResult
            {
                OrderId = orderId, Upstream = amount, Actual = work?.TotalPrice ?? 0, ForcePaid = work?.ForcePaid ?? false
            };
            (work != null && result.Actual == amount ? succeeded : failed).Add(result);
        }

        // The priority code and dependency filters run in the query. The ForcePaid flag and the
        // parent-order match are applied after loading.
        var forcePaid = (await _workRepository.GetListAsync(x => x.PriorityCode == "BIF" && x.ForcePaidDependencyWorkOrderId != null))
            .Where(x => x.ForcePaid && orderIds.Contains(x.ForcePaidDependencyWorkOrderId!.ToUpper()))
            .Select(x => new ForcePaidResult
            {
                OrderId = x.OrderId, ParentId = x.ForcePaidDependencyWorkId, ParentOrderId = x.ForcePaidDependencyWorkOrderId!
            }).ToList();
        return (succeeded, failed, forcePaid);
    }

    public async Task<ICollection<ContractorMaterialDto>> FindUnpaidContractorMaterials(string contractorName)
    {
        var name = contractorName?.ToUpper();
        // The name is compared case-insensitively against the stored contractor name, not the
        // contractor id.
        return ToMaterialDtos(await _materialRepository.GetListAsync(x => !x.IsPaid && x.Contractor.ToUpper() == name));
    }

    public async Task PayMaterials(IEnumerable<Guid> materialIds)
    {
        var ids = materialIds.ToList();
        // Each material is saved on its own, and ids that are not found are skipped.
        foreach (var material in await _materialRepository.GetListAsync(x => ids.Contains(x.Id)))
        {
            material.IsPaid = true;
            await _materialRepository.UpdateAsync(material, true);
        }
    }

    public async Task<ICollection<ContractorMaterialDto>> FindPaidContractorMaterials(IEnumerable<Guid> materialIds)
    {
        // Materials that are not yet paid are left out, so only already-paid ones come back.
        var ids = materialIds.Distinct().ToList();
        return ToMaterialDtos(await _materialRepository.GetListAsync(x => x.IsPaid && ids.Contains(x.Id)));
    }

    /// <summary>
    /// One invoice per contractor with uninvoiced job items on the work, priced at their contractor
    /// prices; the items are stamped with the invoice. Saves, so the next call numbers on. The work
    /// comes loaded with its location and its items with their types.
    /// </summary>
    private async Task CreateWorkInvoicesAsync(Work work)
    {
        // Only items that have a contractor and no invoice are taken. A work with no job item
        // list, or with none left, writes nothing.
        var items = work.JobItemList?.JobItems.Where(x => x.ContractorId != null && x.InvoiceId == null).ToList() ?? [];
        if (items.Count == 0)
            return;

        // The number is incremented per contractor group, so a stored maximum of 41 and two
        // contractors give invoices 42 and 43.
        var number = await (await _workInvoiceRepository.GetQueryableAsync()).MaxAsync(x => (long?)x.InvoiceNumber) ?? 0;
        var invoices = new List<WorkInvoice>();
        foreach (var group in items.GroupBy(x => x.ContractorId))
        {
            var invoice = new WorkInvoice
            {
                DataId = Guid.NewGuid(), WorkId = work.Id, InvoiceNumber = ++number, ContractorId = group.Key,
                ContractorName = group.First().Contractor ?? string.Empty, JobItems = group.Select(x => x.Id).ToList(),
                ContractorPrice = group.Sum(x => x.ContractorPrice), Location = work.Location!,
                WorkOrderId = work.OrderId, Materials = [], CreatorName = CurrentUser.UserName ?? string.Empty
            };
            foreach (var item in group)
            {
                item.InvoiceId = invoice.Id;
                // The number is zero-padded to five digits, so 42 becomes "00042"; longer numbers
                // appear in full.
                item.InvoiceNumber = invoice.InvoiceNumber.ToString("00000");
                item.FinalisedDate = DateTime.Now;
                item.WorkOrderId = work.OrderId;
                item.Location = invoice.Location;
            }

            invoices.Add(invoice);
        }

        await _workInvoiceRepository.InsertManyAsync(invoices, true);
    }

    /// <summary>
    /// Maps the invoices in their order, each with its batch's number and, as the batch page
    /// sums them, its contractor price plus 15 %.
    /// </summary>
    private async Task<List<WorkInvoiceDto>> ToInvoiceDtosAsync(List<WorkInvoice> invoices)
    {
        // The batch ids are collected first so that all batch numbers come from one query.
        var batchIds = invoices.Where(x => x.BatchInvoiceId != null).Select(x => x.BatchInvoiceId!.Value).Distinct().ToList();
        var batches = (await _batchInvoiceRepository.GetListAsync(x => batchIds.Contains(x.Id)))
            .ToDictionary(x => x.Id, x => x.InvoiceNumber);
        return invoices.Select(x =>
        {
            var dto = ObjectMapper.Map<WorkInvoice, WorkInvoiceDto>(x);
            // The sum is the contractor price times 1.15, so 200 gives 230.
            dto.Sum = x.ContractorPrice * 1.15M;
            // The number is null when the invoice has no batch or its batch is not found.
            dto.BatchInvoiceNumber = x.BatchInvoiceId is { } batchId && batches.TryGetValue(batchId, out var n) ? n : null;
            return dto;
        }).ToList();
    }

    private List<ContractorMaterialDto> ToMaterialDtos(IEnumerable<ContractorMaterial> materials) =>
        ObjectMapper.Map<List<ContractorMaterial>, List<ContractorMaterialDto>>(materials.ToList());
}
