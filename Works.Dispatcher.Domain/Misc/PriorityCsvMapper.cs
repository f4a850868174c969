/*
 * Maps CSV columns to Priority properties by position, so the column order in the file matters.
 */
using TinyCsvParser.Mapping;
using Works.Dispatcher.Works.Misc;

namespace Works.Dispatcher.Misc;

/// <summary>
/// Priority row: Code, Description.
/// </summary>
public class PriorityCsvMapper : CsvMapping<Priority>
{
    public PriorityCsvMapper()
    {
        MapProperty(0, x => x.Code);
        MapProperty(1, x => x.Description);
    }
}
