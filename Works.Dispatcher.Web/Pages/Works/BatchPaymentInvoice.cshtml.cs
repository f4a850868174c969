/*
 * Razor page model that shows one batch invoice and pays it. Both handlers call
 * LoadBatchInvoiceAsync, which fills the bound view model and the private _workInvoices and
 * _materials fields. OnPostPayAsync reloads from the bound Id instead of using posted data, then
 * pays the loaded materials and work invoices.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using System.Collections.Generic;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Web.Pages.Works;

public class BatchPaymentInvoice : AbpPageModel
{
    private readonly IWorkAppService workAppService;
    public BatchPaymentInvoice(IWorkAppService workAppService) => this.workAppService = workAppService;

    [HiddenInput]
    [BindProperty(SupportsGet = true)]
    public Guid Id { get; set; }

    [BindProperty]
    public BatchInvoiceViewModel BatchInvoice { get; set; } = default!;

    public async Task OnGet(Guid id)
    {
        Id = id;
        await LoadBatchInvoiceAsync(id);
    }

    private async Task LoadBatchInvoiceAsync(Guid id)
    {
        var batchInvoice = await workAppService.GetBatchInvoiceAsync(id);
        var batchInvoiceDto = ObjectMapper.Map<BatchInvoice, BatchInvoiceDto>(batchInvoice);

        BatchInvoice = ObjectMapper.Map<BatchInvoiceDto, BatchInvoiceViewModel>(batchInvoiceDto);
        _workInvoices = await workAppService.FindWorkInvoiceDtos(batchInvoiceDto.WorkInvoices);

        var materialIds = _workInvoices
            .SelectMany(x => x.Materials);

        foreach (var workInvoice in _workInvoices)
        {
            var jobs = await workAppService.FindJobs(workInvoice.JobItems);
            // Each invoice's Sum is its jobs' contractor prices scaled by 1.15; for example, jobs
            // of 100 and 200 give 345.
            workInvoice.Sum = jobs.Sum(x => x.ContractorPrice) * 1.15M;
        }

        // First throws when the batch has no work invoices.
        var contractor = _workInvoices.First().ContractorName;
        // A paid batch lists the materials tied to its invoices. An unpaid one lists every unpaid
        // material of the first invoice's contractor.
        _materials = BatchInvoice.IsPaid
            ? await workAppService.FindPaidContractorMaterials(materialIds)
            : await workAppService.FindUnpaidContractorMaterials(contractor);

        BatchInvoice.ContractorMaterials = _materials;

        BatchInvoice.WorkInvoiceInstances = _workInvoices;
    }

    /// <summary>
    /// These stay empty until LoadBatchInvoiceAsync runs, because page models are not kept between
    /// requests.
    /// </summary>
    private IEnumerable<WorkInvoiceDto> _workInvoices = Array.Empty<WorkInvoiceDto>();
    private IEnumerable<ContractorMaterialDto> _materials = Array.Empty<ContractorMaterialDto>();

    public async Task<IActionResult> OnPostPayAsync()
    {
        // The reload is needed here because the fields start empty on every post.
        await LoadBatchInvoiceAsync(Id);

        // ToList fixes the ids once, so both pay calls get the same set.
        var materialIds = _materials.Select(x=>x.Id).ToList();
        var workInvoiceIds = _workInvoices.Select(x=>x.Id);

        await workAppService.PayMaterials(materialIds);
        await workAppService.PayWorkInvoices(Id, new(materialIds, workInvoiceIds));
        return NoContent();
    }

    public class BatchInvoiceViewModel
    {
        [HiddenInput]
        public Guid Id { get; set; }
        public long InvoiceNumber { get; set; }
        public DateTime CreatedDate { get; set; }
        public bool IsPaid { get; set; }

        public IEnumerable<WorkInvoiceDto> WorkInvoiceInstances { get; set; } = Array.Empty<WorkInvoiceDto>();
        public IEnumerable<ContractorMaterialDto> ContractorMaterials { get; set; } = Array.Empty<ContractorMaterialDto>();
    }

}
