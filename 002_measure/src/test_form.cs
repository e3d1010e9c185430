/*
 * Wraps the archive control and exposes it through the public ucArchives2 field.
 */
using System.Windows.Forms;

namespace measure {
    public partial class test_form : Form {
        public test_form() {
            InitializeComponent();
            ucArchives2 = ucArchives1;
        }
    }
}
