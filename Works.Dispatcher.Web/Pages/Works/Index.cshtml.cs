/*
 * Imports uploaded CSV work orders and completes selected works in bulk. OnPostImportAsync reads
 * each file row by row, maps fixed column positions into Work objects, folds all rows of one file
 * into a single Work through Work.MergeWorkJobs, resolves its priority and job types through
 * IWorkAppService, and saves it with CreateAsync. Each file is saved before the next one is read,
 * so a failure in a later file leaves earlier files stored. OnPostCompleteAsync turns a
 * comma-separated id list into Guids and hands them to BatchComplete.
 */
using CsvHelper;
using CsvHelper.Configuration;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.RazorPages;
using NUglify.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using TinyCsvParser;
using Volo.Abp.Account;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.Domain.Repositories;
using Volo.Abp.Users;
using Works.Dispatcher.Utils;
using Works.Dispatcher.Web.Utils;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;
using static Works.Dispatcher.Web.Utils.CSVUtils;

namespace Works.Dispatcher.Web.Pages.Works;

public class IndexModel : AbpPageModel
{
    private readonly IWorkAppService workAppService;

    public IndexModel(IWorkAppService workAppService) => this.workAppService = workAppService;

    public async Task<IActionResult> OnPostImportAsync(IEnumerable<IFormFile> csvs, string type)
    {
        var formFiles = csvs.ToList();
        // With no files posted, the page is returned without touching the service.
        if (formFiles.Count == 0) return Page();

        foreach (var csv in formFiles.OfType<IFormFile>())
        {
            // type is the same for every file, so an empty value returns on the first pass, before
            // any file is read.
            if (csv is null || type.IsNullOrEmpty()) return Page();

            var stream = csv.OpenReadStream();
            // The caught exception is held so the stream is disposed in finally before the error
            // is rethrown, which stops the remaining files.
            Exception? exception = null;
            try
            {
                using var streamReader = new StreamReader(stream);
                using var csvReader = new CsvReader(streamReader, Config);

                var works = new List<Work>();
                // The first read positions the reader on the first record so ReadHeader can take
                // it as the header row; data rows start with the next read.
                await csvReader.ReadAsync();
                csvReader.ReadHeader();
                while (await csvReader.ReadAsync())
                {
                    // The TryConvert results are not checked, so each out value is stored even
                    // when its cell does not parse.
                    DateTimeConverter.TryConvert(csvReader.GetField<string>(17)!, out var issued);
                    DateTimeConverter.TryConvert(csvReader.GetField<string>(18)!, out var onSite);
                    DateTimeConverter.TryConvert(csvReader.GetField<string>(19)!, out var completion);
                    DateTimeConverter.TryConvert(csvReader.GetField<string>(21)!, out var finalise);

                    var quantity = ReadDecimal(csvReader, 25);

                    // Removes the "Location:" label and every space so the text matches an enum
                    // name, e.g. "Location: Front Yard" becomes "FrontYard". Text that matches
                    // nothing falls back to Location.SelectLocation.
                    var locationStr = (csvReader.GetField<string>(27) ?? string.Empty).Replace("Location:", "")
                        .Replace(" ", "").Trim();
                    if (!Enum.TryParse(locationStr, out Location location)) location = Location.SelectLocation;


                    // The target completion time also seeds the next-due completing date, and each
                    // row gets a fresh DataId with status Issued.
                    var workItem = new Work
                    {
                        OrderId = csvReader.GetField<string>(0)!,
                        PriorityCode =
                            (csvReader.GetField<string>(2) ?? string.Empty).Split(":")[1].Trim(),
                        WorkLocation = new WorkLocation
                        {
                            Address = csvReader.GetField<string>(7)!,
                        },
                        WorkContactor = new WorkContactor
                        {
                            Name = csvReader.GetField<string>(8)!,
                            Tel = csvReader.GetField<string>(9)!,
                            Type = nameof(WorkContactor)
                        },
                        WorkHandler = new WorkHandler
                        {
                            Name = csvReader.GetField<string>(10)!,
                            Tel = csvReader.GetField<string>(11)!,
                            Type = nameof(WorkHandler)
                        },
                        SafetyIssues = csvReader.GetField<string>(12)!,
                        WorkActualTime = new WorkActualTime
                        {
                            Issued = issued,
                            Finalise = finalise
                        },
                        WorkTargetTime = new WorkTargetTime
                        {
                            OnSite = onSite,
                            Completion = completion,
                        },
                        WorkDueNext = new WorkDueNext
                        {
                            CompletingDate = completion
                        },
                        JobItemTemplate = new JobItemTemplate
                        {
                            TypeCode = csvReader.GetField<string>(24)!,
                            Quantity = quantity,
                            Content = csvReader.GetField<string>(26)!,
                            Location = location
                        },
                        WorkStatus = new WorkStatus
                        {
                            WorkType = WorkType.Issued,
                            DataId = Guid.NewGuid()
                        },
                        AllContacts = csvReader.GetField<string>(13)!,
                        WorkContent = csvReader.GetField<string>(22)!
                    };
                    works.Add(workItem);
                }

                // All rows of one file become one Work; when MergeWorkJobs returns null, nothing
                // is saved for that file.
                var work = Work.MergeWorkJobs(works);
                if (work is not null)
                {
                    work.Priority = await workAppService.FindPriority(work.PriorityCode);
                    work.JobItemList.JobItems.ForEach(item =>
                    {
                        // Each job item's type is looked up from its type code, and the item is
                        // marked as original.
                        item.Type = workAppService.FindJobType(item.TypeCode).Result;
                        item.IsOriginal = true;
                    });
                    // CreationTime is local server time, set just before the Work is mapped to a
                    // WorkDto for CreateAsync.
                    work.CreationTime = DateTime.Now;
                    await workAppService.CreateAsync(ObjectMapper.Map<Work, WorkDto>(work));
                }
            }
            catch (Exception e)
            {
                exception = e;
            }
            finally
            {
                await stream.DisposeAsync();
            }

            if (exception is not null) throw exception;
        }

        return Page();
    }

    public async Task<IActionResult> OnPostCompleteAsync(string checkedWorks)
    {
        // Select is lazy, so Guid.Parse runs when BatchComplete enumerates the ids; an empty
        // string or any malformed entry throws FormatException at that point.
        var ids = checkedWorks.Split(",").Select(x => Guid.Parse(x));
        await workAppService.BatchComplete(ids);
        return Page();
    }
}
