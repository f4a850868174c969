/*
 * Job record wrapping an optional Location enum value. It compares records by that value and
 * renders the value as readable text.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace Works.Dispatcher.Works.Jobs
{
    public class JobLocation : JobData
    {
        public Location? Location { get; set; }

        public override bool Equals(object? obj)
        {
            if (obj is JobLocation location)
                return Equals(location);

            return false;
        }

        private bool Equals(JobLocation other)
        {
            // Equality uses only the Location value, not the Id. Two records with no location
            // compare equal.
            return Location.Equals(other.Location);
        }

        [NotMapped]
        public string HumanizedLocation
        {
            get
            {
                // Null and SelectLocation give empty text, and Unit gives "Unit" directly, so
                // these skip the space insertion below.
                switch (Location)
                {
                    case null:
                    case global::Works.Dispatcher.Works.Jobs.Location.SelectLocation:
                        return string.Empty;
                    case global::Works.Dispatcher.Works.Jobs.Location.Unit:
                        return "Unit";
                }

                // The listed values get a space between words. Any other value falls back to its
                // enum name.
                var humanized = Location switch
                {
                    global::Works.Dispatcher.Works.Jobs.Location.AncillaryBuild1 => "Ancillary Build1",
                    global::Works.Dispatcher.Works.Jobs.Location.BuildingEnvelope1 => "Building Envelope1",
                    global::Works.Dispatcher.Works.Jobs.Location.CommonAreas1 => "Common Areas1",
                    global::Works.Dispatcher.Works.Jobs.Location.VariableLocation1 => "Variable Location1",
                    global::Works.Dispatcher.Works.Jobs.Location.PropertyExterior1 => "Property Exterior1",
                    global::Works.Dispatcher.Works.Jobs.Location.EntryHallway1 => "Entry Hallway1",
                    global::Works.Dispatcher.Works.Jobs.Location.EntryHallway2 => "Entry Hallway2",
                    global::Works.Dispatcher.Works.Jobs.Location.EntryHallway3 => "Entry Hallway3",
                    _ => Location.ToString()
                };

                // Inserts a space before the last character, so "Entry Hallway2" becomes "Entry
                // Hallway 2". For a fallback enum name, the space also lands before its final
                // character, whatever that character is.
                return humanized.Insert(humanized.Length - 1, " ");
            }
        }
    }
}
