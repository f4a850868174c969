/*
 * Holds a fixed contractor marker string, returned by a static getter.
 */
namespace Works.Dispatcher.Contractor
{
    public class ContractorStrs
    {

        public static string ContractorStr { get => "@CONTRACTOR"; }



    }
}
