using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using System.Globalization;
using System.Windows.Forms;
using RemoteInstruments;

namespace Belnetor.GenomEraCDX
{
    /// <summary>
    /// Class holds all instrument parameters.
    /// </summary>
    public class InstrumentParameters
    {
        /// <summary>
        /// Schema version identifier
        /// </summary>
        public const ushort Schema = 1;

        /// <summary>
        /// X offset between Reader positions of GenomEra and ECLO in motor positions.
        /// </summary>
        public const ushort MeasurementXOffset = 0;

        /// <summary>
        /// Y offset between Reader positions of GenomEra and ECLO in encoder positions.
        /// </summary>
        public const ushort MeasurementYOffset = 793 - 635;  // ECLO offset - GenomEra offset

        /// <summary>
        /// Serial number
        /// </summary>
        public UInt32 SerialNumber;

        /// <summary>
        /// Are instrument parameters confirmed
        /// </summary>
        public Boolean AreConfirmed;

        /// <summary>
        /// Time identifier when parameters were stored in instrument
        /// </summary>
        public DateTime Time;

        static readonly IFormatProvider timeStampFormat = new System.Globalization.CultureInfo("fi-FI");

        /// <summary>
        /// Label names
        /// </summary>
        public readonly string[] LabelNames = { "Tb", "Eu", "Fam", "Tex", "Hil" };

        /// <summary>
        /// Instruments name
        /// </summary>
        public string InstrumentName;

        /// <summary>
        /// Motor parameter index
        /// </summary>
        public enum MotorIndex
        {
            X = 0,
            Y = 1,
            Sealer = 2,
            Pusher = 3,
            Clutch = 4,
            EmissionFilter = 5,
            ExcitationFilter = 6
        }

        /// <summary>
        /// Label index for label high voltages
        /// </summary>
        public enum ParamLabel
        {
            Tb = 0,
            Eu = 1,
            Fam = 2,
            Tex = 3,
            Hil = 4
        }

        /// <summary>
        /// Sled position index. The indexes are shared between
        /// the Reader, Chip, and Block positions.
        /// </summary>
        public enum SledPositionIndex
        {
            Block1 = 0,
            Block2 = 1,
            Block3 = 2,
            Peltier = 3,
            Measurement = 4,
            Sealer = 5,
            Barcode = 6,
            ChipSensor = 7,
            Loading = 8
        }

        /// <summary>
        /// Sled position
        /// </summary>
        public struct SledPosition
        {
            /// <summary>
            /// Size in bytes
            /// </summary>
            public const ushort Size = 4;

            /// <summary>
            /// X coordinate
            /// </summary>
            public ushort X;

            /// <summary>
            /// Y coordinate
            /// </summary>
            public ushort Y;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="x"></param>
            /// <param name="y"></param>
            public SledPosition(ushort x, ushort y)
            {
                X = x;
                Y = y;
            }

            /// <summary>
            /// Send sled position as bytes to list.
            /// </summary>
            /// <param name="list"></param>
            public void ToList(List<byte> list)
            {
                // X is written before Y, four bytes in total, matching Size. FromList reads them
                // back in the same order.
                InstrumentParameters.ToList(list, X);
                InstrumentParameters.ToList(list, Y);
            }

            /// <summary>
            /// Get sled position from bytes.
            /// </summary>
            /// <param name="list"></param>
            public void FromList(List<byte> list)
            {
                InstrumentParameters.FromList(list, out X);
                InstrumentParameters.FromList(list, out Y);
            }
        }

        /// <summary>
        /// Sled positions
        /// </summary>
        public readonly SledPosition[] SledPositions = new SledPosition[Enum.GetValues(typeof(SledPositionIndex)).Length];

        /// <summary>
        /// Motor parameters for given motor.
        /// </summary>
        public struct MotorParameters
        {
            /// <summary>
            /// Minimum step frequency
            /// </summary>
            public UInt16 MinSpeed;

            /// <summary>
            /// Maximum step frequency
            /// </summary>
            public UInt16 Speed;

            /// <summary>
            /// Homing speed
            /// </summary>
            public UInt16 HomeSpeed;

            /// <summary>
            /// Acceleration step frequency increment
            /// </summary>
            public UInt16 Acceleration;

            /// <summary>
            /// Deceleration step frequency increment
            /// </summary>
            public UInt16 Deceleration;

            /// <summary>
            /// Power in percents
            /// </summary>
            public byte Power;

            /// <summary>
            /// Holding power in percents-X10
            /// </summary>
            public byte HoldPower;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="minSpeed"></param>
            /// <param name="speed"></param>
            /// <param name="homeSpeed"></param>
            /// <param name="acceleration"></param>
            /// <param name="deceleration"></param>
            /// <param name="power"></param>
            /// <param name="holdPower"></param>
            public MotorParameters(UInt16 minSpeed, UInt16 speed, UInt16 homeSpeed, UInt16 acceleration, UInt16 deceleration, byte power, byte holdPower)
            {
                this.MinSpeed = minSpeed;
                this.Speed = speed;
                this.HomeSpeed = homeSpeed;
                this.Acceleration = acceleration;
                this.Deceleration = deceleration;
                this.Power = power;
                this.HoldPower = holdPower;
            }
        }

        /// <summary>
        /// Motor parameters
        /// </summary>
        public readonly MotorParameters[] Motors = new[]{
            new MotorParameters(300, 700, 400, 400, 400, 50, 25),
            new MotorParameters(300, 700, 500, 400, 400, 50, 25),
            new MotorParameters(500, 700, 500, 100, 100, 100, 25),
            new MotorParameters(200, 300, 300, 300, 400, 50, 0),
            new MotorParameters(200, 500, 500, 500, 1200, 50, 25),
            new MotorParameters(300, 700, 500, 900, 900, 25, 25),
            new MotorParameters(300, 700, 500, 900, 900, 25, 25)
        };

        /// <summary>
        /// Device identifier
        /// </summary>
        RemoteInstruments.DeviceIdentifier m_identifier = new DeviceIdentifier();

        /// <summary>
        /// Device identifier
        /// </summary>
        public RemoteInstruments.DeviceIdentifier Identifier
        {
            get
            {
                return m_identifier;
            }
            set
            {
                // Setting the identifier also copies its serial number and name into the public
                // fields. Later direct changes to those fields are not copied back.
                m_identifier = value;
                SerialNumber = value.SerialNumber;
                InstrumentName = value.Name;
            }
        }

