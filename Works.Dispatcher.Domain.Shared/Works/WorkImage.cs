/*
 * Image tied to a work item. FromData copies only the file name into a new instance.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkImage : WorkFile
    {
        public Guid WorkImageWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public static WorkImage FromData(WorkImage data) => new()
        {
            FileName = data.FileName,
        };
    }
}
