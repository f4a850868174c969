/*
 * Holds single contractor material records and a per-contractor group of them. The group works out
 * its contractor name, total price and display strings from its Materials list each time they are
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core.CustomTypeProviders;

namespace Works.Dispatcher.Contractors;

[DynamicLinqType]
public class ContractorMaterialDto
{   
    public Guid Id { get; set; }
    public string Description { get; set; }
    public string Contractor { get; set; }
    public string Creator { get; set; }
    public Guid ContractorId { get; set; }
    public decimal Price { get; set; }
    public bool IsPaid { get; set; }
    public DateTime DateTime { get; set; }
    public File.SaveBlobInputDto? File { get; set; }
    public string? FileName { get; set; }
    public Guid FileId { get; set; }
}

public class ContractorMaterialsDto
{
    public Guid ContractorId { get; set; }
    public string Contractor => Materials?.FirstOrDefault()?.Contractor ?? string.Empty;
    /// <summary>
    /// An empty list sums to 0, so Price is null only when Materials is set to null, and then
    /// PriceStr is empty. Otherwise PriceStr formats the total, so 12.5 becomes "12.50".
    /// </summary>
    public decimal? Price => Materials?.Sum(x => x.Price);
    public string PriceStr => Price?.ToString("0.00") ?? string.Empty;
    public List<string> MaterialInfo => new List<string>
    {
        Contractor, ContractorId.ToString()
    };
    public List<ContractorMaterialDto> Materials { get; set; } = new();
}
