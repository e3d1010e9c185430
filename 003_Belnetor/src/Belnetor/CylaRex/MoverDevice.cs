using System;
using System.Text;
using RemoteInstruments;
using Belnetor.GenomEraCDX;

namespace Belnetor.CylaRex
{
    /// <summary>
    /// Represents the lowest-level Mover class: a Motor-Sensor combination. This is NOT the Basic mover which
    /// has a Translator and Encoder as well.
    /// </summary>
    public class MoverDevice
    {
        // Hardware Addresses
        public ushort Motor;
        public ushort HomeSensor;
        public uint Movement;
        public uint AppMover;
        public ushort EncoderHome;

        private Analyser m_analyser;

        // Local parameters
        public InstrumentParameters.MotorParameters Parameters;
        public readonly InstrumentParameters.MotorIndex motorIndex;

        #region Events
        /// <summary>
        /// Event Delegate for MoverDevice events
        /// </summary>
        /// <param name="finished">Did the action finish? true=yes, false=started action</param>
        /// <param name="description">Description of action</param>
        public delegate void MoverEventHandler(MoverDevice source, bool finished, string description);
        public event MoverEventHandler EventOccurred;
        #endregion

        // Set the Access level to motorIndex as readonly so that only the Constructor can set it.
        public MoverDevice(Analyser analyser, uint mover, InstrumentParameters.MotorIndex motorIndex) : this(analyser, mover)
        {
            // With the two-argument constructor motorIndex keeps its default value. Movement,
            // HomeSensor and Motor are resolved from the analyser once, at construction.
            this.motorIndex = motorIndex;
        }
        public MoverDevice(Analyser analyser, uint mover)
        {
            m_analyser = analyser;

            AppMover = mover;
            Movement = m_analyser.GetMovement(AppMover);
            HomeSensor = m_analyser.MovementGetSensor(Movement);
            Motor = m_analyser.MovementGetMotor(Movement);
        }

        /// <summary>
        /// Gets a mover parameter.
        /// </summary>
        /// <param name="moverParameter"></param>
        /// <returns>Value of parameter</returns>
        /// <exception cref="System.ApplicationException">Throws an ApplicationException</exception>
        public ushort GetParameter(Parameter moverParameter)
        {
            ushort ret_val = 0;

            switch (moverParameter)
            {
                case Parameter.SPEED:
                    ret_val = Parameters.Speed;
                    return ret_val;

                case Parameter.MIN_SPEED:
                    ret_val = Parameters.MinSpeed;
                    return ret_val;

                case Parameter.HOME_SPEED:
                    ret_val = Parameters.HomeSpeed;
                    return ret_val;

                case Parameter.ACCELERATION:
                    ret_val = Parameters.Acceleration;
                    return ret_val;

                case Parameter.DECELERATION:
                    ret_val = Parameters.Deceleration;
                    return ret_val;

                case Parameter.POWER:
                    ret_val = Parameters.Power;
                    return ret_val;

                case Parameter.HOLD_POWER:
                    ret_val = Parameters.HoldPower;
                    return ret_val;

                default:
                    // GetParameter throws ApplicationException for an unknown value, whereas
                    // SetParameter throws ArgumentException.
                    throw new System.ApplicationException("No such parameter type: " + moverParameter.ToString());
            } // switch
        }

        /// <summary>
        /// Set a mover parameter (typically this is not used unless specialized movements are required)
        /// </summary>
        /// <param name="moverParameter">Name of MoverParameter</param>
        /// <param name="value">Value to set it to</param>
        public void SetParameter(Parameter moverParameter, ushort value)
        {
            switch (moverParameter)
            {
                case Parameter.DECELERATION:
                    // The hardware is written first and the local copy updated only afterwards, so
                    // if the call throws, Parameters keeps the old value and no event is raised.
                    m_analyser.MotorSetDecelDV(Motor, value);
                    Parameters.Deceleration = value;
                    break;
                case Parameter.ACCELERATION:
                    m_analyser.MotorSetAccelDV(Motor, value);
                    Parameters.Acceleration = value;
                    break;
                case Parameter.HOLD_POWER:
                    m_analyser.StepperSetHoldPower(Motor, value);
                    // The field is a byte, so a value above 255 keeps only its low byte here,
                    // while the full ushort goes to the stepper.
                    Parameters.HoldPower = (byte)value;
                    break;
                case Parameter.HOME_SPEED:
                    m_analyser.AppMovemSetHomeSpeed(AppMover, value);
                    Parameters.HomeSpeed = value;
                    break;
                case Parameter.MIN_SPEED:
                    m_analyser.MotorSetMinSpeed(Motor, value);
                    Parameters.MinSpeed = value;
                    break;
                case Parameter.POWER:
                    m_analyser.MotorSetPower(Motor, value);
                    // Same byte truncation as hold power: the motor receives the full value, but
                    // the stored Power keeps only its low byte.
                    Parameters.Power = (byte)value;
                    break;
                case Parameter.SPEED:
                    m_analyser.MotorSetSpeed(Motor, value);
                    Parameters.Speed = value;
                    break;
                default:
                    throw new System.ArgumentException("No such parameter: " + moverParameter.ToString());
            } // switch
            // Parameters are set... Notify Listeners:
            InvokeMoverEvent(true, "parameter changed: " + moverParameter.ToString());
            
        }

