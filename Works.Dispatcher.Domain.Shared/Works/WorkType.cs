using TinyCsvParser.TypeConverter;
using TinyCsvParser;

namespace Works.Dispatcher.Works
{
    /// <summary>
    /// Lists the states a work item can take, each pinned to an explicit number from 0 to 14.
    /// </summary>
    public enum WorkType
    {
        Issued = 0,
        Onsite = 1,
        Completed = 2,
        AppointmentMade = 3,
        Claimed = 4,
        VOAdded = 5,
        VOApproved = 6,
        VORejected = 7,
        VOSent = 8,
        Finalized = 9,
        Paid = 10,
        ContractorCompleted = 11,
        /// <summary>
        /// Because the values are fixed, an int always converts to the same member, and renumbering
        /// would change what existing numbers mean.
        /// </summary>
        Cancel = 12,
        DAYWORK = 13,
        APROVEDWORKS = 14
    }

}
