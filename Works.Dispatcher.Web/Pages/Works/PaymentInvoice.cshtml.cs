/*
 * Prepares a payment invoice page: OnGetAsync loads the invoice for the given id from
 * IWorkAppService, maps it into WorkInvoiceViewModel, then fills its job items with the instances
 * FindJobs returns.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Web.Pages.Works;

public class PaymentInvoice : AbpPageModel
{
    private readonly IWorkAppService workAppService;

    public PaymentInvoice(IWorkAppService workAppService) => this.workAppService = workAppService;

    [BindProperty] public WorkInvoiceViewModel WorkInvoice { get; set; }

    public async Task OnGetAsync(Guid id)
    {
        var dto = await workAppService.GetInvoiceAsync(id);

        WorkInvoice = ObjectMapper.Map<WorkInvoiceDto, WorkInvoiceViewModel>(dto);
        WorkInvoice.JobItemInstances = await workAppService.FindJobs(dto.JobItems);
        // DateTime.MinValue marks a missing due date, which then defaults to one month after
        // creation; AddMonths clamps to month end, so a creation on the 31st lands on the last day
        // of a shorter month.
        if (WorkInvoice.DueDate == DateTime.MinValue)
        {
            WorkInvoice.DueDate = WorkInvoice.CreatedDate.AddMonths(1);
        }
    }

    public class WorkInvoiceViewModel
    {
        public Guid Id { get; set; }
        public string ContractorName { get; set; } = default!;
        public string ReferenceStr { get; set; } = default!;
        public List<string> Reference { get; set; } = new();
        public DateTime CreatedDate { get; set; }
        public DateTime DueDate { get; set; }
        public decimal Sum { get; set; }
        public IEnumerable<JobItem> JobItemInstances { get; set; } = Array.Empty<JobItem>();
    }
}
