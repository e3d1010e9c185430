/*
 * Collects log entries in a growing list whose slots are reused. Add copies each entry into the
 * next slot and creates a new slot only when the list is full, while Clear just resets the count.
 * The indexer and Add take a lock on the entry list. Each entry carries a source identifier, a
 * class from a bit-flag enum, a time, a code, info and text, and formats itself for display.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RemoteInstruments
{
    public class EventLog
    {
        public const string ClassName = "Event log";

        public static readonly ArgumentOutOfRangeException BoundsException =
            new ArgumentOutOfRangeException("Event log: entry index is out of bounds.");

        bool m_ignoreDetails;
        int m_entryCount;
        readonly List<Entry> m_entries = new List<Entry>();

        public void Clear()
        {
            // Slots past the count stay allocated and are overwritten by later Adds, so an Entry
            // obtained from the indexer before Clear can change its contents.
            m_entryCount = 0;
        }

        public bool IgnoreDetails
        {
            get
            {
                return m_ignoreDetails;
            }
            // Turning the flag off after it was on clears the whole log.
            set
            {
                lock (m_entries)
                {
                    if (!value && m_ignoreDetails)
                        Clear();
                    m_ignoreDetails = value;
                }
            }
        }

        public int EntryCount { get { return m_entryCount; } }

        public Entry this[int index]
        {
            get
            {
                lock (m_entries)
                {
                    // Only the upper bound is checked here; a negative index fails inside List
                    // with its own ArgumentOutOfRangeException.
                    if (index >= m_entryCount)
                        throw BoundsException;
                    // Returns the stored slot itself, not a copy.
                    return m_entries[index];
                }
            }
        }

        public void Add(Entry entry)
        {
            lock (m_entries)
            {
                // The list grows by at most one slot per Add, so slot count and entry count stay
                // in step until Clear lowers the count.
                if (m_entryCount >= m_entries.Count)
                    m_entries.Add(new Entry());
                entry.CopyTo(m_entries[m_entryCount]);
                m_entryCount++;
                // Any entry other than a Detail turns IgnoreDetails off without clearing the log.
                if (entry.Class != ExceptionClass.Detail)
                    m_ignoreDetails = false;
            }
        }

        /// <summary>
        /// Each entry goes through Add, so this log gets its own copies, and its IgnoreDetails may
        /// switch off.
        /// </summary>
        public void Append(EventLog log)
        {
            for (int i = 0; i < log.EntryCount; i++)
            {
                Add(log.m_entries[i]);
            }
        }

        #region ExceptionClass

        /// <summary>
        /// Each value is a single bit, so classes can be combined into a mask.
        /// </summary>
        public enum ExceptionClass
        {
            // When adding new values, keep the bits clear!
            // This type is used as a bit mask.
            Failure = 1,
            Malfunction = 2,
            Exception = 4,
            Incident = 8,
            ProcessInfo = 16,
            Detail = 32,
            Audit = 64
        }

        #endregion

        public class Entry
        {
            #region Internal attributes

            /// Serial number and name of the source.
            DeviceIdentifier m_source;
            /// Exception class (failure, exception, info).
            ExceptionClass m_class = ExceptionClass.Detail;
            /// Date and time when the exception occurred.
            DateTime m_dateTime;
            /// Code of the exception.
            int m_code;
            /// Exception specific info.
            uint m_info;
            /// Text description of the exception.
            string m_description;

            #endregion

            public Entry() {
            }

            /// <summary>
            /// The time comes from CalcTime, which adds the seconds to the given date; the other
            /// fields go through the four-argument constructor.
            /// </summary>
            public Entry(DeviceIdentifier source, byte day, byte month, ushort year, uint seconds, ushort code, ushort info, string description)
                : this(source, (int)code, info, description)
            {
                m_dateTime = CalcTime(day, month, year, seconds);
            }

            public Entry(DeviceIdentifier source, int code, uint info, string description)
            {
                m_source = source;
                m_dateTime = DateTime.Now;
                m_code = code;
                m_info = info;
                m_description = description;
            }

            public Entry(DeviceIdentifier source, DateTime time, int code, uint info, string description)
            {
                m_source = source;
                m_dateTime = time;
                m_code = code;
                m_info = info;
                m_description = description;
            }

            public DeviceIdentifier Source { get { return m_source; } }

            public ExceptionClass Class
            {
                get
                {
                    return m_class;
                }
                set
                {
                    m_class = value;
                }
            }

            public DateTime DateAndTime { get { return m_dateTime; } }

            /// <summary>
            /// Adds the seconds to midnight of the given date at 10000000 ticks per second, so 3661
            /// seconds gives 01:01:01. An invalid date, such as day 0, returns the default DateTime
            /// instead of throwing.
            /// </summary>
            public static DateTime CalcTime(byte day, byte month, ushort year, uint seconds)
            {
                try
                {
                    return new DateTime(year, month, day) + new TimeSpan((long)seconds * 10000000);
                }
                catch (ArgumentOutOfRangeException)
                { }
                catch (ArgumentException)
                { }
                return new DateTime();
            }

            public int Code { get { return m_code; } }

            public uint Info { get { return m_info; } }

            public string Description
            {
                get
                {
                    return m_description;
                }
                set
                {
                    m_description = value;
                }
            }

            /// <summary>
            /// Copies field by field; the DeviceIdentifier is shared by reference, not duplicated.
            /// </summary>
            public void CopyTo(Entry dest)
            {
                dest.m_source = m_source;
                dest.m_class = m_class;
                dest.m_dateTime = m_dateTime;
                dest.m_code = m_code;
                dest.m_info = m_info;
                dest.m_description = m_description;
            }

            public override string ToString()
            {
                string timeString = "--.--.---- --:--:--";
                // Times before a fixed cutoff, including the default DateTime from a failed
                // CalcTime, print as dashes.
                if (m_dateTime >= new DateTime(2009, 4, 1))
                    timeString = TimeToString();
                string desc = string.IsNullOrEmpty(m_description) ? "(no description)" : m_description;
                // Code and info print in hex, so DefaultException shows as ffff.
                return timeString + " " + m_source.SerialNumber + " " + m_source.Name +
                  ": " + desc + " ( " + m_code.ToString("x") + ":" + m_info.ToString("x") +
                  ", " + m_class.ToString() + " ) ";
            }

            public string TimeToString()
            {
                return m_dateTime.ToString("dd.MM.yyyy ") + m_dateTime.ToString("HH:mm:ss");
            }
        }
    }
}
