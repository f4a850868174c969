/*
 * Change-log entry for a work order. It records the target, the operation, and the before and
 * after values, with the author's name and the time.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkOperation : WorkData
    {
        public string Target { get; set; }
        public string Operation { get; set; }
        public string Before { get; set; }
        public string After { get; set; }

        public Guid WorkOperationWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }

        /// <summary>
        /// Copies the source including its id, author and time. The constructor's placeholder
        /// strings, fresh id and current time are overwritten because the object initializer runs
        /// after the constructor.
        /// </summary>
        public static WorkOperation FromData(WorkOperation data) => new(string.Empty, string.Empty, string.Empty,
            string.Empty, string.Empty)
        {
            Target = data.Target,
            Operation = data.Operation,
            Before = data.Before,
            After = data.After,
            DataId = data.DataId,
            CreatorName = data.CreatorName,
            CreatedDate = data.CreatedDate,
        };

        public WorkOperation(string target, string operation, string before, string after, string creatorName)
        {
            Target = target;
            Operation = operation;
            Before = before;
            After = after;
            // Every newly constructed entry gets a new id and the local current time.
            DataId = Guid.NewGuid();
            CreatedDate = DateTime.Now;
            CreatorName = creatorName;
        }
    }
}
