using System.ComponentModel.DataAnnotations;
using TinyCsvParser.Mapping;

namespace Works.Dispatcher.Works.Jobs;

/// <summary>
/// Plain record of a job type's code, year, version, descriptions, unit and two prices, with Code
/// marked as the key.
/// </summary>
public class JobTypeUpdator
{
    [Key]public string Code { get ; set ; }

    public int Year { get ; set ; }

    public int Version { get ; set ; }

    public string ShortDescription { get ; set ; }
    public string LongDescription { get ; set ; }

    public string Uom { get ; set ; }

    /// <summary>
    /// Both prices are held as text, so no number parsing or rounding happens in this type.
    /// </summary>
    public string SPTInclGSTWithMargin { get ; set ; }


    public string BasePriceInclGST { get ; set ; }


}
