/*
 * Enumerates the kinds of party that request work, numbered from zero.
 */
namespace Works.Dispatcher.Works
{
    public enum WorkRequesterType
    {
        SpotlessProgrammed = 0,
        Jalrovik = 1,
        SYRIRIA = 2,
        Other = 3,
        
       
    }
}
