/*
 * Turns device notifications into instrument events, each tagged with an Actor, a finished flag
 * and a description, and passes them to subscribers. MoverDevice callbacks are routed by motor
 * index, or to MoverParameters when they report a parameter change. They then go through
 * InvokeInstrumentEvent to EventOccurred. A separate MoverEventOccurred event is raised through
 * InvokeMoverEvent. Raising either event with no subscribers does nothing.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows.Forms;
using Belnetor.GenomEraCDX;
using Belnetor.CylaRex;

namespace PeldeRen
{
    public class InstrumentEventManager1
    {
        // Step 1: Define an event type
        public enum Actor
        {
            // Control
            ConnectionStart,
            ConnectionEnd,
            // Heater
            HeaterTarget,
            Heater,
            // Sled and sealer
            Sled,
            SledPositionUpdated,
            Sealer,
            Pusher,
            // Filters
            ExcitationFilter,
            EmissionFilter,
            Clutch,
            // Flashlamp
            FlashLamp,
            // Lightcollector
            Light_collector,
            Sealer_heater,
            // Blocks
            Block_1,
            Block_2,
            Block_3,
            // Other
            Peltier,
            // Measure
            Measure,
            // Parameters
            Parameters,
            /// <summary>
            /// Used for any mover notification whose description contains "parameter changed",
            /// whatever the motor.
            /// </summary>
            MoverParameters,
            Embo_parameters
        }

        /// <summary>
        /// Signature of both events. InvokeMoverEvent always passes true for finished.
        /// </summary>
        public delegate void Handler(Actor actor, bool finished, String description);

        // Step 2: Define some variables
        public event Handler EventOccurred;

        // Step 3: Define invoker
        public void InvokeMoverEvent(Actor actor, String description)
        {
            if (MoverEventOccurred != null)
                MoverEventOccurred(actor, true, description);
        }
        public void InvokeInstrumentEvent(Actor actor, Boolean finished, String description)
        {
            if (EventOccurred != null)
            {
                // Subscribers run first and the console line is written after them. So the line
                // appears only when someone is subscribed, and it is skipped if a handler throws.
                EventOccurred(actor, finished, description);
                
                Console.Out.WriteLine("IE: " + actor.ToString() + ", " + finished.ToString() + ", " + description);
            }
        }

        public void InvokeInstrumentEvent(Actor actor, Boolean finished)
        {
            InvokeInstrumentEvent(actor, finished, "");
        }

        public void MoverDevice_EventOccurred(MoverDevice source, Boolean finished, String description)
        {
            // This check comes before the motor switch, so parameter-change reports never reach
            // the per-motor actors. The description must not be null, because Contains is called
            // on it.
            if (description.Contains("parameter changed"))
            {
                this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.MoverParameters, finished, description);
                return;
            }

            // X and Y both map to Sled, so subscribers cannot tell the two axes apart by Actor
            // alone. The description is forwarded unchanged.
            switch (source.motorIndex)
            {
                case InstrumentParameters.MotorIndex.X:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Sled, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.Y:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Sled, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.Sealer:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Sealer, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.Pusher:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Pusher, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.Clutch:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.Clutch, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.EmissionFilter:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.EmissionFilter, finished, description);
                    break;
                case InstrumentParameters.MotorIndex.ExcitationFilter:
                    this.InvokeInstrumentEvent(InstrumentEventManager1.Actor.ExcitationFilter, finished, description);
                    break;
                default:
                    // Any other motor index throws here, and the exception goes back to the code
                    // that invoked this callback.
                    throw new ArgumentOutOfRangeException("Invalid motor index");
            }
        }


        /// <summary>
        /// Raised only by InvokeMoverEvent, which does not go through InvokeInstrumentEvent, so no
        /// console line is written for it.
        /// </summary>
        public event Handler MoverEventOccurred;
    }
}