        /// <summary>
        /// Set Motor parameters for this Mover
        /// </summary>
        public void SetMotorParameters()
        {
            // Pushes every cached value to the hardware. Home speed goes to AppMover, all other
            // settings go to Motor.
            m_analyser.MotorSetMinSpeed(Motor, Parameters.MinSpeed);
            m_analyser.MotorSetSpeed(Motor, Parameters.Speed);
            m_analyser.MotorSetAccelDV(Motor, Parameters.Acceleration);
            m_analyser.MotorSetDecelDV(Motor, Parameters.Deceleration);
            m_analyser.MotorSetPower(Motor, Parameters.Power);
            m_analyser.StepperSetHoldPower(Motor, Parameters.HoldPower);
            m_analyser.AppMovemSetHomeSpeed(AppMover, Parameters.HomeSpeed);
            // Parameters are set... Notify Listeners:
            InvokeMoverEvent(true, "parameter changed: all");
        }

        /// <summary>
        /// Reset the mover -- Reapplies (public) Motor Configuration parameters
        /// and resets sensor setting; DOES NOT actually move the mover.
        /// Allows Interruption to test things plus is safe in case you want
        /// to check for errors prior to moving...
        /// </summary>
        public void Reset()
        {
            InvokeMoverEvent(false, "reset");
            // The hardware reset comes before SetMotorParameters so the cached settings are
            // applied again afterwards. If the reset throws, listeners get the start event but no
            // finish event.
            m_analyser.MoverReset(AppMover);
            SetMotorParameters();
            InvokeMoverEvent(true, "reset");
        }

        public bool TestReset(double seconds)
        {
            // Sensor active but position unknown falls through to Reset below without any
            // movement; sensor active with position known returns true without resetting.
            if (m_analyser.BinarySensorIsSensing(HomeSensor))
            {
                // sensor is active...
                if (IsPositionKnown())
                {
                    return true;
                }
            }
            else
            {
                // sensor is not active
                // assume we are off home; just set the position and move to sensor
                m_analyser.MotorSetPosition(Motor, (uint)(1000 + Math.Round(seconds * Parameters.Speed)));

                try
                {
                    // The 990 limit sits just below the 1000 floor set on the line above. Only a
                    // DeviceException is caught and turned into false; any other exception still
                    // propagates to the caller.
                    m_analyser.HaltAtSensor(AppMover, true, 990);
                }
                catch (DeviceException)
                {
                    return false;
                }
            }

            // known state of Motor and Sensor so now reset
            try
            {
                // Runs after the sensor branch only, so the motor settings are applied again once
                // the motor and sensor state are known. A DeviceException here gives false rather
                // than an exception.
                Reset();
            }
            catch (DeviceException)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Finds the sensor and resets it. Throws a DeviceException if something is wrong...
        /// </summary>
        public void Home()
        {
            m_analyser.MoverHome(AppMover);
            // Homing is followed by reapplying the cached motor settings, as in Reset. No mover
            // events are raised here.
            SetMotorParameters();
        }

        /// <summary>
        /// Homes and then checks to ensure the sensor is active; if not active, 
        /// throws a device exception.
        /// </summary>
        public void HomeAndCheck()
        {
            m_analyser.MoverHomeAndCheck(AppMover);
            SetMotorParameters();
        }

        /// <summary>
        /// A safe way to move the mover to a specific position. This uses current settings for velocity
        /// so default values will be used and the velocity (speed) will not be set.
        /// </summary>
        /// <param name="position">Step position to go to</param>
        public void Goto(uint position)
        {
            InvokeMoverEvent(false, "goto " + position.ToString());
            // The finish event is raised only if the move returns normally, so a throw leaves
            // listeners with a start event only.
            m_analyser.MoverGoto(AppMover, position);
            InvokeMoverEvent(true, "goto " + position.ToString());
        }

        public void Move(int offset)
        {
            InvokeMoverEvent(false, "move " + offset.ToString());
            m_analyser.MoverMove(AppMover, offset);
            InvokeMoverEvent(true, "move " + offset.ToString());
        }

        public uint GetPosition()
        {
            return m_analyser.MotorGetPosition(Motor);
        }

        public int GetStepError()
        {
            // Home position minus saved position, cast to int. Example: home 1200 and saved 1195
            // give a step error of 5.
            return (int)(m_analyser.MovementGetHomePosition(Movement) - m_analyser.MovementGetSavedPosition(Movement));
        }

        public bool IsPositionKnown()
        {
            return m_analyser.AppMovemIsPositionKnown(AppMover);
        }

        #region Events

        /// <summary>
        /// Notifies listeners of events...
        /// </summary>
        /// <param name="finished"></param>
        /// <param name="description"></param>
        private void InvokeMoverEvent(bool finished, string description)
        {
            // Checks for no subscribers before invoking, since raising an event with no handlers
            // would throw.
            if (EventOccurred != null)
            {
                EventOccurred(this, finished, description);
            }
        }
        #endregion

        /// <summary>
        /// Used to check how many Listeners are currently registered to get updates
        /// regarding this Mover
        /// </summary>
        /// <returns>Integer: count of listeners</returns>
        public int EventListenerCount()
        {
            if (EventOccurred == null)
            {
                return 0;
            }
            // Returns the number of handlers subscribed; a handler added twice counts twice.
            return EventOccurred.GetInvocationList().Length;
        }

        public enum Parameter { SPEED, MIN_SPEED, HOME_SPEED, ACCELERATION, DECELERATION, POWER, HOLD_POWER };
    } // MoverDevice
} // namespace
