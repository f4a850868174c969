/*
 * Flat snapshot of a JobType's code, descriptions and prices, with the prices parsed once when the
 * snapshot is built.
 */
namespace Works.Dispatcher.Works.Jobs
{
    public class JobTypeItem
    {
        public JobTypeItem(JobType jobType)
        {
            Code = jobType.Code;
            ShortDescription = jobType.ShortDescription;
            LongDescription = jobType.LongDescription;
            // Reading these JobType properties parses the price strings, so a malformed price
            // makes construction throw.
            ContractorPrice = jobType.ContractorPrice;
            Price = jobType.Price;
        }

        public string Code { get; set; }
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public decimal ContractorPrice { get; set; }
        public decimal Price { get; set; }
    }
}
