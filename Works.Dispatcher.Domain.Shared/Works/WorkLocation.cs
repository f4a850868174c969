/*
 * Address record for a work order, with a link and a description.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkLocation : WorkData
    {
        public Guid WorkLocationWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public string Address { get; set; } = string.Empty;

        public string Link { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;

        public override bool Equals(object? obj)
        {
            if (obj is WorkLocation location)
                return Equals(location);

            return false;
        }

        private bool Equals(WorkLocation other)
        {
            // Equality uses Address alone, compared exactly and case-sensitively, so two records
            // for the same address match regardless of link or description.
            return Address.Equals(other.Address);
        }
    }
}
