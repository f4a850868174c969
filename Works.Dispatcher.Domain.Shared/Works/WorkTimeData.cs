/*
 * Base for work-order timing records. It holds fourteen lifecycle timestamps, each kept in a
 * nullable field and read back as a plain DateTime. It also offers a helper that formats a date
 * for display.
 */
using System;
using System.Globalization;

namespace Works.Dispatcher.Works
{
    public class WorkTimeData : WorkData
    {
        /// <summary>
        /// These fields stay null until set. The getters turn both null and DateTime.MinValue into
        /// default(DateTime).
        /// </summary>
        private DateTime? _raised;
        private DateTime? _issued;
        private DateTime? _schedStart;
        private DateTime? _estStart;
        private DateTime? _startAfter;
        private DateTime? _onSite;
        private DateTime? _estOnSite;
        private DateTime? _schedEnd;
        private DateTime? _estEnd;
        private DateTime? _completion;
        private DateTime? _claimed;
        private DateTime? _finalise;
        private DateTime? _followUp;
        private DateTime? _cancelled;

        /// <summary>
        /// Every setter stores the value as given; all reads go through ValueOrDefault.
        /// </summary>
        public DateTime Raised
        {
            get => ValueOrDefault(_raised);
            set => _raised = value;
        }

        public DateTime Issued
        {
            get => ValueOrDefault(_issued);
            set => _issued = value;
        }

        public DateTime SchedStart
        {
            get => ValueOrDefault(_schedStart);
            set => _schedStart = value;
        }

        public DateTime EstStart
        {
            get => ValueOrDefault(_estStart);
            set => _estStart = value;
        }

        public DateTime StartAfter
        {
            get => ValueOrDefault(_startAfter);
            set => _startAfter = value;
        }

        public DateTime OnSite
        {
            get => ValueOrDefault(_onSite);
            set => _onSite = value;
        }

        public DateTime EstOnSite
        {
            get => ValueOrDefault(_estOnSite);
            set => _estOnSite = value;
        }

        public DateTime SchedEnd
        {
            get => ValueOrDefault(_schedEnd);
            set => _schedEnd = value;
        }

        public DateTime EstEnd
        {
            get => ValueOrDefault(_estEnd);
            set => _estEnd = value;
        }

        public DateTime Completion
        {
            get => ValueOrDefault(_completion);
            set => _completion = value;
        }

        public DateTime Claimed
        {
            get => ValueOrDefault(_claimed);
            set => _claimed = value;
        }

        public DateTime Finalise
        {
            get => ValueOrDefault(_finalise);
            set => _finalise = value;
        }

        public DateTime FollowUp
        {
            get => ValueOrDefault(_followUp);
            set => _followUp = value;
        }

        public DateTime Cancelled
        {
            get => ValueOrDefault(_cancelled);
            set => _cancelled = value;
        }

        /// <summary>
        /// The lifted comparison null &gt; MinValue is false, so both null and MinValue return
        /// default, which equals DateTime.MinValue. Any later value is returned unchanged.
        /// </summary>
        private static DateTime ValueOrDefault(DateTime? source) => source > DateTime.MinValue ? source.Value : default;

        /// <summary>
        /// Uses the same unset rule, but an unset date yields an empty string. A set date shows as
        /// a two-digit day, an abbreviated month and a four-digit year. The format uses the en-NZ
        /// culture with user overrides ignored.
        /// </summary>
        public static string GetDateTimeString(DateTime? source) =>
            source > DateTime.MinValue ? source.Value.ToString("dd MMM yyyy", new CultureInfo("en-NZ", false)) : string.Empty;
    }
}
