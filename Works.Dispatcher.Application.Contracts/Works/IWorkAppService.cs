/*
 * Declares the work service: standard create, read, update, delete and paged list over works, plus
 * lookups, job assignment, file name listing, invoicing and contractor material payment. Every
 * added method returns a task, so callers await it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Volo.Abp.Application.Services;
using Works.Dispatcher.Contractors;
using Works.Dispatcher.Works.Jobs;
using Works.Dispatcher.Works.Misc;

namespace Works.Dispatcher.Works
{
    /// <summary>
    /// Works are keyed by Guid and listed with GetWorkListDto; WorkDto is both the output and the
    /// create and update input.
    /// </summary>
    public interface IWorkAppService : ICrudAppService<WorkDto, Guid, GetWorkListDto, WorkDto>
    {
        Task<ListResultDto<ContractorLookupDto>> GetContractorLookupAsync();

        Task<ListResultDto<CreatorLookupDto>> GetCreatorLookupAsync();

        Task<Priority> FindPriority(string priorityCode);

        /// <summary>
        /// The job type result is nullable, so a code with no match can come back as null;
        /// FindPriority's result is not marked nullable.
        /// </summary>
        Task<JobType?> FindJobType(string typeCode);

        /// <summary>
        /// Each file comes back as its stored name, the work's order id and its ship-to address,
        /// which name the zip.
        /// </summary>
        Task<IEnumerable<(string FileName, string OrderId, string? ShipTo)>> GetFileNames(string workId, string target);

        Task BatchComplete(IEnumerable<Guid> ids);

        Task<bool> AssignJobs(string contractorId, string workId, string[] jobIds);

        Task<IEnumerable<JobTypeItem>> LookupCode(string code);

        /// <summary>
        /// Returns a tuple of exported job codes and an order id for the given work id.
        /// </summary>
        Task<(IEnumerable<ExportedJobCode> jobTypeCodes, string orderId)> GetNonImportedJobs(string workId);
        Task<IEnumerable<(string FileName, string OrderId, string? ShipTo)>> GetFileNamesByGroupKey(string workId,
            string groupKey);

        Task<WorkInvoiceDto?> GetInvoiceAsync(Guid id);

        Task<PagedResultDto<WorkInvoiceDto>> GetWorkInvoiceListAsync(GetWorkInvoiceListDto input);

        Task<ICollection<JobItem>> FindJobs(IEnumerable<Guid> jobIds);

        /// <summary>
        /// Two overloads: this one builds a BatchInvoiceDto from many work invoice ids, and the one
        /// taking a single Guid returns a BatchInvoice.
        /// </summary>
        Task<BatchInvoiceDto> GetBatchInvoiceAsync(IEnumerable<Guid> workInvoiceIds);
        Task<BatchInvoice> GetBatchInvoiceAsync(Guid id);
        Task<ICollection<WorkInvoiceDto>> FindWorkInvoiceDtos(List<Guid> workInvoiceIds);
        Task BatchPaidByWorkId(IEnumerable<string> ids);
        /// <summary>
        /// The tuple carries the ids of the materials paid with the batch together with the work
        /// invoice ids that are bound to the batch of the given id.
        /// </summary>
        Task PayWorkInvoices(Guid id,
            (List<Guid> materialIds,
                IEnumerable<Guid> workInvoiceIds) info);

        Task<ContractorMaterialsDto?> GetMaterialDetailAsync(Guid contractorId);
        Task<bool> SaveContractorMaterials(IEnumerable<ContractorMaterialDto> dtos);

        /// <summary>
        /// Returns three lists together in one tuple: successful, failed and force-paid results.
        /// </summary>
        Task<(ICollection<PaymentResult> successList, ICollection<PaymentResult> failedList,
            ICollection<ForcePaidResult> forcePaidList)> GeneratePaymentList(List<Payment> payments);
        Task<ICollection<ContractorMaterialDto>> FindUnpaidContractorMaterials(string contractorName);
        Task PayMaterials(IEnumerable<Guid> materialIds);
        Task<ICollection<ContractorMaterialDto>> FindPaidContractorMaterials(
            IEnumerable<Guid> materialIds);
    }
}