        /// <summary>
        /// Y Position where plate(block or chip) is pushed from the block storage
        /// to the sealer/measurement holder
        /// </summary>
        public UInt16 PushingPos;

        /// <summary>
        /// Y position where chip is sealed to the block
        /// </summary>
        public UInt16 SealingPos;

        /// <summary>
        /// Free X position of the sled
        /// </summary>
        public UInt16 SledFreeXPos;

        /// <summary>
        /// Fluororescence high voltage for channel PROMPT
        /// </summary>
        internal UInt16 _FluorescenceHV;

        /// <summary>
        /// Fluororescence high voltage for channel FAM
        /// </summary>
        public UInt16 FluorescenceHV
        {
            get
            {
                return _FluorescenceHV;
            }
            set
            {
                _FluorescenceHV = value;
                // The label list is only kept in step when SubSchema is above 0. Under SubSchema
                // 0, only the scalar is set.
                if (SubSchema > 0)
                {
                    // This keeps the FAM entry equal to the scalar, which CheckParameterHVMatch
                    // requires.
                    LabelHVList[(int)ParamLabel.Fam] = value;
                }
            }
        }

        /// <summary>
        /// Fluororescence high voltage for channel TR_FLUORESCENCE
        /// </summary>
        internal UInt16 _TRFluorescenceHV;

        /// <summary>
        /// Fluororescence high voltage for channel TR_FLUORESCENCE
        /// </summary>
        public UInt16 TRFluorescenceHV
        {
            get
            {
                return _TRFluorescenceHV;
            }
            set
            {
                _TRFluorescenceHV = value;
                if (SubSchema > 0)
                {
                    // Tb and Eu share one HV, so setting either label updates both entries.
                    LabelHVList[(int)ParamLabel.Tb] = value;
                    LabelHVList[(int)ParamLabel.Eu] = value;
                }
            }
        }

        /// <summary>
        /// Internal list of HVs for all four labes
        /// </summary>
        internal UInt16[] LabelHVList;

        /// <summary>
        /// Set label high voltag
        /// </summary>
        /// <param name="label">Label to be updated</param>
        /// <param name="hv">Label HV value</param>
        public void SetListHV(ParamLabel label, UInt16 hv)
        {
            // The label list is only meaningful under SubSchema 1 or above.
            if (SubSchema < 1)
            {
                throw new Exception("SubSchema is not compatible.");
            }

            switch( label )
            {
                // Tb and Eu go through the TRFluorescenceHV setter so that the scalar and both
                // list entries stay equal.
                case ParamLabel.Tb:
                case ParamLabel.Eu:
                    TRFluorescenceHV = hv;
                    break;
                // FAM goes through the FluorescenceHV setter so the scalar and list entry stay
                // equal.
                case ParamLabel.Fam:
                    FluorescenceHV = hv;
                    break;
                case ParamLabel.Tex:
                case ParamLabel.Hil:
                    // Tex and Hil have no scalar counterpart and are stored only in the list.
                    LabelHVList[(int)label] = hv;
                    break;
                default:
                    throw new Exception("Unknown label");
            }
        }

        /// <summary>
        /// Get label high voltage
        /// </summary>
        /// <param name="label">Label to be fetched</param>
        /// <returns>Label HV</returns>
        public UInt16 GetListHV(ParamLabel label)
        {
            if (SubSchema < 1)
            {
                throw new Exception("SubSchema is not compatible.");
            }

            // The label enum value is used directly as the list index, so ParamLabel values must
            // match the list order Tb, Eu, FAM, Tex, Hil.
            return LabelHVList[(int)label];
        }

        public int HVListLength
        {
            get
            {
                return LabelHVList.Length;
            }
        }

        public static readonly int[] FilterCombinations = { 11, 12, 23, 32, 44 };

        /// <summary>
        /// X-Offset to prompt when measuring TR_Fluorescence 
        /// </summary>
        public UInt16 PromptOffset;

        /// <summary>
        /// Peak threshold. Only higher ADC values are stored in the camera buffer.
        /// </summary>
        public UInt16 Threshold;

        /// <summary>
        /// Background upper limit. Area signals are not shown for
        /// background higher than the limit.
        /// </summary>
        public UInt32 BackgroundLimit;

        /// <summary>
        /// Digital Gain. Note that this is visible only by lock-in signals.
        /// </summary>
        public byte DigitalGain;

        /// <summary>
        /// Test and calibration bit map.
        /// </summary>
        public UInt32 TestAndCalibMap;

        /// <summary>
        /// X position for loading a block: Block X encoder value.
        /// </summary>
        public UInt16 BlockXEncoder;

        /// <summary>
        /// X position for loading a block: Sealer X encoder value.
        /// </summary>
        public UInt16 SealerXEncoder;

        /// <summary>
        /// X position for measurement: Measurment X encoder value.
        /// </summary>
        public UInt16 MeasurementXEncoder;

        /// <summary>
        /// Y position encoder values for blocks. Eight Y positions 
        /// for block one and two, one encoder value.
        /// Evaluated once when instrument is powered. Calibrated at factory.
        /// </summary>
        public readonly UInt16[] BlockEncoderPositions = new ushort[8];

        /// <summary>
        /// Y position encoder values for sealers. Three Y positions 
        /// for sealer one and two, one encoder value.
        /// Evaluated once when instrument is powered. Calibrated at factory.
        /// </summary>
        public readonly UInt16[] SealerEncoderPositions = new ushort[4];

        /// <summary>
        /// Analog offset value for temperature.
        /// </summary>
        public Int16 ChassisTempOffset;

        /// <summary>
        /// Filter normalization constant per filter used in
        /// background measurements (like fluorescence backgr.
        /// and spectroscopy background).
        /// </summary>
        public readonly UInt32[] NormalizedBackground = new UInt32[3];

