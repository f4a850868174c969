/*
 * Next due dates for a work order: a required attending date and an optional completing date.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkDueNext : WorkData
    {
        public DateTime AttendingDate { get; set; }

        public DateTime? CompletingDate { get; set; }

        public Guid WorkDueNextWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }
    }
}
