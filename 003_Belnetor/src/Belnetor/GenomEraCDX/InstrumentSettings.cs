/*
 * Holds instrument tuning values as public fields and moves them to and from XML by reflection, so
 * each public field is one element. WriteToString emits an InstrumentSettings root with one child
 * per field, and the child carries the number in a value attribute. ReadFromString resets to
 * defaults, then fills each field whose element name matches. A missing element keeps its default,
 * and a value that fails to parse makes the read return false.
 */
using System.Text;
using System.Xml;
using System.IO;
using System.Reflection;

namespace Belnetor.GenomEraCDX
{
    public class InstrumentSettings
    {
        #region Public Data Members

        /// <summary>
        /// Each public field is read and written as an XML element of the same name; reading
        /// handles int and ushort, and parses any other type as a byte.
        /// </summary>
        public ushort ChassisTemperature;
        public ushort ChassisTempErrorLimit;
        public ushort MaxChassisWaitTime;
        public byte PeltierCurrent;
        public ushort Block1TempErrorLimit;
        public ushort Block2TempErrorLimit;
        public ushort Block3TempErrorLimit;
        public ushort PeltierTempErrorLimit;
        public ushort MeasurementTempErrorLimit;
        public ushort SealerTempErrorLimit;
        public ushort BarcodeTimeout;
        public int ExcitationFilterCount;
        public byte XRetriesEnabled;
        public byte YRetriesEnabled;
        public ushort SealerChassisDifference;
        public ushort FanTempOffset;
        public ushort MinFanTime;
        public byte ClutchAtMeas;

        #endregion

        #region Private Members

        /// <summary>
        /// Root element name used when writing; reading only starts matching fields after a start
        /// element with this name.
        /// </summary>
        private const string SettingsNodeName = "InstrumentSettings";
        private readonly StringBuilder m_settingsBuilder = new StringBuilder();
        private readonly XmlReaderSettings m_xmlRdrSettings = new XmlReaderSettings();
        private readonly XmlWriterSettings m_xmlSettings = new XmlWriterSettings();

        /// <summary>
        /// Walks the reader's remaining attributes and returns the first one with a matching name,
        /// else an empty string, which each TryParse in ReadFromString rejects, so an element
        /// without a value attribute fails the read.
        /// </summary>
        private string GetAttribute(XmlReader rdr, string name)
        {
            while (rdr.MoveToNextAttribute())
            {
                if (rdr.Name == name)
                {
                    return rdr.Value;
                }
            }

            return string.Empty;
        }


        /// <summary>
        /// Writes the same shape GetAttribute reads back, for example ChassisTemperature with value
        /// 340.
        /// </summary>
        private void WriteElement(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);

            writer.WriteAttributeString("value", value);

            writer.WriteEndElement();
        }

        #endregion
        
        #region Public Methods
        
        public InstrumentSettings()
        {
            SetDefaults();
        }

        /// <summary>
        /// ReadFromString calls this first, so a field absent from the XML gets the number set here
        /// rather than keeping its previous value.
        /// </summary>
        public void SetDefaults()
        {
            ChassisTemperature = 340;
            ChassisTempErrorLimit =20; 
            MaxChassisWaitTime =1800; 
            PeltierCurrent =255;
            Block1TempErrorLimit = 200;
            Block2TempErrorLimit = 200;
            Block3TempErrorLimit =200;
            PeltierTempErrorLimit = 300;
            MeasurementTempErrorLimit =200; 
            SealerTempErrorLimit = 1300;
            BarcodeTimeout = 1000;
            ExcitationFilterCount = 2;
            XRetriesEnabled = 1;
            YRetriesEnabled = 1;
            SealerChassisDifference = 1000;
            FanTempOffset = 8;
            MinFanTime = 65535;
            ClutchAtMeas = 1;
        }

        public bool ReadFromString(string xmlString)
        {
            SetDefaults();

            bool ok = true;

            // Fragment level lets the input be a bare element or several top-level nodes instead
            // of a full document.
            m_xmlRdrSettings.ConformanceLevel = ConformanceLevel.Fragment;
            m_xmlRdrSettings.IgnoreWhitespace = true;
            m_xmlRdrSettings.IgnoreComments = true;

            XmlReader rdr = XmlReader.Create(new StringReader(xmlString), m_xmlRdrSettings);

            // Both loops stop once ok turns false, so later fields are not read, while fields set
            // before the bad value stay set.
            while (rdr.Read() && ok)
            {
                if ((rdr.NodeType == XmlNodeType.Element) && (rdr.Name == SettingsNodeName))
                {
                    // From here to the end of input each element is compared with the field names;
                    // unknown names are skipped and a repeated name overwrites the earlier value.
                    while (rdr.Read() && ok)
                    {
                        //find element
                        if (rdr.NodeType == XmlNodeType.Element)
                        {
                            foreach (FieldInfo info in typeof(InstrumentSettings).GetFields())
                            {
                                if ((info.IsPublic) && (rdr.Name == info.Name))
                                {
                                    if (info.FieldType == typeof(int))
                                    {
                                        int value;

                                        if (int.TryParse(GetAttribute(rdr, "value"), out value))
                                        {
                                            info.SetValue(this, value);
                                        }
                                        else
                                        {
                                            ok = false;
                                        }
                                    }
                                    else if (info.FieldType == typeof(ushort))
                                    {
                                        ushort value;

                                        // A value outside 0 to 65535, such as 70000, or a
                                        // non-numeric one fails here and the read returns false.
                                        if (ushort.TryParse(GetAttribute(rdr, "value"), out value))
                                        {
                                            info.SetValue(this, value);
                                        }
                                        else
                                        {
                                            ok = false;
                                        }
                                    }
                                    else
                                    {
                                        // PeltierCurrent, for example, must parse within 0 to 255.
                                        byte value;

                                        if (byte.TryParse(GetAttribute(rdr, "value"), out value))
                                        {
                                            info.SetValue(this, value);
                                        }
                                        else
                                        {
                                            ok = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return ok;
        }

        public string WriteToString()
        {
            m_xmlSettings.Indent = true;
            m_xmlSettings.IndentChars = "    ";

            // Setting the length to zero empties the reused builder so earlier output is dropped.
            m_settingsBuilder.Length = 0;

            XmlWriter writer = XmlWriter.Create(m_settingsBuilder, m_xmlSettings);

            writer.WriteStartDocument();
            writer.WriteStartElement(SettingsNodeName);

            foreach (FieldInfo info in typeof(InstrumentSettings).GetFields())
            {
                if (info.IsPublic)
                {
                    WriteElement(writer, info.Name, info.GetValue(this).ToString());
                }
            }

            writer.WriteEndElement();
            writer.WriteEndDocument();
            // Closing flushes the writer into the builder, so the string returned below is
            // complete.
            writer.Close();

            return m_settingsBuilder.ToString();
        }

        #endregion  
    }
}