        /// <summary>
        /// The general rule is to have normalized value of 10000.
        /// 
        /// The idea is that the exposure time for each fitler is
        /// calculated from the estimated filter transmition rate
        /// so that the image signal is equal in all filter
        /// positions.
        /// 
        /// If a filter has very low transmission rate the camera
        /// resolution is not good enough to adjust the exposure so
        /// that the image would still be fluorescence (prompt) corrected.
        /// To have higher precision the exposure time period is divided
        /// into multiple shots sampling from the shorter (lower average
        /// bighness) images (prompt) corrected.
        /// 
        /// Prompt photodiode could be used as a camera exposure backup. But
        /// as SNR is poor, it must be used as is; that is as a on/off type
        /// of information. The camera is free running. Observation interval
        /// is one at the moment and if during certain free running exposure
        /// start (opening shutter) and stop PROMPT signal is detected, the
        /// image is stored even if normally it wouldn't be. The accuracy is
        /// typically +-2ms wider time interval than the original. PROMPT
        /// observation is in the timer0 interrupt that is 200 times faster
        /// than the camera exposure clock. Typical system response time has
        /// not been measured but for example with 08:25 exposure on and off
        /// times are about 16 and 33 seconds accordingly (however start
        /// point is not defined). In practice so far no PROMPT overridden
        /// exposures have been observed.
        /// </summary>
        public readonly UInt16[] FlashCount = new UInt16[3];

        /// <summary>
        /// Reserved for later use
        /// </summary>
        public readonly UInt32[] Reserved0 = new UInt32[3];

        /// <summary>
        /// Peak value threshold reference values when opening filter positions.
        /// </summary>
        public readonly UInt16[] FlashRefLow = new UInt16[4];

        /// <summary>
        /// Peak value threshold reference values when opening filter positions.
        /// </summary>
        public readonly UInt16[] FlashRefHigh = new UInt16[4];

        /// <summary>
        /// Heater parameters (A)
        /// </summary>
        public readonly UInt16[] HeaterParamA = new UInt16[6];

        /// <summary>
        /// Heater parameters (B)
        /// </summary>
        public readonly UInt16[] HeaterParamB = new UInt16[6];

        /// <summary>
        /// Heater parameters (C)
        /// </summary>
        public readonly UInt16[] HeaterParamC = new UInt16[6];

        public readonly byte[] ExcitationFilterGain = new byte[4];

        /// <summary>
        /// Clutch closed position
        /// </summary>
        public UInt16 ClutchClosedPos;

        /// <summary>
        /// Contains free measurement X position range (Max and Min).
        /// </summary>
        public UInt16 MaxFreeYPos;

        /// <summary>
        /// Contains free measurement X position range (Max and Min).
        /// </summary>
        public UInt16 MaxFreeXPos;

        /// <summary>
        /// Contains free measurement X position range (Max and Min).
        /// </summary>
        public UInt16 MinFreeYPos;

        /// <summary>
        /// Contains free measurement X position range (Max and Min).
        /// </summary>
        public UInt16 MinFreeXPos;

        /// <summary>
        /// Contains Tb - Eu leakage (re-emission)
        /// </summary>
        public UInt16 LeakageTbEu;

        /// <summary>
        /// Default sled positions.
        /// </summary>
        readonly SledPosition[] m_defaultSledPositions = new[]{
            new SledPosition(1450, 1010), //Block1 Go into barcode place
            new SledPosition(1450, 1875), //Block2 Go into barcode place
            new SledPosition(1450, 2745), //Block3 Go into barcode place
            new SledPosition(1450, 3610), //Peltier
            new SledPosition(1450, 4625), //Measurement dark place
            new SledPosition(1145, 3540), //Sealer
            new SledPosition(1120, 1300), //Barcode
            new SledPosition(1100, 2596), //ChipSensor
            new SledPosition(996, 1200) //Loading
        };

        /// <summary>
        /// Default heater parameters (type A)
        /// </summary>
        readonly UInt16[] m_heaterParamA = new UInt16[]{
            6496,  // // 24C
            6652,  // 60C
            4232,  // 95 C
            4216,  // 0 C
            4269,  // 6 C
            5163   // 45 C
        };

        /// <summary>
        /// Default heater parameters (type B)
        /// </summary>
        readonly UInt16[] m_heaterParamB = new UInt16[]{
            19068, // 24C
            19959, // 60C
            9964,  // 95 C
            9898,  // 0 C
            10123, // 6 C
            3959   // 45 C
        };

        /// <summary>
        /// Default heater parameters (type C)
        /// </summary>
        readonly UInt16[] m_heaterParamC = new UInt16[]{
            5975,  // 24C
            6132,  // 60C
            4228,  // 95 C
            4228,  // 0 C
            4266,  // 6 C
            5160   // 45 C
        };

        /// <summary>
        /// Indicates subschema mode. 0: AMC4, 1: CDX-2
        /// </summary>
        public UInt16 SubSchema;

        /// <summary>
        /// Constructor
        /// </summary>
        public InstrumentParameters()
        {
            SetDefaults();
        }

        /// <summary>
        /// Original stored parameter count.
        /// </summary>
        static readonly int OriginalStoredParameterCount =
                                 /// Served-value parameters X position, Y position, PushPos, SealPos, FreeXPos, UseAdaptivteAndCorrection, CameraExposureGain,
                                 /// DigitalGain, PeakThreshold, BackGroundLimit, testAndCalibrationmap
                                 21 +
                                 
                                 /// Considerd parameters these evaluated when instrument is powered after
                                 /// factory use: all Y-encoders and 5 heater values
                                 Enum.GetValues(typeof(SledPositionIndex)).Length +
                                 4 + 8 +
                                 9 + 8 +
                                 18;

        /// <summary>
        /// Get stored parameter count
        /// </summary>
        int StoredParameterCount
        {
            get
            {
                switch (SubSchema)
                {
                    case 0:
                        return OriginalStoredParameterCount;

                    // SubSchema 1 adds one value for the SubSchema element itself and one value
                    // per LabelHVList entry. With the six-entry list built in SetDefaults, the
                    // total is the original count plus 7.
                    case 1:
                        // OriginalStoredParameterCount + SubSchema + HV table
                        return OriginalStoredParameterCount + 1 + LabelHVList.Length;

                    default:
                        throw new Exception("No such SubSchema: " + SubSchema.ToString());
                }
            }
        }

        /// <summary>
        /// Info node name
        /// </summary>
        const string ParameterNodeName = "InstrumentParameters"; 

        /// <summary>
        /// Schema
        /// </summary>
        const string SchemaName = "Schema";

        /// <summary>
        /// Schema
        /// </summary>
        const string ConfirmedName = "Confirmed";

        /// <summary>
        /// Time identifier
        /// </summary>
        const string TimeIdName = "Time";

