/*
 * Presents either a WinForms text box holding a bounded number or a NumericUpDown behind one
 * value, enabled and modified interface. In text mode, values are range-checked when read. A bad
 * entry in an enabled box shows a message, brings its tab forward and selects the text. A disabled
 * box with a bad entry quietly reverts to the last accepted value, which is kept in m_latestValue.
 * In up-down mode the control's own Minimum and Maximum bound the value, and its ValueChanged
 * event marks it modified.
 */
using System;
using System.Windows.Forms;

namespace RemoteInstruments
{
    public class NumericEditBox
    {
        /// <summary>
        /// Holds the last value set or successfully read, starting at the minimum. It is handed
        /// back whenever the text fails to parse or is out of range.
        /// </summary>
        private double m_latestValue;

        /// <summary>
        /// NumericUpDown has no TextBox-style Modified flag, so ValueChanged raises this one and
        /// callers clear it through Modified.
        /// </summary>
        bool m_upDownModified;

        private readonly double m_minValue;
        private readonly double m_maxValue;
        private readonly string m_name;
        private readonly TextBox m_textBox;
        private readonly NumericUpDown m_upDown;
        private readonly Control m_parent;

        /// <summary>
        /// Returns false when an enabled box must be corrected by the user. A disabled box cannot
        /// be edited, so its text is reset to m_latestValue and true is returned.
        /// </summary>
        private bool HandleParsingError()
        {
            if (m_textBox.Enabled)
            {
                MessageBox.Show("Invalid " + m_name + " specified.", "Numeric value error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Only the direct parent captured at construction is checked for being a TabPage.
                if (m_parent != null && m_parent is TabPage)
                    (((TabPage)m_parent).Parent as TabControl).SelectedTab = m_parent as TabPage;
                m_textBox.Select();
                m_textBox.SelectAll();
                return false;
            }
            m_textBox.Text = m_latestValue.ToString();
            return true;
        }

        private void UpDown_ValueChanged(object sender, EventArgs e)
        {
            m_upDownModified = true;
        }

        /// <summary>
        /// Text mode: for example, min 0 and max 10 start m_latestValue at 0. A null or empty name
        /// falls back to "value" in the error message.
        /// </summary>
        public NumericEditBox(TextBox box, double min, double max, string name)
        {
            m_minValue = min;
            m_maxValue = max;
            m_latestValue = min;
            m_textBox = box;
            m_parent = box.Parent;
            if (string.IsNullOrEmpty(name))
                m_name = "value";
            else
                m_name = name;
        }

        public NumericEditBox(TextBox box, uint min, uint max, string name)
            : this(box, (double)min, (double)max, name)
        { }

        /// <summary>
        /// Up-down mode: the control's Minimum and Maximum serve as bounds, and the text-box fields
        /// stay unset.
        /// </summary>
        public NumericEditBox(NumericUpDown upDown)
        {
            m_upDown = upDown;
            m_upDown.ValueChanged += UpDown_ValueChanged;
        }

        public bool Enabled
        {
            get
            {
                if (m_upDown != null)
                    return m_upDown.Enabled;
                return m_textBox.Enabled;
            }
            set
            {
                if (m_upDown != null)
                    m_upDown.Enabled = value;
                else
                    m_textBox.Enabled = value;
            }
        }

        public bool Modified
        {
            get
            {
                if (m_upDown != null)
                    return m_upDownModified;
                return m_textBox.Modified;
            }
            set
            {
                if (m_upDown != null)
                    m_upDownModified = value;
                else
                    m_textBox.Modified = value;
            }
        }

        /// <summary>
        /// Clamps before storing: with range 0..10, SetValue(12.5) stores 10 as the fallback and
        /// shows "10".
        /// </summary>
        public void SetValue(double value)
        {
            if (value < m_minValue)
                value = m_minValue;
            else if (value > m_maxValue)
                value = m_maxValue;

            m_latestValue = value;
            m_textBox.Text = value.ToString();
        }
        public void SetValue(uint value)
        {
            if (m_upDown == null)
                SetValue((double)value);
            else
            {
                // Clamping first is needed because NumericUpDown.Value throws
                // ArgumentOutOfRangeException outside Minimum..Maximum.
                if ((decimal)value < m_upDown.Minimum)
                    value = (uint)m_upDown.Minimum;
                else if (m_upDown.Maximum < (decimal)value)
                    value = (uint)m_upDown.Maximum;
                m_upDown.Value = (decimal)value;
            }
        }

        /// <summary>
        /// Up-down values are already bounded, so that path returns true. Text must parse with the
        /// current culture and lie within min..max. Otherwise value gets m_latestValue and the
        /// result comes from HandleParsingError.
        /// </summary>
        public bool GetValue(out double value)
        {
            if (m_upDown != null)
            {
                value = (double)m_upDown.Value;
                return true;
            }

            if (double.TryParse(m_textBox.Text, out value) &&
                (m_minValue <= value) && (value <= m_maxValue))
            {
                m_latestValue = value;
                return true;
            }
            else
            {
                value = m_latestValue;
                return HandleParsingError();
            }
        }

        /// <summary>
        /// Accepts only whole numbers: 3.0 gives 3 and true. For 3.5, truncation gives 3, which
        /// differs from 3.5, so the error handling runs and false is returned.
        /// </summary>
        public bool GetValue(out uint value)
        {
            value = 0;
            double v;
            if (GetValue(out v))
            {
                value = (uint)v;
                if (value == v)
                    return true;
                HandleParsingError();
            }

            return false;
        }
    }
}
