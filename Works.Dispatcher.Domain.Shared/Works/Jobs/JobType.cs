/*
 * Priced job code for a given year and version. Its client and contractor prices are parsed from
 * text that includes the unit of measure.
 */
using System;

namespace Works.Dispatcher.Works.Jobs
{
    public class JobType : JobData
    {
        public string Code { get; set; }
        public int Year { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Takes the first three characters of Code, so a Code shorter than three characters
        /// throws.
        /// </summary>
        public string RootCode => Code.Substring(0, 3);
        public string ShortDescription { get; set; }
        public string LongDescription { get; set; }
        public string Uom { get; set; }
        public string SPTInclGSTWithMargin { get; set; }
        public string BasePriceInclGST { get; set; }
        /// <summary>
        /// Strips the Uom text before parsing with the current culture. For example, "12.50/m" with
        /// Uom "/m" gives 12.50.
        /// </summary>
        public decimal ContractorPrice => decimal.Parse(BasePriceInclGST.Replace(Uom, ""));
        public decimal Price => decimal.Parse(SPTInclGSTWithMargin.Replace(Uom, ""));

        public static JobType Empty => null;

        public override bool Equals(object? obj)
        {
            if (obj is JobType type)
                return Equals(type);

            return false;
        }

        private bool Equals(JobType other)
        {
            // Identity is Code plus Year; Version and the prices are ignored.
            return Code.Equals(other.Code) && Year == other.Year;
        }
    }
}
