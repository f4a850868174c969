/*
 * Priced job line whose client and contractor prices are the quantity times the linked JobType's
 * rate, rounded to two decimals. It also carries assignment, confirmation, invoice and location
 * fields. JobItemTemplate is an unmapped import shape that FromTemplate turns into a new item.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Works.Dispatcher.Works.Jobs
{
    public class JobItem : JobData
    {
        public JobType Type { get; set; }

        public string Source { get; set; } = string.Empty;

        public bool IsOriginal { get; set; }

        public string TypeCode { get; set; }

        public decimal Quantity { get; set; }

        public string Content { get; set; }

        public string Note { get; set; }

        /// <summary>
        /// With no Type the price is zero. Otherwise rounding is half-to-even: quantity 2.5 at rate
        /// 10.333 gives 25.8325, which becomes 25.83, and 0.125 would become 0.12.
        /// </summary>
        public decimal Price => decimal.Round(Quantity * (Type?.Price ?? decimal.Zero), 2);

        public string? Contractor { get; set; }
        public Guid? ContractorId { get; set; }

        public decimal ContractorPrice => decimal.Round(Quantity * (Type?.ContractorPrice ?? decimal.Zero), 2);

        public bool IsConfirmed { get; set; }

        public JobLocation? JobLocation { get; set; }

        /// <summary>
        /// Assignment is inferred from a non-null contractor name, not from ContractorId.
        /// </summary>
        public bool IsAssigned => Contractor != null;

        public bool IsCreatedByContractor { get; set; }

        public DateTime FinalisedDate { get; set; }

        public string WorkOrderId { get; set; }

        public string Location { get; set; }

        public string InvoiceNumber { get; set; }

        public Guid? InvoiceId { get; set; }

        /// <summary>
        /// A null template yields empty strings, zero quantity and a null location. Both the item
        /// and its new JobLocation get fresh ids, and Source is marked "Imported".
        /// </summary>
        public static JobItem FromTemplate(JobItemTemplate template) => new()
        {
            TypeCode = template?.TypeCode ?? string.Empty,
            Quantity = template?.Quantity ?? decimal.Zero,
            Content = template?.Content ?? string.Empty,
            JobLocation = new JobLocation { Location = template?.Location, DataId = Guid.NewGuid() },
            DataId = Guid.NewGuid(),
            Source = "Imported"
        };

        public override string? ToString() =>
            $"Code: {TypeCode}, Qty: {Quantity}, Content: {Content}, Location: {JobLocation?.Location}";
    }

    [NotMapped]
    public class JobItemTemplate
    {
        public string TypeCode { get; set; }
        public decimal Quantity { get; set; }
        public string Content { get; set; }
        public Location Location { get; set; }
    }
}