        /// <summary>
        /// Serial number
        /// </summary>
        const string SerialNumberName = "SerialNumber";

        /// <summary>
        /// Instrument name
        /// </summary>
        const string InstrNameNodeName = "Name";

        /// <summary>
        /// Schema
        /// </summary>
        const string PushingPosName = "PushingPos";

        /// <summary>
        /// Schema
        /// </summary>
        const string SealingPosName = "SealingPos";

        /// <summary>
        /// Schema
        /// </summary>
        const string FreeXPosName = "SledFreeXPos";

        /// <summary>
        /// Schema
        /// </summary>
        const string FluorescenceHVName = "PromptHV";

        /// <summary>
        /// Schema
        /// </summary>
        const string TRFluorescenceHVName = "TRFluorescenceHV";

        /// <summary>
        /// Schema
        /// </summary>
        const string ThresholdName = "Threshold";

        /// <summary>
        /// Schema
        /// </summary>
        const string BackgroundLimitName = "BackgroundLimit";

        /// <summary>
        /// Schema
        /// </summary>
        const string DigiGainName = "DigitalGain";

        /// <summary>
        /// Schema
        /// </summary>
        const string NormalizedBkgrName = "NormalizedBackground";

        /// <summary>
        /// Schema
        /// </summary>
        const string FlashCountName = "FlashCount";

        /// <summary>
        /// Schema
        /// </summary>
        const string Reserved0Name = "Reserved0";

        /// <summary>
        /// Schema
        /// </summary>
        const string Reserved1Name = "Reserved1";

        /// <summary>
        /// Schema
        /// </summary>
        const string BlockXEncoderName = "BlockXEncoder";

        /// <summary>
        /// Schema
        /// </summary>
        const string BlockYEncoderName = "BlockYEncoder";

        /// <summary>
        /// Schema
        /// </summary>
        const string SealerXEncoderName = "SealerXEncoder";

        /// <summary>
        /// Schema
        /// </summary>
        const string SealerYEncoderName = "SealerYEncoder";

        /// <summary>
        /// Schema
        /// </summary>
        const string MeasurementXEncName = "MeasurementXEncoder";

        /// <summary>
        /// Schema
        /// </summary>
        const string FlashRefLowName = "FlashRefLow";

        /// <summary>
        /// Schema
        /// </summary>
        const string FlashRefHighName = "FlashRefHigh";

        /// <summary>
        /// Schema
        /// </summary>
        const string HeaterParAName = "HeaterParA_";

        /// <summary>
        /// Schema
        /// </summary>
        const string HeaterParBName = "HeaterParB_";

        /// <summary>
        /// Schema
        /// </summary>
        const string HeaterParCName = "HeaterParC_";

        /// <summary>
        /// Schema
        /// </summary>
        const string TestAndCalibMapName = "TestAndCalibMap";

        /// <summary>
        /// Schema
        /// </summary>
        const string PromptOffsetName = "PromptOffset";

        /// <summary>
        /// Schema
        /// </summary>
        const string ChassisTempOfsName = "ChassisTempOffset";

        /// <summary>
        /// Schema
        /// </summary>
        const string ClutchClosedPosName = "ClutchClosedPos";

        /// <summary>
        /// Schema
        /// </summary>
        const string LeakageTbEuName = "LeakageTbEu";

        /// <summary>
        /// Subschema
        /// </summary>
        const string SubSchemaName = "SubSchema";

        /// <summary>
        /// Label HV list
        /// </summary>
        const string LabelHVListName = "LabelHVList";

        /// <summary>
        /// Label HV list element
        /// </summary>
        const string LabelHVListElementName = "HV";

        /// <summary>
        /// Get xml attribute.
        /// </summary>
        /// <param name="rdr"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        string GetAttribute(XmlReader rdr, string name)
        {
            // The reader's current position is advanced. A later call on the same element only
            // sees the attributes that follow the one found here.
            while (rdr.MoveToNextAttribute())
            {
                if (rdr.Name == name)
                {
                    return rdr.Value;
                }
            }

            // A missing attribute returns an empty string, which makes every TryParse in the
            // reader fail.
            return string.Empty;
        }

