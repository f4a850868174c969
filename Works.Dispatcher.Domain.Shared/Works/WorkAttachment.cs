/*
 * File attached to a work item. FromData copies only the file name into a new instance and leaves
 * the id at its default.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkAttachment : WorkFile
    {
        public Guid WorkAttachmentWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public static WorkAttachment FromData(WorkAttachment data) => new()
        {
            FileName = data.FileName,
        };
    }
}
