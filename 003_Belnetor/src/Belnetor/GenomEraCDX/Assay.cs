/*
 * Builds an assay program for the analyser one encoded instruction at a time. Each Add method
 * fills the single shared AssayInstruction buffer through one of its Set methods and argument
 * calls, then hands the bytes to the analyser, which returns a position. Call instructions target
 * function addresses obtained from the analyser, with arguments taken from the movers and
 * parameters given to the constructor. Forward jumps and call return addresses are first emitted
 * as placeholders and later overwritten through the Store methods, so callers keep the positions
 * returned by the preceding Add. AddCheckException jumps to the position recorded by
 * AddHandleException, and Start asks the analyser to run what has been added.
 */
using System;
using System.Linq;
using Belnetor.CylaRex;

namespace Belnetor.GenomEraCDX
{
    internal class Assay
    {
        /// <summary>
        /// One buffer shared by every Add and Store method. Each Set call clears it, so an
        /// instruction must be sent with AddInstruction or StoreInstruction before the next one is
        /// begun, as AddMoverReset and AddMeasTRF do between their steps.
        /// </summary>
        AssayInstruction m_instruction = new AssayInstruction();

        Analyser m_analyser;
        MoverDevice[] m_movers;
        InstrumentParameters m_parameters;
        InstrumentSettings m_settings;

        /// <summary>
        /// Sent as the second argument of the TRF parameter call in AddMeasTRF, whatever values the
        /// caller passes.
        /// </summary>
        public const int FlashInterval = 10;

        /// <summary>
        /// Program position of the shared exception routine. It is set by AddHandleException and
        /// used as the jump target of every AddCheckException, and it stays zero until
        /// AddHandleException has run.
        /// </summary>
        public ushort ExceptionHandler;
        /// <summary>
        /// Set by AddProcessBlock to the position it was given; nothing in this class reads it.
        /// </summary>
        public ushort BlockRoutineStart;

        /// <summary>
        /// Elsewhere the movers array is indexed by casting InstrumentParameters.MotorIndex values,
        /// so its order has to follow that enumeration.
        /// </summary>
        public Assay(Analyser analyser, MoverDevice[] movers, InstrumentParameters parameters, InstrumentSettings settings)
        {
            m_analyser = analyser;
            m_movers = movers;
            m_parameters = parameters;
            m_settings = settings;
        }

        public InstrumentParameters Parameters { get { return this.m_parameters; } }
        public InstrumentSettings Settings { get { return this.m_settings; } }
        public MoverDevice[] Movers { get { return this.m_movers; } }

        //-------------------------------------------------------------------

        public ushort AddSetRegister(AssayRegister regId, byte value)
        {
            // This overload writes a one-byte immediate, which an int literal such as 0x00 selects
            // under C# overload rules, whereas 0x00u selects the four-byte overload below. The
            // immediate comes before the destination register.
            m_instruction.SetMove();
            m_instruction.AddArgument(1, value);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        /// <summary>
        /// Four-byte immediate form. Its fixed length matches StoreSetRegister, which is why
        /// AddCall writes its placeholder with 0x00u.
        /// </summary>
        public ushort AddSetRegister(AssayRegister regId, uint value)
        {
            m_instruction.SetMove();
            m_instruction.AddArgument(4, value);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        /// <summary>
        /// Operand order is source then destination, as in the immediate forms above.
        /// </summary>
        public ushort AddMoveRegister(AssayRegister src, AssayRegister dest)
        {
            m_instruction.SetMove();
            m_instruction.AddArgument(src);
            m_instruction.AddArgument(dest);
            return AddInstruction();
        }
        /// <summary>
        /// Rewrites the instruction already added at pos with a four-byte set-register. Its length
        /// equals that of AddSetRegister's uint form, so a placeholder written with that overload
        /// can be replaced in place. AddCall uses this to fill in the return address once the
        /// jump's position is known.
        /// </summary>
        public ushort StoreSetRegister(ushort pos, AssayRegister regId, uint value)
        {
            m_instruction.SetMove();
            m_instruction.AddArgument(4, value);
            m_instruction.AddArgument(regId);
            return StoreInstruction(pos);
        }

        /// <summary>
        /// Motor numbers go as two-byte immediates and speeds as four-byte ones. The argument count
        /// given to SetCall equals the number of AddArgument calls that follow, as in every call
        /// builder here.
        /// </summary>
        public ushort AddMotorSetSpeed(ushort motor, uint speed)
        {
            m_instruction.SetCall(m_analyser.AddressOfMotorSetSpeed(), AssayRetSize.UInt16, 2);
            m_instruction.AddArgument(2, (uint)motor);
            m_instruction.AddArgument(4, speed);
            return AddInstruction();
        }

        public ushort AddMotorSetHold(ushort motor, ushort power)
        {
            m_instruction.SetCall(m_analyser.AddressOfStepperSetHoldPower(), AssayRetSize.UInt16, 2);
            m_instruction.AddArgument(2, (uint)motor);
            m_instruction.AddArgument(2, (uint)power);
            return AddInstruction();
        }

        /// <summary>
        /// Resets the mover at that index, then restores the speed from that mover's own
        /// parameters.
        /// </summary>
        public ushort AddMoverReset(InstrumentParameters.MotorIndex moverIndex)
        {
            return AddMoverReset(Movers[(int)moverIndex], (uint)Movers[(int)moverIndex].Parameters.Speed);
        }

        public ushort AddMoverHome(MoverDevice mover)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverHomeAndCheck(), AssayRetSize.UInt16, 1);
            m_instruction.AddArgument(4, mover.AppMover);
            return AddInstruction();
        }

