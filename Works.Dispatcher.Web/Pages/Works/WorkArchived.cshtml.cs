/*
 * Marks works as paid from an uploaded CSV. The post handler parses the file, skipping its header
 * row, maps rows to Work through WorkPaidOrderCsvMapper, collects the order ids of mapped rows and
 * sends them in one batch to the work service.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TinyCsvParser;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.Works;
using static Works.Dispatcher.Permissions.DispatcherPermissions;

namespace Works.Dispatcher.Web.Pages.Works;

public class WorkArchived : AbpPageModel
{
    private readonly IWorkAppService workAppService;

    public WorkArchived(IWorkAppService workAppService)
    => this.workAppService = workAppService;

    public void OnGet()
    {
    }
    public async Task<IActionResult> OnPostPaidAsync(IFormFile csv, string type)
    {
        // Without a file or a type the page is shown again and nothing is updated.
        if (csv == null || type.IsNullOrEmpty())
        {
            return Page();
        }

        var csvParserOptions = new CsvParserOptions(true, ',');
        var csvReaderOption = new CsvReaderOptions(new[] { "\r\n", "\n" });
        var csvMapper = new WorkPaidOrderCsvMapper();
        var csvParser = new CsvParser<Work>(csvParserOptions, csvMapper);

        await using (var csvFile = csv.OpenReadStream())
        using (var reader = new StreamReader(csvFile))
        {
            // NUL characters are removed before parsing.
            string input = (await reader.ReadToEndAsync()).Trim().Replace("\0", string.Empty);
            // Rows the mapper cannot map carry a null Result and are dropped rather than failing
            // the whole upload.
            var works = csvParser
            .ReadFromString(csvReaderOption, input)
            .Select(x => x.Result)
            .Where(x => x != null)
            .ToList();
            var paidIds = works
            .Select(x => x.OrderId)
            .ToList();
            if (paidIds.Count > 0)
                await workAppService.BatchPaidByWorkId(paidIds);
        }
        return Page();
    }
}
