/*
 * Reads one or more uploaded CSV payment files, turns their rows into Payment records and sends
 * them to the work service, which sorts them into matched, mismatched and force-paid results.
 * Files are parsed one at a time and their rows are pooled into one list. Matching only starts
 * once every file has parsed. A failure in any file stops the whole upload. The result object, or
 * the "Error" string on failure, is returned as JSON.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using CsvHelper;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.Works;
using Works.Dispatcher.Web.Utils;

namespace Works.Dispatcher.Web.Pages.Works;

[Produces("application/json")]
public class ContractorMaterial : AbpPageModel
{
    private readonly IWorkAppService workAppService;

    public ContractorMaterial(IWorkAppService workAppService)
    {
        this.workAppService = workAppService;
    }

    public void OnGet()
    {
    }

    public async Task<IActionResult> OnPostUploadPaymentAsync(IEnumerable<IFormFile> csvs)
    {
        var formFiles = csvs.ToList();

        // With no files posted, the page is rendered instead of JSON.
        if (formFiles.Count == 0)
            return Page();

        try
        {
            var payments = new List<Payment>();
            foreach (var file in formFiles)
            {
                Exception? exception = null;
                // The stream is not in a using block, so it can be disposed after the try/catch,
                // before any parse error is rethrown.
                var stream = file.OpenReadStream();
                try
                {
                    using var reader = new StreamReader(stream);

                    var content = await reader.ReadToEndAsync();

                    // Line endings are normalised to "\n" before the text is handed to CsvReader.
                    content = content.Replace("\r\n", "\n");

                    using var contentReader = new StringReader(content);
                    using var csv = new CsvReader(contentReader, CSVUtils.Config);

                    // CsvHelper needs one read to load the first record before ReadHeader can take
                    // it as the header row, so data rows start at the next read.
                    await csv.ReadAsync();
                    csv.ReadHeader();
                    while (await csv.ReadAsync())
                    {
                        var type = (csv.GetField<string>(1) ?? string.Empty).ToUpper();
                        if (type is "INV" or "CR")
                        {
                            // Takes the text after the first "#", trimmed and upper-cased, so
                            // "Order #ab12 " becomes "AB12". A cell with no "#" throws
                            // IndexOutOfRangeException, and that fails the upload.
                            var orderId = (csv.GetField<string>(3) ?? string.Empty)
                                .Split("#")[1]
                                .Trim()
                                .ToUpper();

                            var amount = CSVUtils.ReadDecimal(csv, 6);

                            payments.Add(
                                new Payment
                                {
                                    OrderId = orderId,
                                    Type = type,
                                    Amount = amount
                                }
                            );
                        }
                        else
                            throw new Exception($"Invalid payment type: {type}");
                    }
                }
                catch (Exception ex)
                {
                    exception = ex;
                }

                await stream.DisposeAsync();

                // Rethrowing through ExceptionDispatchInfo keeps the parse error's own stack
                // trace. The outer catch then logs it, and no payments from any file reach the
                // service.
                if (exception is not null)
                    ExceptionDispatchInfo.Capture(exception).Throw();
            }

            var (matched, mismatched, forcePaid) = await workAppService.GeneratePaymentList(payments);

            var result = new PaymentResultDto {
                Mismatched = mismatched,
                Matched = matched,
                ForcePaid = forcePaid
            };

            return new JsonResult(result);
        }
        catch (Exception ex)
        {
            // Any failure, whether in parsing or in matching, is logged with its cause and returns
            // the plain JSON string "Error" instead of a result object.
            Logger.LogError(ex, "Payment CSV upload failed");
            return new JsonResult("Error");
        }
    }

    private class PaymentResultDto
    {
        public ICollection<PaymentResult> Mismatched { get; set; }
        public ICollection<PaymentResult> Matched { get; set; }
        public ICollection<ForcePaidResult> ForcePaid { get; set; }
    }
}