        /// <summary>
        /// Emits four instructions: the reset call, a copy of Result into Temp, the speed call, and
        /// a copy from Temp back to Result. The two copies bracket the speed call, so what the
        /// reset left in Result is put back after it.
        /// </summary>
        public ushort AddMoverReset(MoverDevice mover, uint speed)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverReset(), AssayRetSize.UInt16, 1);
            m_instruction.AddArgument(4, mover.AppMover);
            AddInstruction();

            AddMoveRegister(AssayRegister.Result, AssayRegister.Temp);

            m_instruction.SetCall(m_analyser.AddressOfMotorSetSpeed(), AssayRetSize.UInt16, 2);
            m_instruction.AddArgument(2, (uint)mover.Motor);
            m_instruction.AddArgument(4, speed);
            AddInstruction();

            return AddMoveRegister(AssayRegister.Temp, AssayRegister.Result);
        }

        public ushort AddMoverGoto(MoverDevice mover, uint destination)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverGoto(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(4, mover.AppMover);
            m_instruction.AddArgument(4, destination);
            return AddInstruction();
        }

        /// <summary>
        /// A negative offset is cast to uint, so its two's-complement pattern is sent as the
        /// four-byte immediate; for example, -1 goes as 0xFFFFFFFF.
        /// </summary>
        public ushort AddMoverMove(MoverDevice mover, int offset)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverMove(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(4, mover.AppMover);
            m_instruction.AddArgument(4, (uint)offset);
            return AddInstruction();
        }

        /// <summary>
        /// Same call as AddMoverGoto, but the destination is read from a register at run time
        /// instead of an immediate.
        /// </summary>
        public ushort AddMoverGotoReg(MoverDevice mover, AssayRegister regId)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverGoto(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(4, mover.AppMover);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        public ushort AddMoverGotoAndObserve(MoverDevice mover, uint destination)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverRunObserving(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(4, mover.AppMover);
            m_instruction.AddArgument(4, destination);
            return AddInstruction();
        }

        public ushort AddMoverGotoAndObserve(MoverDevice mover, AssayRegister regId)
        {
            m_instruction.SetCall(m_analyser.AddressOfMoverRunObserving(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(4, mover.AppMover);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        public ushort AddMoverGoto(InstrumentParameters.MotorIndex mover, uint destination)
        {
            return AddMoverGoto(this.m_movers[(byte)mover], destination);
        }

        /// <summary>
        /// Booleans are encoded as a one-byte immediate, 1 for true and 0 for false, as in the
        /// other enable methods.
        /// </summary>
        public ushort AddEnableXRetries(bool doEnable)
        {
            m_instruction.SetCall(m_analyser.AddressOfEnableXExit(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(1, (uint)(doEnable ? 0x1 : 0x0));
            return AddInstruction();
        }

        public ushort AddEnableYRetries(bool doEnable)
        {
            m_instruction.SetCall(m_analyser.AddressOfEnableYRetries(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(1, (uint)(doEnable ? 0x1 : 0x0));
            return AddInstruction();
        }

        /// <summary>
        /// The heater id is fixed to the sealer; only the timeout comes from the caller.
        /// </summary>
        public ushort AddSetSealerMaxWait(ushort timeout)
        {
            m_instruction.SetCall(m_analyser.AddressOfHeaterSetMaxWaitTime(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)HeaterId.Sealer);
            m_instruction.AddArgument(2, (uint)timeout);
            return AddInstruction();
        }

        /// <summary>
        /// The sealing position is read from the parameters when the program is built, not when it
        /// runs.
        /// </summary>
        public ushort AddToSealingPos()
        {
            m_instruction.SetCall(m_analyser.AddressOfToSealingSensor(), AssayRetSize.UInt16, 1);
            m_instruction.AddArgument(4, (uint)this.m_parameters.SealingPos);
            return AddInstruction();
        }

        public ushort AddToPushingPos()
        {
            m_instruction.SetCall(m_analyser.AddressOfToPushPosition(), AssayRetSize.UInt16, 1);
            m_instruction.AddArgument(4, (uint)this.m_parameters.PushingPos);
            return AddInstruction();
        }

        /// <summary>
        /// Unlike the neighbouring sealing calls, this one declares a one-byte return.
        /// </summary>
        public ushort AddCheckSealingPos()
        {
            m_instruction.SetCall(m_analyser.AddressOfCheckSealingPositions(), AssayRetSize.UInt8, 0);
            return AddInstruction();
        }

        public ushort AddCheckSealingSensors()
        {
            m_instruction.SetCall(m_analyser.AddressOfCheckSealingSensors(), AssayRetSize.UInt16, 0);
            return AddInstruction();
        }

        public ushort AddStartSealingTimeCheck()
        {
            m_instruction.SetCall(m_analyser.AddressOfStartSealingTimeCheck(), AssayRetSize.Void, 0);
            return AddInstruction();
        }

        /// <summary>
        /// The time argument comes from the given register rather than from an immediate.
        /// </summary>
        public ushort AddCheckSealing(AssayRegister timeReg)
        {
            m_instruction.SetCall(m_analyser.AddressOfCheckSealing(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(timeReg);
            return AddInstruction();
        }

        public ushort AddGetHeaterTemp(HeaterId heater)
        {
            m_instruction.SetCall(m_analyser.AddressOfHeaterGetTemperature(), AssayRetSize.UInt16, 1);
            m_instruction.AddArgument(2, (uint)heater);
            return AddInstruction();
        }

        public ushort AddSetHeaterTarget(HeaterId heater, ushort targetTemp)
        {
            m_instruction.SetCall(m_analyser.AddressOfHeaterSetTarget(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)heater);
            m_instruction.AddArgument(2, (uint)targetTemp);
            return AddInstruction();
        }

        public ushort AddEnableHeater(HeaterId heater, bool doEnable)
        {
            m_instruction.SetCall(m_analyser.AddressOfHeaterEnable(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)heater);
            m_instruction.AddArgument(1, (uint)(doEnable ? 0x1 : 0x0));
            return AddInstruction();
        }

        public ushort AddLogHeater(bool doEnable)
        {
            m_instruction.SetCall(m_analyser.AddressOfEnableTempLogging(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(1, (uint)(doEnable ? 0x1 : 0x0));
            return AddInstruction();
        }

        public ushort AddSetMeasTempCheck(bool doCheck)
        {
            m_instruction.SetCall(m_analyser.AddressOfHeaterSetMeasTempCheck(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(1, (uint)(doCheck ? 0x1 : 0x0));
            return AddInstruction();
        }

        public ushort AddGetChassisTemp()
        {
            m_instruction.SetCall(m_analyser.AddressOfTempControlGetTemperature(), AssayRetSize.UInt16, 0);
            return AddInstruction();
        }

        public ushort AddSetHV(ushort hv)
        {
            m_instruction.SetCall(m_analyser.AddressOfMeasurementSetHV(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)hv);
            return AddInstruction();
        }

        public ushort AddSetComparator(ushort comparator)
        {
            m_instruction.SetCall(m_analyser.AddressOfMeasurementSetComparatorThreshold(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)comparator);
            return AddInstruction();
        }

        /// <summary>
        /// Emits two calls in order: the first sets pulseCount with the fixed FlashInterval, and
        /// the second measures with channelCount and windowStart. The position returned is the one
        /// after the measure call.
        /// </summary>
        public ushort AddMeasTRF(ushort pulseCount, ushort channelCount, ushort windowStart)
        {
            m_instruction.SetCall(m_analyser.AddressOfSetTRFParameters(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)pulseCount);
            m_instruction.AddArgument(2, (uint)FlashInterval);
            AddInstruction();

            m_instruction.SetCall(m_analyser.AddressOfMeasureTRF(), AssayRetSize.UInt32, 2);
            m_instruction.AddArgument(2, (uint)channelCount);
            m_instruction.AddArgument(2, (uint)windowStart);
            return AddInstruction();
        }

        public ushort AddMeasPrompt(ushort flashCount)
        {
            m_instruction.SetCall(m_analyser.AddressOfMeasurementMeasurePrompt(), AssayRetSize.UInt32, 1);
            m_instruction.AddArgument(2, (uint)flashCount);
            return AddInstruction();
        }

        public ushort AddSendWakeUp()
        {
            m_instruction.SetCall(m_analyser.AddressOfSendWakeUp(), AssayRetSize.Void, 0);
            return AddInstruction();
        }

        /// <summary>
        /// Scales milliseconds by 1024/1000 with integer arithmetic, rounding down: 500 ms gives
        /// 512000 / 1000 = 512, and 1 ms gives 1. The product is a uint, so inputs above 4,194,303
        /// overflow before the division.
        /// </summary>
        public uint MillisecondsToTicks(uint milliseconds)
        {
            return (1024 * milliseconds) / 1000;
        }

        /// <summary>
        /// The conversion happens here, at build time. The register overload below passes the
        /// register's value unconverted.
        /// </summary>
        public ushort AddDelay(uint milliseconds)
        {
            m_instruction.SetCall(m_analyser.AddressOfDelay(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(4, MillisecondsToTicks(milliseconds));
            return AddInstruction();
        }

        public ushort AddDelay(AssayRegister regId)
        {
            m_instruction.SetCall(m_analyser.AddressOfDelay(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        /// <summary>
        /// AddLogInfo and AddLogIncident use the add-entry address, while both AddLogRegister
        /// overloads use the force-entry address. Within each pair they differ only in whether the
        /// info is an immediate or a register.
        /// </summary>
        public ushort AddLogInfo(ushort code, uint info)
        {
            m_instruction.SetCall(m_analyser.AddressOfEventLogAddEntry(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, code);
            m_instruction.AddArgument(4, info);
            return AddInstruction();
        }

        public ushort AddLogRegister(ushort code, uint info)
        {
            m_instruction.SetCall(m_analyser.AddressOfEventLogForceEntry(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)code);
            m_instruction.AddArgument(4, info);
            return AddInstruction();
        }

        public ushort AddLogRegister(ushort code, AssayRegister regId)
        {
            m_instruction.SetCall(m_analyser.AddressOfEventLogForceEntry(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)code);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        public ushort AddLogIncident(ushort code, AssayRegister infoReg)
        {
            m_instruction.SetCall(m_analyser.AddressOfEventLogAddEntry(), AssayRetSize.Void, 2);
            m_instruction.AddArgument(2, (uint)code);
            m_instruction.AddArgument(infoReg);
            return AddInstruction();
        }

        /// <summary>
        /// Compares a one-byte zero with Result and adds a JumpTrue placeholder whose destination
        /// is 0. The value returned is the position obtained after the compare, which callers pass
        /// to StoreJumpTrue to set the real target, so the jump is taken when Result is zero.
        /// </summary>
        public ushort AddJumpZero()
        {
            m_instruction.SetEqual();
            m_instruction.AddArgument(1, 0);
            m_instruction.AddArgument(AssayRegister.Result);
            var res = AddInstruction();

            AddJumpTrue(0);
            return res;
        }

        /// <summary>
        /// Same as AddJumpZero, except that the placeholder jump is taken when Result is not zero.
        /// </summary>
        public ushort AddJumpNotZero()
        {
            m_instruction.SetNotEqual();
            m_instruction.AddArgument(1, 0);
            m_instruction.AddArgument(AssayRegister.Result);
            var res = AddInstruction();

            AddJumpTrue(0);
            return res;
        }

        //-------------------------------------------------------------------

        public AssayInstruction Instruction { get { return this.m_instruction; } }

        /// <summary>
        /// Appends the current buffer on the analyser. Callers in this class treat the returned
        /// position as the place where the next instruction starts, and they store it as patch
        /// positions and return addresses.
        /// </summary>
        public ushort AddInstruction()
        {
            return m_analyser.AssayAddInstruction(m_instruction.Bytes);
        }

        /// <summary>
        /// Overwrites at pos instead of appending. The replacement should be as long as the
        /// instruction it replaces, which the placeholder pairs here keep: two-byte jump targets
        /// and four-byte set-register values.
        /// </summary>
        public ushort StoreInstruction(ushort pos)
        {
            return m_analyser.AssayStoreInstruction(pos, m_instruction.Bytes);
        }

        //-------------------------------------------------------------------

        public ushort AddCompareZero(AssayRegister regId, byte size)
        {
            // size sets the width of the zero immediate, for example 1 for MeasFlag and 2 for an
            // error code in Result. As in AddJumpZero, the returned position is the one passed to
            // StoreJumpTrue to set where the placeholder jump goes.
            m_instruction.SetEqual();
            m_instruction.AddArgument(size, 0);
            m_instruction.AddArgument(regId);
            var res = AddInstruction();

            m_instruction.SetJumpTrue(0);
            AddInstruction();

            return res;
        }

        /// <summary>
        /// Tests whether the register is less than the one-byte value. The caller must patch the
        /// placeholder JumpTrue through StoreJumpTrue with the returned position to give the jump
        /// its target.
        /// </summary>
        public ushort AddCompareAndJumpIfLess(AssayRegister regId, byte value)
        {
            m_instruction.SetLess();
            m_instruction.AddArgument(regId);
            m_instruction.AddArgument(1, value);
            var res = AddInstruction();

            m_instruction.SetJumpTrue(0);
            AddInstruction();

            return res;
        }

        /// <summary>
        /// Sets the hold power of the sealer and pusher motors back to their configured values;
        /// only the position after the second call is returned.
        /// </summary>
        public ushort AddResetSealingHold()
        {
            this.AddMotorSetHold(this.m_movers[(byte)InstrumentParameters.MotorIndex.Sealer].Motor, this.m_parameters.Motors[(byte)InstrumentParameters.MotorIndex.Sealer].HoldPower);
            return this.AddMotorSetHold(this.m_movers[(byte)InstrumentParameters.MotorIndex.Pusher].Motor, this.m_parameters.Motors[(byte)InstrumentParameters.MotorIndex.Pusher].HoldPower);
        }

        public ushort AddSetError(ushort error)
        {
            m_instruction.SetCall(m_analyser.AddressOfErrorSetLastError(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)error);
            return AddInstruction();
        }

        /// <summary>
        /// If MeasFlag is zero, the patched jump lands just after the wake-up call and skips it;
        /// otherwise the wake-up is sent. In both cases the flag is then cleared with a one-byte
        /// immediate.
        /// </summary>
        public void AddCheckMeasFlag()
        {
            var res = AddCompareZero(AssayRegister.MeasFlag, 1);
            var send = AddSendWakeUp();
            StoreJumpTrue(res, send);

            AddSetRegister(AssayRegister.MeasFlag, 0x00);
        }

        /// <summary>
        /// pos should be the position returned by the last Add, where this routine's first
        /// instruction lands. It becomes the target of every AddCheckException. At run time the
        /// routine gets and clears the error. If the error is zero, the patched jump skips the
        /// cleanup and Exit and lands on the jump through ExcRet back to the caller. A non-zero
        /// error turns the sealer heater off, resets hold power, logs AssayFailure, handles
        /// MeasFlag and exits.
        /// </summary>
        public ushort AddHandleException(ushort pos)
        {
            this.ExceptionHandler = pos;

            m_instruction.SetCall(m_analyser.AddressOfErrorGetAndClear(), AssayRetSize.UInt16, 0);
            AddInstruction();

            pos = AddCompareZero(AssayRegister.Result, 2);
            AddEnableHeater(HeaterId.Sealer, false);
            AddResetSealingHold();
            AddLogRegister((ushort)LogEvent.AssayFailure, 0x00u);
            AddCheckMeasFlag();
            this.m_instruction.SetExit();
            var next = AddInstruction();

            StoreJumpTrue(pos, next);
            this.m_instruction.SetJump(AssayRegister.ExcRet);
            return AddInstruction();
        }

        public ushort AddCall(ushort pos, ushort dest)
        {
            return AddCall(pos, dest, AssayRegister.Return);
        }

        /// <summary>
        /// Emits a four-byte set of retReg as a placeholder, then the jump to dest. Once the jump's
        /// end position res is known, the placeholder at pos is rewritten to load res, so the
        /// routine's jump through retReg resumes right after the call. pos must be the position
        /// returned by the instruction added just before, or another instruction is overwritten.
        /// </summary>
        public ushort AddCall(ushort pos, ushort dest, AssayRegister retReg)
        {
            AddSetRegister(retReg, 0x00u);
            var res = AddJump(dest);

            StoreSetRegister(pos, retReg, res);

            return res;
        }

        /// <summary>
        /// pos is the position returned by the instruction just added, so the error check runs
        /// right after that instruction, returning through ExcRet.
        /// </summary>
        public ushort AddCheckException(ushort pos)
        {
            return AddCall(pos, this.ExceptionHandler, AssayRegister.ExcRet);
        }

        public ushort AddEnableCommunication(bool doEnable)
        {
            m_instruction.SetCall(m_analyser.AddressOfEnableCommunication(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(1, (uint)(doEnable ? 0x1 : 0x0));
            return AddInstruction();
        }

        /// <summary>
        /// Moves Y with observing first, then X, both to the positions stored for that index, and
        /// then adds an error check after the X move.
        /// </summary>
        public ushort AddMoveToPos(InstrumentParameters.SledPositionIndex dest)
        {
            AddMoverGotoAndObserve(this.m_movers[(int)InstrumentParameters.MotorIndex.Y], (uint)this.m_parameters.SledPositions[(int)dest].Y);
            var res = AddMoverGoto(this.m_movers[(int)InstrumentParameters.MotorIndex.X], (uint)this.m_parameters.SledPositions[(int)dest].X);
            return AddCheckException(res);
        }

        /// <summary>
        /// The coordinates come from registers at run time. No error check is added here, unlike in
        /// AddMoveAndEnsurePos.
        /// </summary>
        public ushort AddMoveToPos(AssayRegister xReg, AssayRegister yReg)
        {
            m_instruction.SetCall(m_analyser.AddressOfSledGoto(), AssayRetSize.UInt16, 2);
            m_instruction.AddArgument(xReg);
            m_instruction.AddArgument(yReg);
            return AddInstruction();
        }

        public ushort AddTryMoveToPos(AssayRegister xReg, AssayRegister yReg)
        {
            m_instruction.SetCall(m_analyser.AddressOfTrySledGoto(), AssayRetSize.UInt16, 2);
            m_instruction.AddArgument(xReg);
            m_instruction.AddArgument(yReg);
            return AddInstruction();
        }

        /// <summary>
        /// Homes the clutch between two log entries, then moves X to the free position; no error
        /// check is added.
        /// </summary>
        public void AddExitBlock()
        {
            AddLogInfo((ushort)LogEvent.ReturnToStart, 0x00);
            this.AddMoverHome(m_movers[(int)InstrumentParameters.MotorIndex.Clutch]);
            AddLogInfo((ushort)LogEvent.ReturnToEnd, 0x00);
            AddMoverGoto(this.m_movers[(int)InstrumentParameters.MotorIndex.X], (uint)(this.m_parameters.SledFreeXPos));
        }

        /// <summary>
        /// Converts seconds to whole milliseconds by truncation, so 1.2345 gives 1234.
        /// </summary>
        public uint ConvertDelay(double delay)
        {
            return (uint)Math.Truncate(1000 * delay);
        }

        public ushort AddMoveAndEnsurePos(AssayRegister xReg, AssayRegister yReg)
        {
            var res = AddMoveToPos(xReg, yReg);
            return AddCheckException(res);
        }

        public ushort AddMoveAndCheckPos(AssayRegister xReg, AssayRegister yReg)
        {
            var res = AddTryMoveToPos(xReg, yReg);
            return AddCheckException(res);
        }

        /// <summary>
        /// The one-byte result of the Y attempt is tested next. The returned position is that of
        /// the placeholder jump taken when the result is non-zero.
        /// </summary>
        public ushort AddTryMoveY(AssayRegister yReg)
        {
            m_instruction.SetCall(m_analyser.AddressOfTryGotoYSpec(), AssayRetSize.UInt8, 1);
            this.m_instruction.AddArgument(yReg);
            AddInstruction();

            return AddJumpNotZero();
        }

        /// <summary>
        /// Builds a routine at pos that does the following in order. It moves to the coordinates in
        /// xReg and yReg with an error check, enables heater logging and closes the clutch between
        /// the incubation log entries. It then waits for the value in timeRegId, which the register
        /// form of AddDelay passes without tick conversion. Finally it leaves through AddExitBlock,
        /// disables logging with an error check and jumps through retRegId.
        /// </summary>
        public ushort AddProcessBlock(ushort pos, AssayRegister xReg, AssayRegister yReg, AssayRegister timeRegId, AssayRegister retRegId)
        {
            this.BlockRoutineStart = pos;

            AddMoveAndEnsurePos(xReg, yReg);
            AddLogHeater(true);
            AddLogInfo((ushort)LogEvent.StartOfIncubation, 0x00);
            this.AddMoverGoto(this.m_movers[(int)InstrumentParameters.MotorIndex.Clutch], (uint)this.m_parameters.ClutchClosedPos);
            AddLogInfo((ushort)LogEvent.EndOfIncubation, 0x00);
            AddDelay(timeRegId);
            AddExitBlock();
            AddCheckException(AddLogHeater(false));

            m_instruction.SetJump(retRegId);
            return AddInstruction();
        }

        public ushort AddSelectEmission(ushort filterNumber)
        {
            m_instruction.SetCall(m_analyser.AddressOfRequestEmissionFilter(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)filterNumber);
            return AddInstruction();
        }

        /// <summary>
        /// Sets the flash low and high limits before requesting the excitation filter, as three
        /// separate calls in that order.
        /// </summary>
        public ushort AddSelectExcitation(ushort filterNumber, ushort flashMin, ushort flashMax)
        {
            m_instruction.SetCall(m_analyser.AddressOfMeasurementSetFlashLowLimit(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)flashMin);
            AddInstruction();

            m_instruction.SetCall(m_analyser.AddressOfMeasurementSetFlashHighLimit(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)flashMax);
            AddInstruction();

            m_instruction.SetCall(m_analyser.AddressOfRequestExcitationFilter(), AssayRetSize.Void, 1);
            m_instruction.AddArgument(2, (uint)filterNumber);
            return AddInstruction();
        }

        /// <summary>
        /// The sensor number goes as a two-byte immediate, and the result is declared as one byte.
        /// </summary>
        public ushort AddCheckSensor(ushort sensor)
        {
            m_instruction.SetCall(m_analyser.AddressOfBinarySensorIsSensing(), AssayRetSize.UInt8, 1);
            m_instruction.AddArgument(2, sensor);
            return AddInstruction();
        }

        /// <summary>
        /// Computes Temp as CycleBackup plus Cycle and logs it. If both counters start at zero and
        /// AddCycleStart's code runs three times, Cycle is 3 and CycleBackup is 3 &lt;&lt; 16 =
        /// 196608, so the logged value is 196611.
        /// </summary>
        public void AddLogCycleId()
        {
            AddMoveRegister(AssayRegister.CycleBackup, AssayRegister.Temp);
            AddRegisterSum(AssayRegister.Cycle, AssayRegister.Temp);
            AddLogRegister((ushort)LogEvent.CycleID, AssayRegister.Temp);
        }

        /// <summary>
        /// Sets Loop with a one-byte immediate. It then adds 1 to Cycle through the two-byte ushort
        /// overload and 1 &lt;&lt; 16 to CycleBackup, which is too large for ushort and so takes
        /// the four-byte overload. The returned position follows the Loop set, so AddCycleEnd's
        /// jump back repeats the counting and logging but not the reset of Loop.
        /// </summary>
        public ushort AddCycleStart(byte repeats)
        {
            var res = AddSetRegister(AssayRegister.Loop, repeats);
            AddRegisterAdd(AssayRegister.Cycle, 1);
            AddRegisterAdd(AssayRegister.CycleBackup, 1 << 16);
            AddLogCycleId();
            return res;
        }

        /// <summary>
        /// dest is a program position, written as a two-byte immediate.
        /// </summary>
        public ushort AddJump(ushort dest)
        {
            this.m_instruction.SetJump(dest);
            return AddInstruction();
        }

        public ushort StoreJump(ushort pos, ushort dest)
        {
            this.m_instruction.SetJump(dest);
            return StoreInstruction(pos);
        }

        public ushort StoreJumpTrue(ushort pos, ushort dest)
        {
            this.m_instruction.SetJumpTrue(dest);
            return StoreInstruction(pos);
        }

        /// <summary>
        /// Operands keep the order given, so this overload tests register &lt; value, the next one
        /// tests value &lt; register, and the last tests reg0 &lt; reg1.
        /// </summary>
        public ushort AddLessThan(AssayRegister regId, uint value, byte valSize)
        {
            m_instruction.SetLess();
            m_instruction.AddArgument(regId);
            m_instruction.AddArgument(valSize, value);
            return AddInstruction();
        }

        public ushort AddLessThan(uint value, byte valSize, AssayRegister regId)
        {
            m_instruction.SetLess();
            m_instruction.AddArgument(valSize, value);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        public ushort AddLessThan(AssayRegister reg0, AssayRegister reg1)
        {
            m_instruction.SetLess();
            m_instruction.AddArgument(reg0);
            m_instruction.AddArgument(reg1);
            return AddInstruction();
        }

        public ushort AddJumpTrue(ushort dest)
        {
            m_instruction.SetJumpTrue(dest);
            return AddInstruction();
        }

        /// <summary>
        /// Returns through the Return register, which the two-argument AddCall fills.
        /// </summary>
        public ushort AddReturn()
        {
            m_instruction.SetJump(AssayRegister.Return);
            return AddInstruction();
        }

        /// <summary>
        /// Adds a two-byte immediate. C# picks this overload for constants that fit a ushort;
        /// larger values take the four-byte uint overload below.
        /// </summary>
        public ushort AddRegisterAdd(AssayRegister regId, ushort value)
        {
            m_instruction.SetAdd();
            m_instruction.AddArgument(2, (uint)value);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        public ushort AddRegisterAdd(AssayRegister regId, uint value)
        {
            m_instruction.SetAdd();
            m_instruction.AddArgument(4, value);
            m_instruction.AddArgument(regId);
            return AddInstruction();
        }

        /// <summary>
        /// Adds the src register into dest, which AddLogCycleId uses to build Temp.
        /// </summary>
        public ushort AddRegisterSum(AssayRegister src, AssayRegister dest)
        {
            m_instruction.SetAdd();
            m_instruction.AddArgument(src);
            m_instruction.AddArgument(dest);
            return AddInstruction();
        }

        public ushort AddCycleEnd(ushort cycleStart)
        {
            //subtract 1 from loop count
            m_instruction.SetSub();
            // With repeats = 3 the body runs three times: Loop drops to 2 and then 1, jumping back
            // to cycleStart each time, and at 0 the test fails and execution falls through.
            m_instruction.AddArgument(1, 1);
            m_instruction.AddArgument(AssayRegister.Loop);
            AddInstruction();

            //check if loop count is still above 0
            AddLessThan(0, 1, AssayRegister.Loop);
            //if so repeat the loop
            return AddJumpTrue(cycleStart);
        }

        /// <summary>
        /// Asks the analyser to start running the program added so far.
        /// </summary>
        public void Start()
        {
            m_analyser.AssayStart();
        }
    }
}