        /// <summary>
        /// Write element to xml file.
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="name"></param>
        /// <param name="value"></param>
        void WriteElement(XmlWriter writer, string name, string value)
        {
            writer.WriteStartElement(name);
            writer.WriteAttributeString("value", value);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Convert motor position to encoder position.
        /// </summary>
        /// <param name="pos">Motor position.</param>
        /// <returns></returns>
        ushort MotorToEncoder(ushort pos)
        {
            // For example, motor position 1100 gives Math.Round(1.792 * 100) = 179. Any position
            // below 1000 gives a negative product, which the ushort cast wraps.
            return (ushort)Math.Round(1.792 * (pos - 1000));
        }

        /// <summary>
        /// Set defaults.
        /// </summary>
        public void SetDefaults()
        {
            AreConfirmed = false;
            // Each default set is stamped with the current local time.
            Time = DateTime.Now;
            SetName("GenomEra");
           
            // Defaults are copied in, so edits to SledPositions never change
            // m_defaultSledPositions.
            Array.Copy(m_defaultSledPositions, SledPositions, SledPositions.Length);
            BlockEncoderPositions[0] = 18;
            BlockEncoderPositions[1] = 1574;
            BlockEncoderPositions[2] = 3128;
            BlockEncoderPositions[3] = 4677;
            BlockEncoderPositions[4] = 6493;
            BlockEncoderPositions[5] = 6848;
            BlockEncoderPositions[6] = 7204;
            BlockEncoderPositions[7] = 7556;

            SealerEncoderPositions[0] = 4555;
            SealerEncoderPositions[1] = 4906;
            SealerEncoderPositions[2] = 5262;
            SealerEncoderPositions[3] = 5617;
            BlockXEncoder = 805;
            SealerXEncoder = 260;
            MeasurementXEncoder = 800;
            PushingPos = 1617;
            SealingPos = 1076;
            SledFreeXPos = 1250;
            ClutchClosedPos = 1200;
            MaxFreeYPos = 5364;
            MinFreeYPos = 1000;
            MaxFreeXPos = 1455;
            MinFreeXPos = 1050;
            // These setters may also write into LabelHVList if SubSchema is already above 0.
            // Before the first SetDefaults, LabelHVList is still null, but SubSchema is also 0
            // then, so that write is skipped.
            FluorescenceHV = 700;
            TRFluorescenceHV = 1100;
            Threshold = 255;
            BackgroundLimit = 1000;
            DigitalGain = 0;
            Array.Clear(ExcitationFilterGain, 0, ExcitationFilterGain.Length);
            Array.Clear(Reserved0, 0, Reserved0.Length);
            Array.Copy(m_heaterParamA, HeaterParamA, m_heaterParamA.Length);
            Array.Copy(m_heaterParamB, HeaterParamB, m_heaterParamB.Length);
            Array.Copy(m_heaterParamC, HeaterParamC, m_heaterParamC.Length);

            for( int i = 0; i < NormalizedBackground.Length; ++i )
            {
                NormalizedBackground[i] = 10000;
            }

            for( int i = 0; i < FlashCount.Length; ++i )
            {
                FlashCount[i] = 100;
            }

            for( int i = 0; i < 4; ++i )
            {
                FlashRefLow[i] = 200;
                FlashRefHigh[i] = 800;
            }

            TestAndCalibMap = 0;
            PromptOffset = 2000;
            ChassisTempOffset = 0;
            LeakageTbEu = 0;

            // SubSchema has to be set before the label list is built. The FluorescenceHV and
            // TRFluorescenceHV setters above ran while SubSchema still held its previous value and
            // could write into the old list; this new list replaces it.
            SubSchema = 1;
            /* Note! PromptOffset is not considered in HVList because it is ignored already now */
            LabelHVList = new ushort[6] {
                TRFluorescenceHV, //  Tb
                TRFluorescenceHV, //  Eu
                FluorescenceHV,   //  FAM
                (ushort)(1.13 * FluorescenceHV), //  Texas
                FluorescenceHV,   //  Hilighter
                0                 //  Internal
            };
        }

        /// <summary>
        /// Get desired sled position.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public SledPosition GetSledPosition(SledPositionIndex index)
        {
            return SledPositions[(int)index];
        }

        public static void ToList(List<byte> list, bool value)
        {
            list.Add((byte)(value ? 1 : 0));
        }

        public static void ToList(List<byte> list, UInt16 value)
        {
            // Values are stored little-endian, low byte first. For example, 0x1234 becomes 0x34,
            // 0x12.
            list.Add((byte)(value & 0xFF));
            list.Add((byte)(value >> 8));
        }
        public static void ToList(List<byte> list, Int16 value)
        {
            // The right shift on a negative value is arithmetic, and the cast keeps the low 8
            // bits. For example, -2 becomes 0xFE, 0xFF.
            list.Add((byte)(value & 0xFF));
            list.Add((byte)(value >> 8));
        }

        public static void ToList(List<byte> list, UInt32 value)
        {
            // The low 16-bit word is stored first, then the high word, giving four bytes in
            // little-endian order.
            ToList( list, (UInt16)(value & 0xFFFF) );
            ToList( list, (UInt16)(value >> 16) );
        }

        public static void ToList(List<byte> list, DateTime value)
        {
            // Seven bytes are written: day, month, a two-byte little-endian year, hour, minute and
            // second. Milliseconds are dropped.
            list.Add((byte)value.Day);
            list.Add((byte)value.Month);
            ToList(list, (UInt16)value.Year);
            list.Add((byte)value.Hour);
            list.Add((byte)value.Minute);
            list.Add((byte)value.Second);
        }

        public static void FromList(List<byte> list, out bool value)
        {
            // Only the byte value 1 reads as true. Every FromList call consumes bytes from the
            // front of the list, so reads must follow the same order as the ToList calls.
            value = (list[0] == 1);
            list.RemoveRange(0, 1);
        }
        public static void FromList(List<byte> list, out Int16 value)
        {
            // For example, 0xFE, 0xFF gives 65534, and the Int16 cast turns it into -2.
            value = (Int16)(list[0] + (256 * list[1]));
            list.RemoveRange(0, 2);
        }
        public static void FromList(List<byte> list, out UInt16 value)
        {
            value = (UInt16)(list[0] + (256 * list[1]));
            list.RemoveRange(0, 2);
        }

        public static void FromList(List<byte> list, out UInt32 value)
        {
            UInt16 tmp;
            FromList(list, out tmp);
            value = tmp;
            FromList(list, out tmp);
            // For example, words 0x0001 then 0x0002 give 1 + 65536 * 2 = 131073.
            value += 65536 * (UInt32)tmp;
        }

        public static void FromList(List<byte> list, out DateTime value)
        {
            byte day = list[0];
            byte month = list[1];
            // Day and month are removed before the year is read, because the year read also
            // consumes from the front of the list.
            list.RemoveRange(0, 2);
            UInt16 year;
            FromList(list, out year);
            byte h = list[0];
            byte m = list[1];
            byte s = list[2];
            list.RemoveRange(0, 3);

            try
            {
                value = new DateTime(year, month, day, h, m, s);
            }
            catch (ArgumentException)
            {
                // An invalid stored date, such as all-zero bytes, becomes DateTime's default value
                // instead of throwing. The seven bytes are still consumed.
                value = new DateTime();
            }
        }

        bool TryParseFiUsTS(string parseString, out DateTime parsedDateTime)
        {
            bool parseStatus = false;
            // fi-FI is tried first, then en-US. The first culture that parses the string wins, so
            // an ambiguous day/month string is read the Finnish way.
            System.IFormatProvider[] tsFormats = { new CultureInfo("fi-FI"), new CultureInfo("en-US"), timeStampFormat };
            for (int formatId = 0; formatId < tsFormats.Length; formatId++)
            {
                parseStatus = DateTime.TryParse(parseString, tsFormats[formatId], DateTimeStyles.None, out parsedDateTime);
                if( parseStatus ) return parseStatus;
            }
            // If no culture parses the string, the result is set to DateTime.MinValue and false is
            // returned.
            parsedDateTime = DateTime.MinValue;
            return false;
        }

        /// <summary>
        /// Read parameters from XML string.
        /// </summary>
        /// <param name="xmlString"></param>
        public bool ReadFromString(string xmlString)
        {
            // Defaults are restored first so that any value absent from the XML keeps its factory
            // setting. A SubSchema-0 set is written without a SubSchema element, so SubSchema is
            // 0 until that element is read.
            SetDefaults();
            SubSchema = 0;
            m_xmlRdrSettings.ConformanceLevel = ConformanceLevel.Fragment;
            m_xmlRdrSettings.IgnoreWhitespace = true;
            m_xmlRdrSettings.IgnoreComments = true;
            XmlReader rdr = XmlReader.Create(new StringReader(xmlString), m_xmlRdrSettings);
            bool schemaok = false;
            bool ok = true;
            int loadcount = 0;
            
            // Both loops stop at the first failed value, so any later elements are not read.
            while (rdr.Read() && ok)
            {

                if (rdr.NodeType == XmlNodeType.Element && rdr.Name == ParameterNodeName)
                {
                    while (rdr.Read() && ok)
                    {
                        if (rdr.NodeType == XmlNodeType.Element)
                        {
                            if (rdr.Name == SerialNumberName)
                            {
                                loadcount++;
                                // A serial number of zero is treated as invalid.
                                ok = UInt32.TryParse(GetAttribute(rdr, "value"), out SerialNumber) && SerialNumber != 0;
                            }
                            else if (rdr.Name == SchemaName)
                            {
                                UInt16 schema;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out schema);
                                loadcount++;
                                // The loop continues on a wrong schema so that other values still
                                // load, but the final result is false.
                                schemaok = (schema == Schema);
                            }
                            else if (rdr.Name == ConfirmedName)
                            {
                                loadcount++;
                                UInt32 confirm;
                                ok = UInt32.TryParse(GetAttribute(rdr, "value"), out confirm);
                                // Only 0 or 1 are accepted. Any other number marks the whole load
                                // as failed.
                                if( confirm < 2 )
                                {
                                    AreConfirmed = (confirm == 1);
                                }
                                else
                                {
                                    ok = false;
                                }
                            }
                            else if (rdr.Name == TimeIdName)
                            {
                                loadcount++;
                                // Time is parsed with the same fi-FI format that WriteToString
                                // uses, so the string round-trips.
                                ok = DateTime.TryParse(GetAttribute(rdr, "value"), timeStampFormat, DateTimeStyles.None, out Time);
                            }
                            else if (rdr.Name == InstrNameNodeName)
                            {
                                loadcount++;
                                SetName(GetAttribute(rdr, "value"));
                            }
                            else if (rdr.Name == PushingPosName)
                            {
                                loadcount++;
                                // Pushing, sealing and free X positions must be greater than 1000.
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out PushingPos) && PushingPos > 1000;
                            }
                            else if (rdr.Name == SealingPosName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out SealingPos) && SealingPos > 1000;
                            }
                            else if (rdr.Name == FreeXPosName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out SledFreeXPos) && SledFreeXPos > 1000;
                            }
                            else if (rdr.Name == FluorescenceHVName)
                            {
                                loadcount++;
                                // The value is written to the backing field so that the FAM entry
                                // in LabelHVList is not overwritten. CheckParameterHVMatch can
                                // then compare it against the stored list, and values above 1250
                                // are rejected.
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out _FluorescenceHV) && !(FluorescenceHV > 1250);
                            }
                            else if (rdr.Name == TRFluorescenceHVName)
                            {
                                loadcount++;
                                // The value goes to the backing field for the same reason. The Tb
                                // and Eu list entries keep their stored values and are compared
                                // later.
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out _TRFluorescenceHV) && !(TRFluorescenceHV > 1250);
                            }
                            else if (rdr.Name == ThresholdName)
                            {
                                loadcount++;
                                // The value is stored as UInt16 but limited to the byte range 0 to
                                // 255.
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out Threshold) && !(Threshold > 255);
                            }
                            else if (rdr.Name == BackgroundLimitName)
                            {
                                loadcount++;
                                ok = UInt32.TryParse(GetAttribute(rdr, "value"), out BackgroundLimit);
                            }
                            else if (rdr.Name == DigiGainName)
                            {
                                loadcount++;
                                // DigitalGain must be in the range 0 to 7.
                                ok = byte.TryParse(GetAttribute(rdr, "value"), out DigitalGain) && DigitalGain < 8;
                            }
                            else if (rdr.Name == NormalizedBkgrName)
                            {
                                // One attribute is read per array slot, and loadcount is
                                // incremented before parsing. Attribute names use the first three
                                // label names, BgTb, BgEu and BgFam.
                                for (int i = 0; ok && i < NormalizedBackground.Length; ++i)
                                {
                                    loadcount++;
                                    // GetAttribute moves forward through the attributes and does
                                    // not rewind. It relies on the attributes appearing in the
                                    // order WriteToString writes them; an attribute that appears
                                    // earlier than expected is not found.
                                    ok = UInt32.TryParse(GetAttribute(rdr, "Bg" + LabelNames[i]), out NormalizedBackground[i]);
                                }
                            }
                            else if (rdr.Name == FlashCountName)
                            {
                                for (int i = 0; ok && i < FlashCount.Length; ++i)
                                {
                                    loadcount++;
                                    ok = UInt16.TryParse(GetAttribute(rdr, "Flashcount" + LabelNames[i]), out FlashCount[i]);
                                }
                            }
                            else if (rdr.Name == Reserved0Name)
                            {
                                for (int i = 0; ok && i < Reserved0.Length; ++i)
                                {
                                    loadcount++;
                                    ok = UInt32.TryParse(GetAttribute(rdr, "label" + (i + 1).ToString()), out Reserved0[i]);
                                }
                            }
                            else if (rdr.Name == FlashRefLowName)
                            {
                                for (int i = 0; ok && i < FlashRefLow.Length; ++i)
                                {
                                    loadcount++;
                                    ok = UInt16.TryParse(GetAttribute(rdr, "filter" + (i + 1).ToString()), out FlashRefLow[i]);
                                }
                            }
                            else if (rdr.Name == FlashRefHighName)
                            {
                                for (int i = 0; ok && i < FlashRefHigh.Length; ++i)
                                {
                                    loadcount++;
                                    ok = UInt16.TryParse(GetAttribute(rdr, "filter" + (i + 1).ToString()), out FlashRefHigh[i]);
                                }
                            }
                            else if (rdr.Name == BlockXEncoderName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out BlockXEncoder);
                            }
                            else if (rdr.Name == SealerXEncoderName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out SealerXEncoder);
                            }
                            else if (rdr.Name == MeasurementXEncName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out MeasurementXEncoder);
                            }
                            else if (rdr.Name.Length > BlockYEncoderName.Length && rdr.Name.StartsWith(BlockYEncoderName))
                            {
                                UInt32 index;
                                // The index comes from the digits after the prefix. For example,
                                // BlockYEncoder3 gives 3. Only 0 to 7 fit BlockEncoderPositions.
                                ok = UInt32.TryParse(rdr.Name.Substring(BlockYEncoderName.Length), out index);
                                if (ok)
                                {
                                    ok = UInt16.TryParse(GetAttribute(rdr, "value"), out BlockEncoderPositions[index]);
                                    loadcount++;
                                }
                            }
                            else if (rdr.Name.Length > SealerYEncoderName.Length && rdr.Name.StartsWith(SealerYEncoderName))
                            {
                                UInt32 index;
                                // The suffix digits select the slot. Only 0 to 3 fit
                                // SealerEncoderPositions.
                                ok = UInt32.TryParse(rdr.Name.Substring(SealerYEncoderName.Length), out index);
                                if (ok)
                                {
                                    ok = UInt16.TryParse(GetAttribute(rdr, "value"), out SealerEncoderPositions[index]);
                                    loadcount++;
                                }
                            }
                            else if (rdr.Name.Length > HeaterParAName.Length && rdr.Name.StartsWith(HeaterParAName))
                            {
                                // ParseHeaterParam matches the suffix against HeaterId names, the
                                // same names WriteToString uses. The two must stay consistent for
                                // a round trip.
                                ParseHeaterParam(rdr, HeaterParamA, HeaterParAName, ref ok, ref loadcount);
                            }
                            else if (rdr.Name.Length > HeaterParBName.Length && rdr.Name.StartsWith(HeaterParBName))
                            {
                                ParseHeaterParam(rdr, HeaterParamB, HeaterParBName, ref ok, ref loadcount);
                            }
                            else if (rdr.Name.Length > HeaterParCName.Length && rdr.Name.StartsWith(HeaterParCName))
                            {
                                ParseHeaterParam(rdr, HeaterParamC, HeaterParCName, ref ok, ref loadcount);
                            }
                            else if (rdr.Name == TestAndCalibMapName)
                            {
                                loadcount++;
                                ok = UInt32.TryParse(GetAttribute(rdr, "value"), out TestAndCalibMap);
                            }
                            else if (rdr.Name == PromptOffsetName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out PromptOffset);
                            }
                            else if (rdr.Name == ChassisTempOfsName)
                            {
                                loadcount++;
                                ok = Int16.TryParse(GetAttribute(rdr, "value"), out ChassisTempOffset);
                            }
                            else if (rdr.Name == ClutchClosedPosName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out ClutchClosedPos);
                            }
                            else if (rdr.Name == LeakageTbEuName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out LeakageTbEu);
                            }
                            else if (rdr.Name == SubSchemaName)
                            {
                                loadcount++;
                                ok = UInt16.TryParse(GetAttribute(rdr, "value"), out SubSchema);
                            }
                            else if (this.SubSchema == 1 && rdr.Name == LabelHVListName)
                            {
                                for (int i = 0; ok && i < LabelHVList.Length; ++i)
                                {
                                    loadcount++;
                                    ok = UInt16.TryParse(GetAttribute(rdr, LabelHVListElementName + (i + 1).ToString()), out LabelHVList[i]);
                                }
                            }
                            else 
                            {
                                // Any element that matches no earlier name is tried against the
                                // sled position names. If nothing matches, the element is ignored
                                // and not counted, although its extra value still makes the count
                                // check in the final result fail.
                                for (SledPositionIndex i = SledPositionIndex.Block1; ok && (int)i < Enum.GetValues(typeof(SledPositionIndex)).Length; ++i)
                                {
                                    if (rdr.Name == i.ToString())
                                    {
                                        loadcount++;
                                        // X and Y must both parse. The parsed values are written
                                        // straight into SledPositions, so a failed load can leave
                                        // some fields already overwritten.
                                        ok = UInt16.TryParse(GetAttribute(rdr, "X"), out SledPositions[(int)i].X) && UInt16.TryParse(GetAttribute(rdr, "Y"), out SledPositions[(int)i].Y);
                                        break;
                                    }
                                }
                            }
                        }

                    }
                }
            }

            rdr.Close();

            // A load succeeds only if the schema matches, every element parsed and passed its
            // range check, the number of values read equals StoredParameterCount exactly, the set
            // is marked confirmed, and the Tb, Eu and FAM label HVs agree with the channel HVs. A
            // missing or extra element changes the count and fails the load even when each value
            // is valid.
            return (schemaok && ok && loadcount == StoredParameterCount && AreConfirmed && CheckParameterHVMatch());
        }

        /// <summary>
        /// Internal string builder
        /// </summary>
        readonly StringBuilder m_paramBuilder = new StringBuilder();

        /// <summary>
        /// Xml reader settings
        /// </summary>
        readonly XmlReaderSettings m_xmlRdrSettings = new XmlReaderSettings();

        /// <summary>
        /// Xml writer settings
        /// </summary>
        readonly XmlWriterSettings m_xmlSettings = new XmlWriterSettings();

        /// <summary>
        /// Get an XML string of current parameters.
        /// </summary>
        /// <returns>XML parameters</returns>
        public string WriteToString()
        {
            m_xmlSettings.Indent = true;
            m_xmlSettings.IndentChars = "    ";
            
            // The shared builder is cleared so that each call returns only the current document.
            m_paramBuilder.Length = 0;
            XmlWriter writer = XmlWriter.Create(m_paramBuilder, m_xmlSettings);
            writer.WriteStartDocument();
            writer.WriteStartElement(ParameterNodeName);
            WriteElement(writer, SchemaName, Schema.ToString() );
            WriteElement(writer, ConfirmedName, AreConfirmed ? "1" : "0");
            // The fi-FI format matches what ReadFromString parses.
            WriteElement(writer, TimeIdName, Time.ToString(timeStampFormat));
            WriteElement(writer, SerialNumberName, SerialNumber.ToString());
            WriteElement(writer, InstrNameNodeName, InstrumentName);
                       
            // One element per enum member, named after that member, is written here.
            // ReadFromString matches sled positions by the same names.
            for (SledPositionIndex i = SledPositionIndex.Block1; (int)i < Enum.GetValues(typeof(SledPositionIndex)).Length; ++i)
            {
                writer.WriteStartElement(i.ToString());
                writer.WriteAttributeString("X", SledPositions[(int)i].X.ToString());
                writer.WriteAttributeString("Y", SledPositions[(int)i].Y.ToString());
                writer.WriteEndElement();
            }
            
            WriteElement(writer, PushingPosName, PushingPos.ToString());
            WriteElement(writer, SealingPosName, SealingPos.ToString());
            WriteElement(writer, FreeXPosName, SledFreeXPos.ToString());
            WriteElement(writer, FluorescenceHVName, FluorescenceHV.ToString());
            WriteElement(writer, TRFluorescenceHVName, TRFluorescenceHV.ToString());
            WriteElement(writer, ThresholdName, Threshold.ToString());
            WriteElement(writer, BackgroundLimitName, BackgroundLimit.ToString());
            WriteElement(writer, DigiGainName, DigitalGain.ToString());


            writer.WriteStartElement(NormalizedBkgrName);
            for (int i = 0; i < NormalizedBackground.Length; ++i)
            {
                writer.WriteAttributeString("Bg" + LabelNames[i], NormalizedBackground[i].ToString());
            }
            writer.WriteEndElement();
            
            writer.WriteStartElement(FlashCountName);
            for (int i = 0; i < FlashCount.Length; ++i)
            {
                writer.WriteAttributeString("Flashcount" + LabelNames[i], FlashCount[i].ToString());
            }
            writer.WriteEndElement();
            
            writer.WriteStartElement(Reserved0Name);
            for (int i = 0; i < Reserved0.Length; ++i)
            {
                writer.WriteAttributeString("label" + (i + 1).ToString(), Reserved0[i].ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement(FlashRefLowName);
            for (int i = 0; i < FlashRefLow.Length; ++i)
            {
                writer.WriteAttributeString("filter" + (i + 1).ToString(), FlashRefLow[i].ToString());
            }
            writer.WriteEndElement();

            writer.WriteStartElement(FlashRefHighName);
            for (int i = 0; i < FlashRefHigh.Length; ++i)
            {
                writer.WriteAttributeString("filter" + (i + 1).ToString(), FlashRefHigh[i].ToString());
            }
            writer.WriteEndElement();

            // Element names add the array index as a suffix, for example BlockYEncoder0 up to
            // BlockYEncoder7. The reader parses that suffix back into the index.
            for (int i = 0; i < BlockEncoderPositions.Length; ++i)
            {
                WriteElement(writer, BlockYEncoderName + i.ToString(), BlockEncoderPositions[i].ToString());
            }

            for (int i = 0; i < SealerEncoderPositions.Length; ++i)
            {
                WriteElement(writer, SealerYEncoderName + i.ToString(), SealerEncoderPositions[i].ToString());
            }

            // Element names add a HeaterId name after HeaterParA_. This requires HeaterId to have
            // a named member for each of the six indexes, or the numeric value is written instead.
            for (int i = 0; i < HeaterParamA.Length; ++i)
            {
                WriteElement(writer, HeaterParAName + ((HeaterId)i).ToString(), HeaterParamA[i].ToString() );
            }

            for (int i = 0; i < HeaterParamB.Length; ++i)
            {
                WriteElement(writer, HeaterParBName + ((HeaterId)i).ToString(), HeaterParamB[i].ToString());
            }

            for (int i = 0; i < HeaterParamC.Length; ++i)
            {
                WriteElement(writer, HeaterParCName + ((HeaterId)i).ToString(), HeaterParamC[i].ToString());
            }

            WriteElement(writer, BlockXEncoderName, BlockXEncoder.ToString());
            WriteElement(writer, SealerXEncoderName, SealerXEncoder.ToString());
            WriteElement(writer, MeasurementXEncName, MeasurementXEncoder.ToString());
            WriteElement(writer, TestAndCalibMapName, TestAndCalibMap.ToString());
            WriteElement(writer, PromptOffsetName, PromptOffset.ToString());
            WriteElement(writer, ChassisTempOfsName, ChassisTempOffset.ToString());
            WriteElement(writer, ClutchClosedPosName, ClutchClosedPos.ToString());
            WriteElement(writer, LeakageTbEuName, LeakageTbEu.ToString());
            
            // this is the subschema: write additional data needed for CDX-2 scan label HVs.
            if( SubSchema == 1 )
            {
                // Each subschema value written here accounts for one increment in the
                // StoredParameterCount for case 1.
                WriteElement(writer, SubSchemaName, SubSchema.ToString());

                writer.WriteStartElement(LabelHVListName);
                for (int i = 0; i < LabelHVList.Length; ++i)
                {
                    writer.WriteAttributeString(LabelHVListElementName + (i + 1).ToString(), LabelHVList[i].ToString());
                }
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            
            writer.WriteEndDocument();
            writer.Close();
            return m_paramBuilder.ToString();
        }

        /// <summary>
        /// For SubSchema 1, the Tb and Eu entries must equal TRFluorescenceHV and the FAM entry
        /// must equal FluorescenceHV. The Tex, Hil and sixth entries are not checked.
        /// </summary>
        public bool CheckParameterHVMatch()
        {
            
            // Not applicable to original parameter set
            if( SubSchema == 0 )
            {
                return true;
            }
            if (TRFluorescenceHV != LabelHVList[(int)ParamLabel.Tb] ||
                TRFluorescenceHV != LabelHVList[(int)ParamLabel.Eu] )
            {
                return false;
            }
            if (FluorescenceHV != LabelHVList[(int)ParamLabel.Fam])
            {
                return false;
            }

            return true;
        }

        private void ParseHeaterParam( XmlReader rdr, UInt16[] param, string name, ref bool parseOk, ref Int32 count )
        {
            // note cancel this file parsing if the parsing of any has failed!
            for( int i = 0; i < param.Length; ++i )
            {
                // The element name must match the prefix plus a HeaterId name exactly. If no name
                // matches, nothing is read and the count is not incremented.
                if (rdr.Name == name + ((HeaterId)i).ToString())
                {
                    parseOk = UInt16.TryParse(GetAttribute(rdr, "value"), out param[i]);
                    ++count;
                    break;
                }
            }
        }

        public void SetName( string name )
        {
            InstrumentName = name;
            // The name is kept in both InstrumentName and the identifier so that the two match.
            Identifier.Name = InstrumentName;
        }
    }
}
