/*
 * Drives one analyser instrument through a server object: it connects, reads and edits the
 * calibration parameters, moves the sled and the other motors, selects optical filters, runs
 * fluorescence measurements, and reads sensors and heaters. Connect brings the device up, loads
 * parameters and subscribes the shared event manager to every mover before it raises the
 * connection event. The sled methods share a software-tracked sled position and the flags object.
 * Each sled move first resets the sled or runs obstacle checks, and then changes the tracked
 * position by the same offset that was sent to the mover. A small console entry point lists the
 * public methods of the instrument class.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using measure;
using Belnetor.GenomEraCDX;
using Belnetor.CylaRex;
using System.Windows;

namespace PeldeRen
{
    public class Instrument
    {
        /// <summary>
        /// Overshoot, in motor steps, for negative sled moves in slackless mode. It is also passed
        /// as an argument to the time-resolved measurement.
        /// </summary>
        public const int MaxSlack = 10;
        /// <summary>
        /// Y spacing in sled steps between consecutive measurement or sealer positions. For
        /// example, the value 6 in the measurement group lies 2 × 198 = 396 steps past the base
        /// position.
        /// </summary>
        public const int ChipDistance = 198;
        /// <summary>
        /// Encoder counts per motor step. A 100-step sled coordinate corresponds to 179.2 counts,
        /// which rounds to 179.
        /// </summary>
        public const double EncoderMotorRatio = 1.792;

        private InstrumentServer instrumentServer;
        /// <summary>
        /// Sled position kept in software. SledReset loads it from the movers and each SledMove
        /// adds its offset to it. SledGetPosition returns it only after the SledResetted flag is
        /// set.
        /// </summary>
        private InstrumentParameters.SledPosition sledPosition;

        /// <summary>
        /// Receives every mover event once Connect has registered the handlers, and carries the
        /// events this class raises itself.
        /// </summary>
        public readonly InstrumentEventManager1 eventManager = new InstrumentEventManager1();
        /// <summary>
        /// Flags that switch sled behaviour: Slackless, BlockCollisionSafe, the Ignore flags for
        /// obstacle checks, and SledResetted.
        /// </summary>
        public readonly InstrumentFlags flags = new InstrumentFlags();

        

        /// <summary>
        /// Only builds the server. No device communication happens until Connect.
        /// </summary>
        public Instrument(ftdi ftdi, IGenomeraLog logger)
        {
            instrumentServer = new InstrumentServer(ftdi, logger);
        }

        /// <summary>
        /// Steps run in a fixed order and any failure throws at once. A firmware mismatch stops
        /// before the service starts, and a failed parameter load stops before settings are
        /// initialised or events are registered.
        /// </summary>
        public void Connect()
        {
            if (!instrumentServer.Device.Connect())
            {
                throw new ApplicationException("Firmware mismatch.");
            }
            instrumentServer.ConnectService(true);
            instrumentServer.StartService();
            instrumentServer.LidCheckEnabled = false;
            if (!instrumentServer.LoadParameters())
            {
                throw new ApplicationException("Parameters can't be loaded.");
            }
            instrumentServer.InitializeSettings();
            ServiceInit();
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.ConnectionStart, true, "Connection started");
        }

        public void ServiceInit()
        {
            RegisterMoverEvents();
        }

        /// <summary>
        /// Refuses to subscribe a mover that already has listeners, so a second ServiceInit throws
        /// instead of delivering every event twice. Movers earlier in the list have already been
        /// subscribed when the throw happens.
        /// </summary>
        private void RegisterMoverEvents()
        {
            foreach(MoverDevice mover in instrumentServer.Movers)
            {
                if(mover.EventListenerCount() > 0)
                {
                    throw new ApplicationException("Mover events already registred.");
                }
                mover.EventOccurred += eventManager.MoverDevice_EventOccurred;
            }
        }

        public void Disconnect()
        {
            instrumentServer.Dispose();
        }

        public bool IsResponding(int retryCount)
        {
            return instrumentServer.IsResponding(retryCount);
        }

        public bool IsConnected()
        {
            return instrumentServer.CheckConnection() == InstrumentError.Success;
        }

        /// <summary>
        /// Serialises the parameters to XML and reads them back node by node. For each attribute it
        /// emits the node name, the attribute's position and its value. For example, an element
        /// Sled with attributes 10 and 20 produces "Sled-0:\t10\n" and "Sled-1:\t20\n". Attribute
        /// names are not included. Nodes without attributes add nothing, so the result can be
        /// empty.
        /// </summary>
        public string ParametersToString()
        {
            string parameters = "";
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            // Fragment conformance lets the reader accept several top-level nodes without
            // requiring one document element.
            settings.ConformanceLevel = System.Xml.ConformanceLevel.Fragment;
            settings.IgnoreWhitespace = true; //WhiteSpace between XmlNodes
            settings.IgnoreComments = true;

            string xmlParameters = GetParameters().WriteToString();
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new StringReader(xmlParameters));
            while (reader.Read())
            {
                for (int i = 0; i < reader.AttributeCount; i++)
                {
                    parameters += reader.Name + "-" + i.ToString() + ":\t" + reader.GetAttribute(i) + "\n";
                }
            }
            return parameters;
        }

        public void PrintParametersToConsole()
        {
            Console.Out.Write(ParametersToString());
        }

        /// <summary>
        /// Returns one correction per EncodedPosition value, in the order Enum.GetValues yields
        /// them, which is sorted by underlying value.
        /// </summary>
        public System.Windows.Point[] ParametersGetEncoderCorrctions()
        {
            System.Windows.Point[] encoderCorrections = new System.Windows.Point[EncodedPositionList.Length];

            for (int i = 0; i < EncodedPositionList.Length; i++)
            {
                encoderCorrections[i] = ParametersGetEncoderCorrction(EncodedPositionList[i]);
            }
            return encoderCorrections;
        }


        /// <summary>
        /// Builds a fresh array on every access, so the loops above re-read it on each iteration.
        /// </summary>
        private EncodedPosition[] EncodedPositionList
        {
            get
            {
                return (EncodedPosition[])Enum.GetValues(typeof(EncodedPosition));
            }
        }

        /// <summary>
        /// Converts the stored sled position from motor steps to encoder counts and subtracts the
        /// stored encoder position. For example, sled Y 100 gives 179.2, rounded to 179. With a
        /// stored encoder Y of 175 the correction is 4.
        /// </summary>
        public System.Windows.Point ParametersGetEncoderCorrction(EncodedPosition ep)
        {
            System.Windows.Point encoderPos = ParametersGetEncoderPosition(ep);
            System.Windows.Point sledPos = new System.Windows.Point((int)ParametersGetSledPosition(ep).X, (int)ParametersGetSledPosition(ep).Y); 
            return new System.Windows.Point()
            {
                X = (int)Math.Round(sledPos.X * Instrument.EncoderMotorRatio) - encoderPos.X,
                Y = (int)Math.Round(sledPos.Y * Instrument.EncoderMotorRatio) - encoderPos.Y
            };
        }

        public System.Windows.Point[] ParametersGetEncoderPositions()
        {
            System.Windows.Point[] encoderPositions = new System.Windows.Point[EncodedPositionList.Length];
            for (int i = 0; i < EncodedPositionList.Length; i++)
            {
                encoderPositions[i] = ParametersGetEncoderPosition(EncodedPositionList[i]);
            }
            return encoderPositions;
        }

        /// <summary>
        /// Stores each result at index (int)ep, which requires the enum values to run from 0 to
        /// Length−1 without gaps.
        /// </summary>
        public InstrumentParameters.SledPosition[] ParametersGetSledPositions()
        {
            InstrumentParameters.SledPosition[] sledPositions = new InstrumentParameters.SledPosition[EncodedPositionList.Length];


            foreach (EncodedPosition ep in EncodedPositionList)
            {
                sledPositions[(int)ep] = ParametersGetSledPosition(ep);
            }
            return sledPositions;
        }

        public System.Windows.Point ParametersGetEncoderPosition(EncodedPosition ep)
        {
            InstrumentParameters instrumentParameters = GetParameters();

            // The ordering of EncodedPosition decides the group: values up to Peltier use the
            // block X encoder, values up to Measure4 use the measurement X encoder, and values up
            // to Sealer4 use the sealer encoder table offset by 8. Reordering the enum shifts every
            // index below.
            if(ep <= EncodedPosition.Peltier)
            {
                return new System.Windows.Point(
                    instrumentParameters.BlockXEncoder,
                    instrumentParameters.BlockEncoderPositions[(int)ep]);
            }
            // Measurement positions index BlockEncoderPositions with the raw enum value, so that
            // table holds entries for both the block and the measurement groups.
            if(ep <= EncodedPosition.Measure4)
            {
                return new System.Windows.Point(
                    instrumentParameters.MeasurementXEncoder,
                    instrumentParameters.BlockEncoderPositions[(int)ep]);
            }
            // The sealer table is offset by 8, so enum value 8 reads entry 0 and value 9 reads
            // entry 1.
            if(ep <= EncodedPosition.Sealer4)
            {
                return new System.Windows.Point(
                    instrumentParameters.SealerXEncoder,
                    instrumentParameters.SealerEncoderPositions[(int)ep-8]);
            }
            // Any value above Sealer4 lands here.
            throw new ArgumentException("No such position: " + ep.ToString());
        }
        /// <summary>
        /// Block positions come straight from SledPositions. Measurement and sealer positions start
        /// from one base entry each, with Y stepped by ChipDistance per slot.
        /// </summary>
        public InstrumentParameters.SledPosition ParametersGetSledPosition(EncodedPosition ep)
        {

            InstrumentParameters instrumentParameters = GetParameters();
            if(ep <= EncodedPosition.Peltier)
            {
                return instrumentParameters.SledPositions[(int)ep];
            }
            if (ep <= EncodedPosition.Measure4)
            {
                InstrumentParameters.SledPosition sp = instrumentParameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement];
                // Value 4 adds nothing, so the Measurement base entry is the first chip. The sum
                // is cast to ushort, so a result above 65535 wraps.
                sp.Y += (ushort) (ChipDistance * ((ushort)ep - 4)); 
                return sp;
            }
            if (ep <= EncodedPosition.Sealer4)
            {
                InstrumentParameters.SledPosition sp = instrumentParameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer];
                // Same stepping as the measurement group, counted from value 8. Value 10, for
                // example, adds 396 to the Sealer base Y.
                sp.Y += (ushort) (ChipDistance * ((ushort)ep - 8));
                return sp;
            }
            throw new ArgumentException("No such position: " + ep.ToString());
        }
        /// <summary>
        /// Works as read, add, then write back. X is shared by the whole group, so adding to X for
        /// one position shifts X for every position in that group.
        /// </summary>
        public void ParametersAddToEncoderPosition(EncodedPosition ep, System.Windows.Point addToEncoderPosition)
        {
            System.Windows.Point encoderPosition = ParametersGetEncoderPosition(ep);
            encoderPosition.X += addToEncoderPosition.X;
            encoderPosition.Y += addToEncoderPosition.Y;
            ParametersSetEncoderPosition(ep, encoderPosition);
        }
        /// <summary>
        /// Changes the in-memory parameters only; SaveParameters is the separate call that hands
        /// them to the server to save. The ushort casts drop any fractional part.
        /// </summary>
        public void ParametersSetEncoderPosition(EncodedPosition ep, System.Windows.Point newEncoderPosition)
        {
            InstrumentParameters instrumentParameters = GetParameters();
            if(ep <= EncodedPosition.Peltier)
            {
                // Block positions share a single X encoder value, so this sets X for all of them.
                instrumentParameters.BlockXEncoder = (ushort)newEncoderPosition.X;
                instrumentParameters.BlockEncoderPositions[(int)ep] = (ushort)newEncoderPosition.Y;
                return;
            }
            if (ep <= EncodedPosition.Measure4)
            {
                instrumentParameters.MeasurementXEncoder = (ushort)newEncoderPosition.X;
                instrumentParameters.BlockEncoderPositions[(int)ep] = (ushort)newEncoderPosition.Y;
                return;
            }
            if (ep <= EncodedPosition.Sealer4)
            {
                
                instrumentParameters.SealerXEncoder = (ushort)newEncoderPosition.X;
                instrumentParameters.SealerEncoderPositions[(int)ep-8] = (ushort)newEncoderPosition.Y;
                return;
            }
            throw new ArgumentException("No such position: " + ep.ToString());
        }

        public void MoverGoto(InstrumentParameters.MotorIndex motorIndex, uint position)
        {
            GetMoverDevice(motorIndex).Goto(position);
        }
        public void MoverMove(InstrumentParameters.MotorIndex motorIndex, int offset)
        {
            GetMoverDevice(motorIndex).Move(offset);
        }
        /// <summary>
        /// Homes the motor only when its position is unknown, so repeated calls don't add a reset
        /// movement each time.
        /// </summary>
        public void MoverOptionalReset(InstrumentParameters.MotorIndex motorIndex)
        {
            if (!GetMoverDevice(motorIndex).IsPositionKnown())
            {
                GetMoverDevice(motorIndex).Reset();
            }
        }

        /// <summary>
        /// The MotorIndex value is used directly as the index into Movers, so the enum order must
        /// match the list order.
        /// </summary>
        private MoverDevice GetMoverDevice(InstrumentParameters.MotorIndex motorIndex)
        {
            return instrumentServer.Movers[(int)motorIndex];
        }
        public void MoverSetParameter(InstrumentParameters.MotorIndex motorIndex, MoverDevice.Parameter parameter, ushort value)
        {
            MoverDevice moverDevice = GetMoverDevice(motorIndex);
            moverDevice.SetParameter(parameter, value);
            eventManager.InvokeMoverEvent(InstrumentEventManager1.Actor.MoverParameters, "Parameters set for " + moverDevice.motorIndex.GetType().Name);
        }
        public UInt16 MoverGetPatameter(InstrumentParameters.MotorIndex motorIndex, MoverDevice.Parameter p)
        {
            return GetMoverDevice(motorIndex).GetParameter(p);
        }
        public void SetSerial(uint s)
        {
            instrumentServer.SerialNumber = s;
        }
        public void  SaveParameters()
        {
            instrumentServer.SaveParameters();
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Parameters, true);
        }
        public InstrumentParameters GetParameters()
        {
            return instrumentServer.Parameters;
        }

        /// <summary>
        /// TestAndCalibMap is a 32-bit mask. For example, index 3 tests bit 0x8.
        /// </summary>
        public bool GetTestAndCalibMapFlag(int index)
        {
            if(index < 0 || index > 31)
            {
                throw new ArgumentException("Index must be between 0 and 31: " + index.ToString());
            }
            return (instrumentServer.Parameters.TestAndCalibMap & (1 << index)) != 0;
        }
        public void SetTestAndCalibMapFlag(int index, bool setValue)
        {
            if(index < 0 || index > 31)
            {
                throw new ArgumentException("Index must be between 0 and 31: " + index.ToString());
            }
            if (setValue)
            {
                instrumentServer.Parameters.TestAndCalibMap |= (uint)(1 << index);
            }
            else
            {
                // Clears one bit by ANDing with the complement. Index 2, for example, ANDs with
                // ~0x4 and leaves every other bit unchanged.
                instrumentServer.Parameters.TestAndCalibMap &= ~(uint)(1 << index);
            }
        }
        /// <summary>
        /// Subtracts the raw reading from each axis's EncoderHome. With home 5000 and reading 4000
        /// the result is 1000 counts, and in motor units 1000/1.792 rounds to 558. When homeAtZero
        /// is false, 1792 counts are added, which is exactly 1000 motor steps at the ratio: 2792
        /// counts become 1558 steps.
        /// </summary>
        public Point EncoderGetPosition(StepUnit unit, bool homeAtZero)
        {
            ushort x, y;
            EncoderReadPositions(out x, out y);

            Point encoderPosition = new Point(instrumentServer.XMover.EncoderHome - x + (homeAtZero ? 0d : 1792d),
                instrumentServer.YMover.EncoderHome - y + (homeAtZero ? 0d : 1792d));

            if (unit == StepUnit.Motor)
            {
                encoderPosition.X = (int)Math.Round(encoderPosition.X / EncoderMotorRatio);
                encoderPosition.Y = (int)Math.Round(encoderPosition.Y / EncoderMotorRatio);
            }
            return encoderPosition;
        }
        /// <summary>
        /// Both values are encoder counts with home at zero. A positive X means the measured X is
        /// larger than the calibrated one.
        /// </summary>
        public Point EncoderGetError(EncodedPosition encodedPosition)
        {
            System.Windows.Point encPos = ParametersGetEncoderPosition(encodedPosition);
            System.Windows.Point measuredPos = EncoderGetPosition(StepUnit.Encoder, true);
            return new Point(measuredPos.X - encPos.X, measuredPos.Y - encPos.Y); 
        }
        private void EncoderReadPositions(out ushort x, out ushort y)
        {
            instrumentServer.Device.CymenoCpuReadEncoders(out x, out y);
        }

        /// <summary>
        /// The target comes from ParametersGetSledPosition, so measurement and sealer targets
        /// include their ChipDistance offsets.
        /// </summary>
        public Point SledGoto(EncodedPosition encodedPosition, bool runOutside)
        {
            InstrumentParameters.SledPosition position = ParametersGetSledPosition(encodedPosition);
            // The sled first backs out in X, to FreeXPosition or to the free X position. Only then does it
            // change Y and finally move in to the target X, so it never travels in Y while inside
            // the block.
            int nextPosX = runOutside ? InstrumentServer.FreeXPosition : GetParameters().SledFreeXPos;
            SledGotoX(nextPosX);
            SledGotoY(position.Y);
            SledGotoX(position.X);
            // Returns how far the sled landed from the calibrated encoder position, read after the
            // final X move.
            return EncoderGetError(encodedPosition);
        }
        /// <summary>
        /// Obstacle checks run first so the pusher, sealer and clutch are tested before the sled
        /// homes. Only then is the flag set and the tracked position copied from the movers.
        /// </summary>
        public void SledReset()
        {
            SledObstacleCheck();
            instrumentServer.ResetSled();
            flags.EnableFlag(InstrumentFlag.SledResetted, true);
            sledPosition.X = (ushort)instrumentServer.XMover.GetPosition();
            sledPosition.Y = (ushort)instrumentServer.YMover.GetPosition();
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.SledPositionUpdated, true);

        }

        /// <summary>
        /// In slackless mode a negative move goes 10 steps too far and comes back, so the final
        /// approach is always positive. For example, −50 becomes −60 then +10.
        /// </summary>
        private void SledMove(SledDirection sledDirection, int offset)
        {
            MoverDevice mover = sledDirection == SledDirection.X ? instrumentServer.XMover : instrumentServer.YMover;
            if(flags.IsFlagEnabled(InstrumentFlag.Slackless) && offset < 0)
            {
                mover.Move(offset - MaxSlack);
                mover.Move(MaxSlack);
            }
            else
            {
                mover.Move(offset);
            }
            // Negative offsets wrap through the ushort cast and wrap back in the addition. With X
            // at 100 and an offset of −50, the cast gives 65486 and the ushort sum 65586 wraps to
            // 50.
            sledPosition.X += (ushort)((sledDirection == SledDirection.X) ? offset : 0);
            sledPosition.Y += (ushort)((sledDirection == SledDirection.Y) ? offset : 0);
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.SledPositionUpdated, true);
        }

        /// <summary>
        /// The checks may reset the sled and refresh sledPosition. The difference is computed after
        /// they return, so it uses the refreshed value. The move is relative, so it is only as
        /// accurate as the tracked position.
        /// </summary>
        public void SledGotoX(int newPosition)
        {
            SledResetAndObstacleChecks();
            SledMove(SledDirection.X, newPosition - sledPosition.X);
        }
        public void SledGotoY(int newPosition)
        {
            SledResetAndObstacleChecks();
            SledMove(SledDirection.Y, newPosition - sledPosition.Y);
        }
        /// <summary>
        /// Relative move; the offset is used as given, with no target bound.
        /// </summary>
        public void SledMoveX(int offset)
        {
            SledResetAndObstacleChecks();
            SledMove(SledDirection.X, offset); ;
        }
        public void SledMoveY(int offset)
        {
            SledResetAndObstacleChecks();
            SledMove(SledDirection.Y, offset); ;
        }
        /// <summary>
        /// Case example: sled X below SledFreeXPos, target below Measurement, BlockCollisionSafe
        /// off and runOutside false. The sled only backs out to SledFreeXPos and does not use the
        /// safe X position.
        /// </summary>
        public void SledGoto(InstrumentParameters.SledPositionIndex i, bool runOutside)
        {
            // Block positions are the indices below Measurement and the X values below SledFreeXPos.
            bool firstIsInBlock = (SledGetPosition().X < GetParameters().SledFreeXPos);
            bool isSecondInBlock = (i < InstrumentParameters.SledPositionIndex.Measurement);
            bool blockCollisionFlag = flags.IsFlagEnabled(InstrumentFlag.BlockCollisionSafe);
            // Safe x move should be done if we go to a new location and at least one of those locations
            // are in the block, unless the optimization flag says we should not.
            if(runOutside || 
                !isSecondInBlock || 
                (isSecondInBlock && blockCollisionFlag && firstIsInBlock))
            {
                SledGotoSafeX();
                // When block-collision-safe mode is on, the sled first goes to the Y of the
                // Measurement position. It then returns to free X before it enters a block
                // position.
                if (isSecondInBlock && blockCollisionFlag)
                {
                    // The position above the optical tips, for instance
                    SledGotoY(GetParameters().SledPositions[(int)InstrumentParameters.SledPositionIndex.Measurement].Y);
                    SledGotoX(GetParameters().SledFreeXPos);
                }
            }
            else
            {
                // Neither end needs the full retreat, so backing out to SledFreeXPos is enough
                // before changing Y.
                SledGotoX(GetParameters().SledFreeXPos);
            }
            // Y is changed only at a free X, then X moves in last.
            SledGotoY(GetParameters().SledPositions[(int)i].Y);
            SledGotoX(GetParameters().SledPositions[(int)i].X);
        }
        public void SledGoHome()
        {
            throw new ApplicationException("Not tested");
        }
        /// <summary>
        /// Before the first reset the tracked position is not loaded yet, so this reads the movers
        /// directly.
        /// </summary>
        public InstrumentParameters.SledPosition SledGetPosition()
        {
            return !flags.IsFlagEnabled(InstrumentFlag.SledResetted)
                ? new InstrumentParameters.SledPosition((ushort)instrumentServer.XMover.GetPosition(), (ushort)instrumentServer.YMover.GetPosition())
                : new InstrumentParameters.SledPosition(sledPosition.X, sledPosition.Y);
        }

        public int SledGetStepErrorX()
        {
           return instrumentServer.XMover.GetStepError();
        }

        public int SledGetStepErrorY()
        {
            return instrumentServer.YMover.GetStepError();
        }

        public void SledGotoSafeX()
        {
            SledGotoX(InstrumentServer.FreeXPosition);
        }
        /// <summary>
        /// Each device is tested unless its Ignore flag is set. The arguments passed to TestReset
        /// are used as given.
        /// </summary>
        public void SledObstacleCheck()
        {
            if (!flags.IsFlagEnabled(InstrumentFlag.IgnorePusher))
            {
                instrumentServer.Pusher.TestReset(4);
            }
            if (!flags.IsFlagEnabled(InstrumentFlag.IgnoreSealer))
            {
                instrumentServer.Sealer.TestReset(1);
            }
            if (!flags.IsFlagEnabled(InstrumentFlag.IgnoreClutch))
            {
                instrumentServer.Clutch.TestReset(1);
            }
        }
        /// <summary>
        /// Resets when the sled was never reset or either axis lost its position. SledReset runs
        /// the obstacle check itself, so the early return avoids doing it twice.
        /// </summary>
        private void SledResetAndObstacleChecks()
        {
            if(!flags.IsFlagEnabled(InstrumentFlag.SledResetted)
                || !instrumentServer.XMover.IsPositionKnown()
                || !instrumentServer.YMover.IsPositionKnown())
            {
                SledReset();
                return;
            }
            SledObstacleCheck();
        }

        /// <summary>
        /// Excitation slot 2 is used for Fam and slot 1 for everything else. The emission slot is
        /// the label value plus one, which matches the direct Tb/Eu/Fam methods only if those
        /// labels are 0, 1 and 2.
        /// </summary>
        public void FiltersSelect(FluorescenceLabel label)
        {
            MoverOptionalReset(InstrumentParameters.MotorIndex.ExcitationFilter);
            MoverOptionalReset(InstrumentParameters.MotorIndex.EmissionFilter);
            ExFilterSelect(label == FluorescenceLabel.Fam ? 2 : 1);
            EmFilterSelect((int)label + 1);
        }

        public UInt16 ExFilterIndex()
        {
            return instrumentServer.Device.ExcitationFilterGetFilterPos();
        }
        public UInt16 EmFilterIndex()
        {
            return instrumentServer.Device.EmissionFilterGetFilterPos();
        }
        public void ExFilterReset()
        {
            instrumentServer.ExcitationFilterReset();
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.ExcitationFilter, true, "reset");
        }
        public void ExFilterSelect(int filterIndex)
        {
            instrumentServer.SelectExcitationFilter((UInt16)filterIndex);
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.ExcitationFilter, true, "filter: " + filterIndex.ToString());
        }
        public void EmFilterReset()
        {
            instrumentServer.EmissionFilterReset();
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.EmissionFilter, true, "reset");
        }
        public void EmFilterSelect(int filterIndex)
        {
            instrumentServer.SelectEmissionFilter((uint)filterIndex);
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.EmissionFilter, true, "filter: " + filterIndex.ToString());
        }
        /// <summary>
        /// HV above 1250 is rejected before any filter moves. Time-resolved labels use threshold
        /// 255 and Fam uses digital gain 0, and any other label throws after the filters have
        /// already been selected.
        /// </summary>
        private UInt32 Measure(UInt16 hv, UInt16 flashCount, FluorescenceLabel label) 
        {
            if (hv > 1250)
            {
                throw new ApplicationException("HV can not be more than 1250 volts: " + hv.ToString());
            }
            
            FiltersSelect(label);
            switch (label)
            {
                case FluorescenceLabel.Europium:
                case FluorescenceLabel.Terbium:
                    return MeasureGetTR(flashCount, hv, 255);
                case FluorescenceLabel.Fam:
                    return MeasureGetPrompt(flashCount, hv, 0);
                default:
                    throw new ApplicationException("Illegal label type: " + label.ToString());
            }

        }
        /// <summary>
        /// Takes the flash count, HV and gain from the loaded parameters instead of from arguments.
        /// </summary>
        public UInt32 MeasureGetFam()
        {
            MoverOptionalReset(InstrumentParameters.MotorIndex.ExcitationFilter);
            MoverOptionalReset(InstrumentParameters.MotorIndex.EmissionFilter);
            ExFilterSelect(2);
            EmFilterSelect(3);
            return MeasureGetPrompt(GetParameters().FlashCount[(int)FluorescenceLabel.Fam], GetParameters().FluorescenceHV, GetParameters().DigitalGain);
        }
        /// <summary>
        /// Excitation slot 1 and emission slot 1, with the shared TR HV and threshold.
        /// </summary>
        public UInt32 MeasureGetTb()
        {
            MoverOptionalReset(InstrumentParameters.MotorIndex.ExcitationFilter);
            MoverOptionalReset(InstrumentParameters.MotorIndex.EmissionFilter);
            ExFilterSelect(1);
            EmFilterSelect(1);
            return MeasureGetTR(GetParameters().FlashCount[(int)FluorescenceLabel.Terbium], GetParameters().TRFluorescenceHV, GetParameters().Threshold);
        }
        public UInt32 MeasureGetEu()
        {
            MoverOptionalReset(InstrumentParameters.MotorIndex.ExcitationFilter);
            MoverOptionalReset(InstrumentParameters.MotorIndex.EmissionFilter);
            ExFilterSelect(1);
            EmFilterSelect(2);
            return MeasureGetTR(GetParameters().FlashCount[(int)FluorescenceLabel.Europium], GetParameters().TRFluorescenceHV, GetParameters().Threshold);
        }
        /// <summary>
        /// Reads 28 bytes from the result address and pairs them into 14 little-endian 16-bit
        /// counts. For example, bytes 0x34 and 0x12 give 4660.
        /// </summary>
        public int[] MeasureGetPromptCounts()
        {
            int[] counts = new int[14];
            Analyser device = instrumentServer.Device;
            uint measurementResult = device.MeasurementGetResultAddress();
            device.ReadMemory(measurementResult, 28);
            for (int i = 0; i < 28; i += 2)
            {
                counts[i / 2] = (int)device.MemoryBlock[i] + 256 * device.MemoryBlock[i + 1];
            }
            return counts;
        }

        
        /// <summary>
        /// HV, gain and the flash limits 0 to 4000 are sent again before every measurement, so
        /// earlier device settings don't carry over.
        /// </summary>
        public UInt32 MeasureGetPrompt(UInt16 flashCount, UInt16 hv, byte gain)
        {
            Analyser device = instrumentServer.Device;
            device.MeasurementSetHV(hv);
            device.MeasurementSetDigitalGain(gain);
            device.MeasurementSetFlashLowLimit(0);
            device.MeasurementSetFlashHighLimit(4000);      
            return device.MeasurementMeasurePrompt(flashCount);
        }
        
        public UInt32 MeasureGetReference() { return instrumentServer.Device.MeasurementGetLatestReference(); }

        public UInt32 MeasureGetTR(UInt16 flashCount, UInt16 hv, UInt16 threshold)
        {
            Analyser device = instrumentServer.Device;
            device.MeasurementSetComparatorThreshold(threshold);
            device.MeasurementSetHV(hv);
            device.MeasurementSetFlashLowLimit(0);
            device.MeasurementSetFlashHighLimit(4000);

            return device.Measure(flashCount, 90, Instrument.MaxSlack, 40);
        }
        
        /// <summary>
        /// Measures one flash at a time and keeps the largest of the 14 counts after each flash.
        /// The count each flash returns is discarded. A flashCount of 0 returns 0.
        /// </summary>
        public UInt32 MeasureGetPromptPeak(UInt16 flashCount, UInt16 hv, byte gain)
        {
            Analyser device = instrumentServer.Device;
            device.MeasurementSetHV(hv);
            device.MeasurementSetDigitalGain(gain);
            device.MeasurementSetFlashLowLimit(0);
            device.MeasurementSetFlashHighLimit(4000);
            UInt32 signalMax = 0;
            for (int i = 0; i < flashCount; i++)
            {
                device.MeasurementMeasurePrompt(1);
                int flashPeak = MeasureGetPromptCounts().Max();
                signalMax = (UInt32)Math.Max(signalMax, flashPeak);
            }
            return signalMax;
        }

        /// <summary>
        /// Same decoding as MeasureGetPromptCounts, reading through the server's device on every
        /// access.
        /// </summary>
        public int[] MeasureGetRawPromptValues()
        {
            int[] counts = new int[14];
            uint measurementResult = instrumentServer.Device.MeasurementGetResultAddress();
            instrumentServer.Device.ReadMemory(measurementResult, 28);
            for (int i = 0; i < 14; i++)
            {
                counts[i] = instrumentServer.Device.MemoryBlock[i * 2] + 256 * instrumentServer.Device.MemoryBlock[i * 2 + 1];
            }
            return counts;
        }

        /// <summary>
        /// Maps each byte to the char with the same code, one character per byte. If no bytes come
        /// back, the result is an empty string.
        /// </summary>
        public string ReadBarCode()
        {
            string barcode = "";
            instrumentServer.Device.ReadBarcode(500);
            foreach (byte c in instrumentServer.Device.Barcode)
            {
                barcode += ((char)c).ToString();
            }
            return barcode;
        }
        public void ClutchOpen()
        {
            // Opening uses a fixed position, while closing uses the calibrated ClutchClosedPos.
            instrumentServer.Clutch.Goto(1000);
        }
        public void ClutchClose()
        {
            instrumentServer.Clutch.Goto(GetParameters().ClutchClosedPos);
        }
        /// <summary>
        /// Dedicated binary sensors are read directly, and home sensors are read through the
        /// matching mover's HomeSensor. Any value not listed throws.
        /// </summary>
        public bool SensorIsSensing(Sensor sensor)
        {
            Analyser device = instrumentServer.Device;
            switch (sensor)
            {
                case Sensor.Lid:
                    return device.BinarySensorIsSensing(instrumentServer.LidSensor);
                case Sensor.Chip:
                    return device.BinarySensorIsSensing(instrumentServer.ChipSensor);

                case Sensor.Excitation_Filter:
                    return device.BinarySensorIsSensing(instrumentServer.ExcitationSensor);

                case Sensor.Excitation_Filter_Home:
                    return device.BinarySensorIsSensing(instrumentServer.ExcitationHomeSensor);
                case Sensor.Emission_Filter_ID:
                    return device.BinarySensorIsSensing(instrumentServer.EmissionIdSensor);
                case Sensor.Emission_Filter_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.EmissionFilter);
                case Sensor.Sealer_Down:
                    return device.BinarySensorIsSensing(instrumentServer.SealerDownSensor);
                case Sensor.Sealer_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.Sealer);
                case Sensor.Puhsher_Up:
                    return device.BinarySensorIsSensing(instrumentServer.PusherUpSensor);
                case Sensor.Pusher_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.Pusher);
                case Sensor.Sled_X_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.X);
                case Sensor.Sled_Y_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.Y);
                case Sensor.Clutch_Home:
                    return SensorHomeIsSensing(InstrumentParameters.MotorIndex.Clutch);
            }
            throw new ApplicationException("No such sensor implemented: " + sensor.ToString());
        }
        public bool SensorHomeIsSensing(InstrumentParameters.MotorIndex motorIndex)
        {
            return instrumentServer.Device.BinarySensorIsSensing(instrumentServer.Movers[(int)motorIndex].HomeSensor);
        }
        /// <summary>
        /// Reads the position the device saved for the pushing mover's movement, without starting a
        /// search first.
        /// </summary>
        public int PusherUpSensorEdge()
        {
            uint pushingMover = instrumentServer.Device.PusherGetPushingMover();
            uint pushingMovement = instrumentServer.Device.GetMovement(pushingMover);
            return (int)instrumentServer.Device.MovementGetSavedPosition(pushingMovement);
        }
        /// <summary>
        /// Runs the down-sensor search first, then reads the position saved for the sealing
        /// movement.
        /// </summary>
        public int SealerDownSensorEdge()
        {
            instrumentServer.SealerSearchDownSensor();
            uint sealingMover = instrumentServer.Device.SealerGetSealingMover();
            uint sealingMovement = instrumentServer.Device.GetMovement(sealingMover);
            return (int)instrumentServer.Device.MovementGetSavedPosition(sealingMovement);
        }
        /// <summary>
        /// Inserts an underscore before each digit 1, 2 or 3, so a Heater named X2 maps to HeaterId
        /// X_2. Enum.Parse throws if no HeaterId has the resulting name.
        /// </summary>
        public static Belnetor.GenomEraCDX.HeaterId ParseHeaterId(Heater heater)
        {
            string heaterString = heater.ToString().Replace("1", "_1").Replace("2", "_2").Replace("3", "_3");
            HeaterId id = (HeaterId)Enum.Parse(typeof(HeaterId), heaterString);
            return id;
        }

        /// <summary>
        /// The Block name must equal a Heater name exactly, or Enum.Parse throws.
        /// </summary>
        public static Heater ParseHeater(Block block)
        {
            return (Heater)Enum.Parse(typeof(Heater), block.ToString());
        }
        /// <summary>
        /// The inverse of ParseHeaterId: every underscore is removed, so X_2 becomes X2.
        /// </summary>
        public static Heater ParseHeater(Belnetor.GenomEraCDX.HeaterId heaterId)
        {
            return (Heater)Enum.Parse(typeof(Heater), heaterId.ToString().Replace("_", ""));
        }
        /// <summary>
        /// Chassis is handled by the temperature controller and every other heater by its HeaterId.
        /// The same split is used by all the heater methods below.
        /// </summary>
        public void HeaterSetOffset(Heater heater, short offset)
        {
            if (heater == Heater.Chassis)
            {
                instrumentServer.Device.TempControlSetOffset(offset);
            }
            else
            {
                instrumentServer.Device.HeaterSetOffset(ParseHeaterId(heater), offset);
            }
        }
        public void HeaterSetOn(Heater heaterType, bool setOn)
        {
            if (heaterType == Heater.Chassis)
            {
                instrumentServer.Device.TempControlEnable(setOn);
            }
            else
            {
                instrumentServer.Device.HeaterEnable((ushort)ParseHeaterId(heaterType), setOn);
            }
            Console.WriteLine("Offset: " + instrumentServer.Settings.FanTempOffset.ToString());
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Heater, !setOn);
        }


        public bool HeaterIsOn(Heater heaterType)
        {
            if (heaterType == Heater.Chassis)
            {
                return instrumentServer.Device.TempControlIsEnabled();
            }
            return instrumentServer.Device.HeaterIsOn(ParseHeaterId(heaterType));
        }
        /// <summary>
        /// Chassis targets are sent in tenths of a degree and heaters in hundredths, so 37 °C
        /// becomes 370 or 3700. Values past the ushort range wrap, which happens above 655 °C for
        /// heaters.
        /// </summary>
        public void HeaterSetTarget(Heater heaterType, uint tempInCelcius)
        {
            if (heaterType == Heater.Chassis)
            {
                instrumentServer.Device.TempControlSetTargetTemperature((ushort)Math.Round(10d * tempInCelcius));
            }
            else
            {
                instrumentServer.Device.HeaterSetTargetTemperature(ParseHeaterId(heaterType), (ushort)Math.Round(100d * tempInCelcius));
            }
            eventManager.InvokeInstrumentEvent(InstrumentEventManager1.Actor.HeaterTarget, true);
        }
        /// <summary>
        /// Divides by the same scale used when setting the target, so both kinds return plain
        /// degrees.
        /// </summary>
        public double HeaterGetTemperatureInCelcisus(Heater heaterType)
        {
            if (heaterType == Heater.Chassis)
            {
                return instrumentServer.Device.TempControlGetTemperature() / 10d;
            }
            return instrumentServer.Device.HeaterGetTemperature(ParseHeaterId(heaterType)) / 100d;
        }
        /// <summary>
        /// For the chassis, the time is sent as the temperature-check time instead of a heater wait
        /// time.
        /// </summary>
        public void HeaterSetMaxWaitTime(Heater heaterType, ushort timeInSeconds)
        {
            if (heaterType == Heater.Chassis)
            {
                instrumentServer.Device.TempControlSetTempCheckTime(timeInSeconds);
            }
            else
            {
                instrumentServer.Device.HeaterSetMaxWaitTime(ParseHeaterId(heaterType), timeInSeconds);
            }
        }
        public double HeaterGetTarget(Heater heater)
        {
            if (heater == Heater.Chassis)
            {
                return instrumentServer.Device.TempControlGetTargetTemperature() / 10d;
            }
            return instrumentServer.Device.HeaterGetTargetTemperature(ParseHeaterId(heater)) / 100d;
        }
    }

    /// <summary>
    /// Prints every public method of Instrument, including those inherited from object, sorted by
    /// ordinal name so uppercase names come before lowercase ones.
    /// </summary>
    class ListMethods
    {
        static void Main()
        {
            System.Reflection.MethodInfo[] methodInfos = typeof(Instrument).GetMethods();

            // Sort methods by name.
            Array.Sort(methodInfos, (left, right) => string.Compare(left.Name, right.Name, StringComparison.Ordinal));

            // Display information for all methods.
            for (int i = 0; i < methodInfos.Length; i++)
            {
                System.Console.WriteLine(methodInfos[i]);
            }
        }
    }
}
