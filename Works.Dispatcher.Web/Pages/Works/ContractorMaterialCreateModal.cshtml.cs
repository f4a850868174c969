/*
 * Saves a batch of contractor materials posted from a modal. Their details arrive as a JSON list,
 * with any attachments sent as separate form files. Each file is linked to a material by file name
 * and carried inline as a blob with a fresh GUID. The whole mapped list is then passed to the work
 * service, and its result is returned as JSON.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Volo.Abp.AspNetCore.Mvc.UI.Bootstrap.TagHelpers.Form;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.File;
using Works.Dispatcher.Works;

namespace Works.Dispatcher.Web.Pages.Works;

public class ContractorMaterialCreateModal : AbpPageModel
{
    private readonly IWorkAppService workAppService;

    public ContractorMaterialCreateModal(IWorkAppService workAppService)
    {
        this.workAppService = workAppService;
    }

    public Guid Id { get; set; }

    public ContractorMaterialCreationDto Material { get; set; }

    public void OnGet([FromQuery] Guid id)
    {
        // Id comes only from the query string on GET and is not read by the POST handler.
        this.Id = id;
    }

    public async Task<IActionResult> OnPostAsync(string materialsInfo, IEnumerable<IFormFile> files)
    {
        var modelMaterials = JsonConvert.DeserializeObject<List<ContractorMaterialCreationDto>>(materialsInfo);
        var materials = ObjectMapper.Map<List<ContractorMaterialCreationDto>, List<ContractorMaterialDto>>(modelMaterials);
        // Files with the same name are reduced to the first one, because materials are matched to
        // files by name alone.
        var dedupFiles = files.DistinctBy(file => file.FileName).ToList();

        foreach (var file in dedupFiles) {
            var fileName = file.FileName;
            using var memoryStream = new MemoryStream();
            await file.CopyToAsync(memoryStream);

            var fileId = Guid.NewGuid();
            // Only the first material with this file name gets the file. Files whose name matches
            // no material are read but then dropped, and materials with no matching file are saved
            // with no file set.
            var material = materials.FirstOrDefault(x => x.FileName == fileName);

            if (material != null)
            {
                // The same new GUID is used as both the blob's GroupId and the material's FileId,
                // which links the material to its stored file.
                material.File = new SaveBlobInputDto
                {
                    Content = memoryStream.ToArray(),
                    Name = fileName,
                    GroupId = fileId
                };
                material.FileId = fileId;
            }
        }

        var result = await workAppService.SaveContractorMaterials(materials);
        return new JsonResult(result);
    }

    public class ContractorMaterialCreationDto
    {
        public Guid ContractorId { get; init; }

        [Required]
        public decimal Price { get; init; }

        [TextArea(Rows = 4)]
        [StringLength(2000)]
        public string Description { get; init; } = string.Empty;

        public string FileName { get; init; }

        [DataType(DataType.Date)]
        public DateTime? DateTime { get; set; } = System.DateTime.Now;
    }
}
