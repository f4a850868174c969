/*
 * Target timing record for a work order, exposing WorkId under its own name.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkTargetTime : WorkTimeData
    {
        public Guid WorkTargetTimeWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }
    }
}
