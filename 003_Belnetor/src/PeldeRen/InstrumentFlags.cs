/*
 * Keeps one on/off value for each InstrumentFlag member, all off at construction, and notifies
 * listeners when a value actually changes. EnableFlag raises FlagChanged for a single flag.
 * IgnoreAll combines the pusher, sealer and clutch ignore flags and also raises IgnoreAllChanged.
 * GetFlags and SetFlags exchange all values as a positional array, and SetFlags raises no events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace PeldeRen
{
    public class InstrumentFlags
    {
        private Dictionary<InstrumentFlag, bool> flags = new Dictionary<InstrumentFlag, bool>();

        public delegate void FlagEventHandler(InstrumentFlag flag, bool enabled);
        public event FlagEventHandler FlagChanged;

        public event EventHandler IgnoreAllChanged;

        public InstrumentFlags()
        {
            foreach (InstrumentFlag f in Enum.GetValues(typeof(InstrumentFlag)))
            {
                flags.Add(f, false);
            }
        }

        public bool[] GetFlags()
        {
            return flags.Values.ToArray();
        }

        /// <summary>
        /// Position i is paired with the i-th key in the current dictionary enumeration, the same
        /// order GetFlags uses, so an array from GetFlags round-trips. A wrong length throws before
        /// anything changes.
        /// </summary>
        public void SetFlags(bool[] newFlags)
        {
            if (newFlags.Length != flags.Count)
            {
                throw new ApplicationException("Illegal number of flags.");
            }

            Dictionary<InstrumentFlag, bool> newFs = new Dictionary<InstrumentFlag, bool>();

            for (int i = 0; i < newFlags.Length; i++)
            {
                newFs.Add(flags.Keys.ElementAt(i), newFlags[i]);
            }

            this.flags = newFs;
        }

        public void EnableFlag(InstrumentFlag flag, bool enable)
        {
            // The old value is compared before the new one is stored, so handlers fire only on a
            // real change and see the new value.
            bool valChanged = enable != flags[flag];

            this.flags[flag] = enable;

            if (valChanged) InvokeFlagChanged(flag, enable);   
        }

        public bool IsFlagEnabled(InstrumentFlag flag)
        {
            return this.flags[flag];
        }

        public bool IgnoreAll
        {
            get { return this.IsFlagEnabled(InstrumentFlag.IgnorePusher) && this.IsFlagEnabled(InstrumentFlag.IgnoreSealer) && this.IsFlagEnabled(InstrumentFlag.IgnoreClutch); }
            set {
                // Captured before the writes. For example, with pusher and sealer on and clutch
                // off, setting true raises FlagChanged for the clutch only, plus IgnoreAllChanged.
                // Setting false instead raises FlagChanged twice and no IgnoreAllChanged.
                bool changed = this.IgnoreAll != value;
                this.EnableFlag(InstrumentFlag.IgnorePusher, value);
                this.EnableFlag(InstrumentFlag.IgnoreSealer, value);
                this.EnableFlag(InstrumentFlag.IgnoreClutch, value);
                if (changed) InvokeIgnoreAllChanged();
            }
        }
        private void InvokeIgnoreAllChanged()
        {
            if (this.IgnoreAllChanged != null)
            {
                this.IgnoreAllChanged(null, null);
            }
        }
        private void InvokeFlagChanged(InstrumentFlag flag, bool enabled)
        {
            if (FlagChanged != null)
            {
                this.FlagChanged(flag, enabled);
            }
        }
    }
}
