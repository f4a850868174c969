/*
 * Contact tagged as a handler. Type always reads "WorkHandler" and ignores writes, so a stored or
 * bound value cannot change the tag. WorkId is also exposed under its own name.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkHandler : Contact
    {
        public WorkHandler(Contact contact) : base(contact)
        {
        }

        public WorkHandler()
        {
        }

        public override string Type
        {
            get => nameof(WorkHandler);
            set
            {
            }
        }

        public Guid WorkHandlerWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }
    }
}
