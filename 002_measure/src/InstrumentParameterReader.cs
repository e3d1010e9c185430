using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using Belnetor.GenomEraCDX;

namespace measure
{
    /// <summary>
    /// Reads the instrument parameters stored in the device table, to correct report signals the
    /// way the run corrected them.
    /// </summary>
    public class InstrumentParameterReader
    {
        string connectionString;
        Dictionary<string, InstrumentParameters> parameters = new Dictionary<string, InstrumentParameters>();

        public InstrumentParameterReader(string connectionString)
        {
            this.connectionString = connectionString;
        }

        /// <summary>
        /// The parameters of the instrument with the serial number, read once; null when the
        /// device has none stored or they do not parse.
        /// </summary>
        InstrumentParameters GetParameters(string serial)
        {
            InstrumentParameters p;
            if (parameters.TryGetValue(serial, out p))
            {
                return p;
            }
            p = null;
            using (SqlCeConnection cn = new SqlCeConnection(connectionString))
            {
                cn.Open();
                SqlCeCommand cmd = new SqlCeCommand("SELECT params FROM device WHERE serial_number = @serial", cn);
                cmd.Parameters.AddWithValue("@serial", serial);
                object xml = cmd.ExecuteScalar();
                if (xml != null && xml != DBNull.Value)
                {
                    p = new InstrumentParameters();
                    if (!p.ReadFromString(xml.ToString()))
                    {
                        p = null;
                    }
                }
            }
            parameters[serial] = p;
            return p;
        }

        /// <summary>
        /// The Eu signal less the Tb leakage, as Device2.CorrectTbLeak corrects it during a run:
        /// Eu' = Eu - LeakageTbEu/65535 * Tb * FCeu/FCtb, rounded and at least 1. A signal of an
        /// instrument without stored parameters is returned as it is.
        /// </summary>
        public double GetTbCorrectedEuSignal(string serial, double signal, double label1Signal)
        {
            InstrumentParameters p = GetParameters(serial);
            if (p == null)
            {
                return signal;
            }
            double leakRatio = p.LeakageTbEu / 65535.0;
            double flashcount_tb = p.FlashCount[0];
            double flashcount_eu = p.FlashCount[1];
            return Math.Round(Math.Max(1, Math.Round(signal - leakRatio * label1Signal * flashcount_eu / flashcount_tb)));
        }
    }
}
