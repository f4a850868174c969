/*
 * Text comment on a work item. FromData builds a new comment carrying only the source's text, not
 * its id, author or date.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkComment : WorkData
    {
        public Guid WorkCommentWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        public string? Comment { get; set; }

        public static WorkComment FromData(WorkComment data) => new()
        {
            Comment = data.Comment,
        };
    }
}
