using TinyCsvParser.Mapping;
using Works.Dispatcher.Works.Jobs;

namespace Works.Dispatcher.Job;

/// <summary>
/// Price-list row in JobTypeUpdator's column order: Code, Year, Version, ShortDescription,
/// LongDescription, Uom, SPTInclGSTWithMargin, BasePriceInclGST.
/// </summary>
public class JobTypeCsvMapper : CsvMapping<JobType>
{
    public JobTypeCsvMapper()
    {
        MapProperty(0, x => x.Code);
        MapProperty(1, x => x.Year);
        MapProperty(2, x => x.Version);
        MapProperty(3, x => x.ShortDescription);
        MapProperty(4, x => x.LongDescription);
        MapProperty(5, x => x.Uom);
        MapProperty(6, x => x.SPTInclGSTWithMargin);
        MapProperty(7, x => x.BasePriceInclGST);
    }
}
