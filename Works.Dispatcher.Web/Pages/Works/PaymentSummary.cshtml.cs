using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System;
using System.Linq;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.Works;

namespace Works.Dispatcher.Web.Pages.Works
{
    public class PaymentSummary : AbpPageModel
    {
        private IWorkAppService workAppService;

        public PaymentSummary(IWorkAppService workAppService)
            => this.workAppService = workAppService;

        [BindProperty(SupportsGet = true)]
        public GetWorkInvoiceListDto Input { get; set; } = new();

        public PagedResultDto<WorkInvoiceDto> Invoices { get; set; }

        public async Task OnGetAsync()
        {
            Invoices = await workAppService.GetWorkInvoiceListAsync(Input);
        }

        public async Task<IActionResult> OnPostBatchPaymentAsync(string checkedInvoices)
        {

            // Expects a comma-separated list of work invoice ids; Guid.Parse throws on any blank or
            // malformed entry, including a trailing comma, and a null string fails on Split.
            var workInvoiceIds = checkedInvoices.Split(",").Select(Guid.Parse);
            var result = await workAppService.GetBatchInvoiceAsync(workInvoiceIds);

            // The batch invoice page is opened by the id of the newly created batch.
            return RedirectToPage("BatchPaymentInvoice", new { id = result.Id });
        }
    }
}
