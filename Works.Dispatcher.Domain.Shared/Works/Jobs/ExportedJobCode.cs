/*
 * Plain row of a job code, quantity, location and note, with no behaviour of its own.
 */
namespace Works.Dispatcher.Works.Jobs
{
    public class ExportedJobCode
    {
        public string Code { get; set; }

        public decimal Quantity { get; set; }

        public string Location { get; set; }

        public string Note { get; set; }
    }
}
