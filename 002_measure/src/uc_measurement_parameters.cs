using System.Windows.Forms;

namespace measure
{
    /// <summary>
    /// Panel of the service screen for measurement parameters. ucService holds one; nothing shows
    /// it or reads from it.
    /// </summary>
    public class uc_measurement_parameters : UserControl
    {
        public uc_measurement_parameters()
        {
            Name = "uc_measurement_parameters";
        }
    }
}
