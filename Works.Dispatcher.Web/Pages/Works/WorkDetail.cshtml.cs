/*
 * Backs the work order detail page. GET loads a work through IWorkAppService and maps it to
 * WorkDetailViewModel for display; an admin who passes create=true gets a blank new work and a
 * contractor drop-down instead. The POST handler maps the bound view model back to a WorkDto and
 * adds the posted job item, comment and uploaded files. For a new work it also builds the child
 * records, then calls CreateAsync; otherwise it calls UpdateAsync. The reply depends on the Target
 * the form posted, and a separate handler passes a comma list of job ids to AssignJobs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.File;
using Works.Dispatcher.Works;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Web.Pages.Works
{
    public class WorkDetail : AbpPageModel
    {
        private readonly IWorkAppService workAppService;
        /// <summary>
        /// Turns a priority code from the WorkDto into the text shown on the page. A code missing
        /// from this table makes the indexer in OnGetAsync throw KeyNotFoundException.
        /// </summary>
        private Dictionary<string, string> _priorityDic;

        [HiddenInput]
        [BindProperty(SupportsGet = true)]
        public Guid Id { get; set; }

        [BindProperty]
        public WorkDetailViewModel Work { get; set; }

        [BindProperty]
        public JobItem Item { get; set; }
        
        [BindProperty]
        public WorkComment Comment { get; set; }

        public List<SelectListItem> Contractors { get; set; }

        [BindProperty]
        public UploadFileDto UploadFileDto { get; set; }

        /// <summary>
        /// Never null: when nothing was bound, this yields an empty list, so the upload loop in
        /// OnPostAsync does nothing.
        /// </summary>
        private IEnumerable<IFormFile> Files => UploadFileDto?.Files ??
                                                new List<IFormFile>()
            ;

        public bool Uploaded { get; set; }

        public WorkDetail(IWorkAppService workAppService)
        {
            this.workAppService = workAppService;

            this.Uploaded = false;

            _priorityDic = new Dictionary<string, string>
            {
                { "PLN", "Planned" },
                { "RM", "Routine Maintenance" },
                { "GNL", "General" },
                { "VSC", "Void scope" },
                { "RSC", "Responsive scope" },
                { "URG", "Urgent Health and Safety" },
                { "URS", "Urgent Responsive" },
                { "BIF", "BIF" },
                { "MFF", "MFF" }
            };
        }

        /// <summary>
        /// Only an admin gets the contractor list and may open a blank form. For anyone else,
        /// create is ignored and id is always loaded.
        /// </summary>
        public async Task OnGetAsync(Guid id, string create)
        {
            if (CurrentUser.IsInRole("admin"))
            {
                var contractors = (await workAppService.GetContractorLookupAsync()).Items;
                // The list starts with a placeholder whose value is "0", so a form left on that
                // choice posts "0" rather than a contractor id.
                Contractors = contractors.Select(x => new SelectListItem(x.Name, x.Id.ToString())).Prepend(new SelectListItem("Select Contractor", "0")).ToList();
                // The comparison is exact, so "True" or "1" loads the work named by id instead of
                // a blank one.
                if (create == "true")
                {
                    // New carries a fresh Guid and IsNew = true, which OnPostAsync reads to choose
                    // CreateAsync over UpdateAsync.
                    Work = WorkDetailViewModel.New;
                }
                else
                {
                    var workDto = await workAppService.GetAsync(id);

                    // Map
                    Work = ObjectMapper.Map<WorkDto, WorkDetailViewModel>(workDto);
                    // PriorityDesc comes from the table, not from the mapping: code "URG" shows as
                    // "Urgent Health and Safety". IsNew is set to false so that the next POST
                    // updates.
                    Work.PriorityDesc = _priorityDic[workDto.Priority.Code];
                    Work.IsNew = false;
                }
            }
            else
            {
                var workDto = await workAppService.GetAsync(id);

                // Map
                Work = ObjectMapper.Map<WorkDto, WorkDetailViewModel>(workDto);
                Work.PriorityDesc = _priorityDic[workDto.Priority.Code];
                Work.IsNew = false;
            }
        }

        /// <summary>
        /// Split keeps empty entries and spaces, so "a,,b" gives three ids, one of them empty, and
        /// a null jobIds throws before the service is called. A false result becomes a 400; success
        /// returns a bodyless 204.
        /// </summary>
        public async Task<IActionResult> OnPostAssignAsync(string contractorId, string workId, string jobIds)
        {
            var ids = jobIds.Split(",");
            var result = await workAppService.AssignJobs(contractorId, workId, ids);
            if (! result)
            {
                return new StatusCodeResult(StatusCodes.Status400BadRequest);
            }

            return NoContent();
        }

        public async Task<IActionResult> OnPostAsync()
        {
            // The mapping starts from the whole posted view model. The lines below then add what
            // the model does not carry: the bound Item, the Comment and the uploaded files.
            var workDto = ObjectMapper.Map<WorkDetailViewModel, WorkDto>(Work);
            
            // When several uploads share a file name, only the first is kept. fileNames is
            // evaluated lazily over this same list and is sent back in the file reply.
            var uniqueFiles = Files.DistinctBy(x => x.FileName).ToList();
            var fileNames = uniqueFiles.Select(x => x.FileName);
            // Every file saved by this one post gets the same GroupId.
            var groupId = Guid.NewGuid();

            workDto.Item = Item;
            workDto.Comment = Comment;

            foreach (var file in uniqueFiles)
            {
                // Each file is read fully into memory and sent on as a byte array. The stream is
                // disposed at the end of each pass.
                await using var memoryStream = new MemoryStream();
                await file.CopyToAsync(memoryStream);

                var filename = file.FileName;

                // A name already present in Files is removed first, so the new upload replaces it
                // instead of making Add throw on a duplicate key.
                if (workDto.Files.ContainsKey(filename))
                {
                    workDto.Files.Remove(filename);
                }

                workDto.Files.Add(filename, 
                    new SaveBlobInputDto { Name = filename, Content = memoryStream.ToArray(), GroupId = groupId });
            }

            // Only a new work has its child records built here, each with a fresh DataId and the
            // work's Id as WorkId. An update keeps whatever the mapping brought over.
            if (Work.IsNew)
            {
                workDto.WorkLocation = new WorkLocation()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                    Address = Work.Address,
                    Description = Work.Description
                };

                workDto.WorkDueNext = new WorkDueNext()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                    CompletingDate = Work.CompletingDate
                };

                workDto.WorkContactor = new WorkContactor()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                    Tel = Work.Tel,
                    Type = "WorkContactor"
                };

                workDto.JobItemList = new JobDetail()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                };

                workDto.WorkActualTime = new WorkActualTime()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                    Issued = Work.IssuedActual
                };
                
                // A new work always starts as Issued.
                workDto.WorkStatus = new WorkStatus()
                {
                    DataId = Guid.NewGuid(),
                    WorkId = Work.Id,
                    WorkType = WorkType.Issued
                };

                workDto.WorkContent = Work.Job;
                
                var priorityCode = Work.PriorityCode;
                // The "All" choice is stored as priority "PLN"; any other code is looked up as
                // posted.
                workDto.Priority = await workAppService.FindPriority(priorityCode == "All" ? "PLN" : priorityCode);
                
                // The creation time comes from the server's local clock, not UTC.
                workDto.CreationTime = DateTime.Now;
                // The log starts with one entry whose arguments include workDto.ToString(), taken
                // after the fields above are set, and the current user name upper-cased, or an
                // empty string when there is no name.
                workDto.WorkOperations = [
                    new WorkOperation("Work", "CreateNewWork", "Empty", workDto.ToString(), CurrentUser.UserName?.ToUpper() ?? string.Empty)
                    {
                        DataId = Guid.NewGuid(),
                        WorkId = Work.Id,
                    }
                ];
            }
            
            // Create or Update
            var result = Work.IsNew ? await workAppService.CreateAsync(workDto)
                : await workAppService.UpdateAsync(Work.Id, workDto);


            // "item" and "comment" return the saved record's id, and the comment's creation time
            // in the "u" format; "file" and "image" return the stored file ids with the posted
            // names. Any other Target, null included, falls through to 204.
            switch (workDto.Target)
            {
                case "item":
                    return new JsonResult(new { Id = result.Item?.Id });
                case "comment":
                    var comment = result.Comment;
                    var createdDate = comment?.CreatedDate.ToString("u") ?? string.Empty;
                    return new JsonResult(new { id = comment?.Id, createdDate });
                case "file":
                case "image":
                    return new JsonResult(new { fileIds = result.FileIds, filenames = fileNames });
            }
            
            return NoContent();
        }
        
        public class WorkDetailViewModel
        {
            [HiddenInput]
            public Guid Id { get; set; }
            
            public string OrderId { get; set; }
            public WorkRequester WorkRequester { get; set; }
            public string Target { get; set; }
            public string PriorityDesc { get; set; }
            public string PriorityCode { get; set; }
            public WorkStatus WorkStatus { get; set; }
            
            public WorkDueNext WorkDueNext { get; set; }
            
            public string Job { get; set; }
            public WorkLocation WorkLocation { get; set; }
            public DateTime? CompletingDate { get; set; }
            public DateTime IssuedActual { get; set; }
            public DateTime? AppointmentTime { get; set; }
            public string Address { get; set; }
            public string Description { get; set; }
            
            public string Tel { get; set; }
            public JobDetail JobItemList { get; set; }
            
            public WorkTargetTime WorkTargetTime { get; set; }
            public WorkActualTime WorkActualTime { get; set; }
            
            public bool IsFollowUp { get; set; }
            public string SafetyIssues { get; set; }
            
            // Price
            public decimal TotalPrice { get; set; }
            public decimal? ContractorPrice { get; set; }
            public string PaymentStatus { get; set; }
            
            public bool IsNew { get; set; }

            /// <summary>
            /// A null WorkStatus gives false; only Completed or Cancel count as archived.
            /// </summary>
            public bool IsArchived =>
                WorkStatus?.WorkType is WorkType.Completed or WorkType.Cancel;

            /// <summary>
            /// Each read builds a new instance, so two reads never share an Id.
            /// </summary>
            public static WorkDetailViewModel New => new WorkDetailViewModel() { Id = Guid.NewGuid(), IsNew = true };
            /// <summary>
            /// The collections start empty so the page can enumerate them without null checks;
            /// WorkInvoices has no initializer and stays null until it is set.
            /// </summary>
            public ICollection<WorkComment> WorkComments { get; set; } = new List<WorkComment>();
            
            public ICollection<WorkOperation> WorkOperations { get; set; } = new List<WorkOperation>();
            public ICollection<WorkImage> WorkImages { get; set; } = new List<WorkImage>();
            public ICollection<WorkAttachment> WorkAttachments { get; set; } = new List<WorkAttachment>();
            public IEnumerable<WorkInvoice> WorkInvoices { get; set; }
            public ProgressStatus Status { get; set; }
            public List<string> SubForcePaidWorkList { get; set; } = new List<string>();
            public bool EnableHint { get; set; }
        }
    }

    /// <summary>
    /// Files is init-only and starts as an empty list, which model binding replaces with the posted
    /// files.
    /// </summary>
    public class UploadFileDto
    {
        [Display(Name = "Files")]
        public IEnumerable<IFormFile> Files { get; init; } = new List<IFormFile>();
    }
}
