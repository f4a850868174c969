/*
 * Actual timing record for a work order, exposing WorkId under its own name.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkActualTime : WorkTimeData
    {
        public Guid WorkActualTimeWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }
    }
}
