/*
 * Contact tagged as a contractor. Type always reads "WorkContactor" and ignores writes, so a
 * stored or bound value cannot change the tag. WorkId is also exposed under its own name.
 */
using System;

namespace Works.Dispatcher.Works
{
    public class WorkContactor : Contact
    {
        public WorkContactor(Contact contact) : base(contact)
        {
        }

        public WorkContactor()
        {
        }

        public override string Type
        {
            get => nameof(WorkContactor);
            set
            {
            }
        }

        public Guid WorkContactorWorkId
        {
            get => WorkId;
            set => WorkId = value;
        }
    }
}
