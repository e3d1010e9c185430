/*
 * Shows a message panel whose OK and Cancel taps are recorded on a device object as its last
 * click, and whose wait for a tap is handed to that device instead of the base class's event. Each
 * time defaults are restored, the handlers are rebuilt to match whether a device is set. When no
 * device is set, they do nothing.
 */
using System;

namespace measure
{
    public class ucDeviceMessage : ucSimpleMessage
    {
        /// <summary>
        /// May be null; SetDefaults then installs handlers that do nothing.
        /// </summary>
        DeviceBase device;


        public ucDeviceMessage(DeviceBase device)
            : base()
        {
            this.device = device;
            SetDefaults();

        }

        private ucDeviceMessage()
            : base() {
            SetDefaults();
        }

        /// <summary>
        /// SetDefaults runs again because the handler kind (recording or no-op) is chosen from
        /// whether the device is null.
        /// </summary>
        public void SetDevice(DeviceBase device)
        {
            this.device = device;
            SetDefaults();
        }


        protected override void SetDefaults()
        {
            if (this.device != null)
            {
                // The lambdas read this.device when tapped, so they record on whichever device is
                // current at tap time.
                okClick = new Action(() => this.device.last_click = DeviceClick.ok);
                cancelClick = new Action(() => this.device.last_click = DeviceClick.cancel);
            }
            else
            {
                okClick = new Action(() => { });
                cancelClick = new Action(() => { });
            }
            base.SetDefaults();
        }

        /// <summary>
        /// The device does the waiting, so the base class's auto-reset event is not used here.
        /// </summary>
        protected override void WaitForClickAction()
        {
            this.device.wait_user_click();

        }

        public override void Show(string message, Action okClick, Action cancelClick, string okText, string cancelText)
        {
            // Clearing the last click first means a tap left over from an earlier message cannot
            // be read as the answer to this one.
            if (this.device != null)
                this.device.last_click = DeviceClick.none;    
            
            base.Show(message, okClick, cancelClick, okText, cancelText);
        }

        public new static void Main()
        {
            // Uses the private constructor, so there is no device; Hide resets okClick to the
            // no-op handler before the second call.
            var u = new ucDeviceMessage() { okClick = () => { } };
            u.okClick();
            u.Hide();
            u.okClick();
        }
    }
}
