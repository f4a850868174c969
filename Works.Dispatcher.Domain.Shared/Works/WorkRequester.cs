/*
 * Records who requested a work order, as a WorkRequesterType value plus a free-text description.
 * ToString gives the type name.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkRequester : WorkData
    {
        public WorkRequesterType Name { get; set; }
        public string Description { get; set; }

        public Guid WorkRequesterWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public override string ToString() => Name.ToString();
    }
}
