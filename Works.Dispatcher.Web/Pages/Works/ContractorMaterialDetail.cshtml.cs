/*
 * Loads one contractor's material details for a Razor page by id, through the work app service,
 * and maps them into a nested view model that the page renders. A GET request passes the id to a
 * private lookup, which fills MaterialDetail only when the service returns a result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Localization;
using Microsoft.AspNetCore.Mvc.RazorPages;
using Microsoft.AspNetCore.Mvc.Rendering;
using Volo.Abp.Application.Dtos;
using Volo.Abp.AspNetCore.Mvc.UI.RazorPages;
using Volo.Abp.ObjectMapping;
using Volo.Abp.Users;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Localization;
using Works.Dispatcher.Works;

namespace Works.Dispatcher.Web.Pages.Works
{
    public class ContractorMaterialDetail(IWorkAppService workAppService) : AbpPageModel
    {
        /// <summary>
        /// Stays null when the service finds nothing, so the page must handle a missing detail.
        /// </summary>
        public ContractorMaterialDetailsViewModel MaterialDetail;

        public async Task OnGetAsync(Guid id, string create)
        {
            await FindByIdAsync(id);
        }

        public class ContractorMaterialDetailsViewModel
        {
            public Guid ContractorId { get; set; }
            public string Contractor { get; set; }
            public decimal Price { get; set; }
            public string PriceStr { get; set; }
            public List<ContractorMaterialDto> Materials { get; set; } = [];
            public bool IsNew{ get; set; } = false;
            /// <summary>
            /// Gives a fresh instance with an empty Materials list and IsNew set to true.
            /// </summary>
            public static ContractorMaterialDetailsViewModel New => new () { IsNew = true};

            public List<string> MaterialInfo { get; set; }
        }

        private async Task FindByIdAsync(Guid id)
        {
            var materials = await workAppService.GetMaterialDetailAsync(id);
            if (materials != null)
            {
                // The object mapper copies the properties of the same name.
                MaterialDetail = ObjectMapper.Map<ContractorMaterialsDto, ContractorMaterialDetailsViewModel>(materials);
                // Set after mapping so a loaded record is marked as existing, whatever the mapping
                // copied.
                MaterialDetail.IsNew = false;
            }
        }
    }
}
