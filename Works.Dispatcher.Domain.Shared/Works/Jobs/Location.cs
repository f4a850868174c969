/*
 * Declares the location values as one enum, numbered implicitly from zero in declaration order.
 */
namespace Works.Dispatcher.Works.Jobs
{
    /// <summary>
    /// Numbers follow position, e.g. Bathroom1 is 9, so adding a member anywhere but the end
    /// renumbers every member after it.
    /// </summary>
    public enum Location
    {
        /// <summary>
        /// Being zero, SelectLocation is what an unset Location holds.
        /// </summary>
        SelectLocation,
        Bedroom1,
        Bedroom2,
        Bedroom3,
        Bedroom4,
        Bedroom5,
        Bedroom6,
        Bedroom7,
        Bedroom8,
        Bathroom1,
        Bathroom2,
        Bathroom3,
        Bathroom4,
        Unit,
        AncillaryBuild1,
        BuildingEnvelope1,
        CommonAreas1,
        VariableLocation1,
        PropertyExterior1,
        Laundry1,
        Laundry2,
        Living1,
        Living2,
        Living3,
        Kitchen1,
        Kitchen2,
        Toilet1,
        Toilet2,
        Toilet3,
        EntryHallway1,
        EntryHallway2,
        EntryHallway3,
        Dining1,
        Dining2,
        Dining3,
        Staircase1,
        Staircase2,

    }



}
