/*
 * Pairs a check box with a numeric edit box, so that the check box enables or disables that edit
 * box and any boxes registered later. It also tracks whether either control was edited. Loading
 * values through Enabled or SetValue clears both modified flags, so only later edits count.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace RemoteInstruments
{
    public class NumericOption
    {
        private readonly List<NumericEditBox> m_dependingBoxes = new List<NumericEditBox>();

        /// <summary>
        /// Set by the CheckedChanged handler and combined with the edit box's own flag in Modified.
        /// </summary>
        bool m_checkModified;

        private readonly CheckBox m_checkBox;
        private readonly NumericEditBox m_editBox;

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            m_checkModified = true;
            foreach (NumericEditBox box in m_dependingBoxes)
                box.Enabled = m_checkBox.Checked;
        }

        public NumericOption(CheckBox checkBox, NumericEditBox editBox)
        {
            m_checkBox = checkBox;
            m_editBox = editBox;
            AddDependingBox(editBox);
            m_checkBox.CheckedChanged += CheckBox_CheckedChanged;
        }

        public void AddDependingBox(NumericEditBox box)
        {
            // A box added later takes the current check state at once instead of waiting for the
            // next toggle.
            box.Enabled = m_checkBox.Checked;
            m_dependingBoxes.Add(box);
        }

        public CheckBox EnabledBox { get { return m_checkBox; } }

        public bool Enabled
        {
            get
            {
                return m_checkBox.Checked;
            }
            set
            {
                m_checkBox.Checked = value;
                // This is cleared after Checked is assigned, because that assignment can raise
                // CheckedChanged, which sets the flag again.
                m_checkModified = false;
                m_editBox.Modified = false;
            }
        }

        public bool Modified
        {
            get
            {
                return m_checkModified || m_editBox.Modified;
            }
            set
            {
                m_checkModified = value;
                m_editBox.Modified = value;    
            }
        }

        public void SetValue(bool enabled, uint value)
        {
            // The value is written before Enabled so that the Enabled setter then clears any
            // modified flags this load raised.
            m_editBox.SetValue(value);
            Enabled = enabled;
        }

        public void SetValue(bool enabled, double value)
        {
            m_editBox.SetValue(value);
            Enabled = enabled;
        }
    }
}
