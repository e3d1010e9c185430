/*
 * Checks library classes outside the screens: FTDI device lookup and the USB poller, the device
 * list for both coming from the FTD2XX_DEVICES environment variable; chip barcode decoding; run id
 * parsing; round trips of instrument parameters and settings through their XML strings; and a
 * numeric option over a spin box. Each test builds its own objects. The two USB tests share the
 * process-wide environment variable, so each one's next call sees the value it last set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Belnetor.GenomEraCDX;
using PeldeRen;
using Xunit;

namespace measure.Tests
{
    public class LibraryTests
    {
        [Fact]
        public void Ftdi_FindsAndOpensListedInstruments_AndNoneWithoutThem()
        {
            List<string> serials;
            // Two serials are listed, but the asserts expect find_devices to count one and return
            // only Ge000001.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "Ge000001,FT123456");
            var usb = new ftdi(1);
            Assert.Equal(1, usb.find_devices(out serials));
            Assert.Equal(new[] { "Ge000001" }, serials);
            Assert.Equal(ftdi.error.ok, usb.open_serial_number("Ge000001"));
            Assert.True(usb.is_open());
            Assert.Equal(ftdi.error.ok, usb.write("status\r"));
            string line;
            // The write succeeds, but no line comes back, so read_line ends in timeout rather than
            // ok. The close after it still succeeds.
            Assert.Equal(ftdi.error.timeout, usb.read_line(out line));
            Assert.Equal(ftdi.error.ok, usb.close());

            // An instrument after ten other FTDI devices is found too.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", string.Join(",", Enumerable.Range(10, 10).Select(i => "FT0000" + i)) + ",Ge000001");
            // Range(10, 10) yields FT000010 to FT000019, so Ge000001 stands eleventh in the list
            // and must still be counted, giving 1.
            Assert.Equal(1, usb.find_devices(out serials));

            // Setting the variable to null removes it. No device is found then, the serials list
            // comes back empty rather than null, and opening that serial fails.
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
            Assert.Equal(0, usb.find_devices(out serials));
            Assert.Empty(serials);
            Assert.Equal(ftdi.error.failed, usb.open("Ge000001"));
        }

        [Fact]
        public void UsbPoller_ReportsPluggedAndUnpluggedInstruments()
        {
            // Set from the poller's event handlers. The asserts wait up to five seconds on each.
            var connected = new ManualResetEventSlim();
            var disconnected = new ManualResetEventSlim();
            Environment.SetEnvironmentVariable("FTD2XX_DEVICES", "Ge000002");
            var poller = new USBPoller();
            // A connect counts only when the event carries exactly one serial. A disconnect counts
            // only for the node with serial Ge000002.
            poller.DeviceConnected += (node, device, serials) => { if (serials.Length == 1) connected.Set(); };
            poller.DeviceDisconnected += (node, device, serials) => { if (node.SerialNumber == "Ge000002") disconnected.Set(); };
            poller.Start(10, false);
            try
            {
                Assert.True(connected.Wait(5000));
                // Removing the variable empties the device list, which the poller must report as a
                // disconnect.
                Environment.SetEnvironmentVariable("FTD2XX_DEVICES", null);
                Assert.True(disconnected.Wait(5000));
            }
            finally
            {
                // Stopped in finally, so polling ends even when a wait times out and its assert
                // throws.
                poller.RequestStop(true);
            }
        }

        [Fact]
        public void ChipBarcodes_AreDecoded_AndAWrongOneRejected()
        {
            var set = new chip_barcodes();
            // The four codes go into the set's first four entries. The third has spaces around it,
            // and the fourth differs from the first only in its last digit.
            string[] codes = { "2601201231", "0012001232", " 2601201238 ", "2601201239" };
            for (int i = 0; i < codes.Length; i++)
                set.bc_tab[i].barcode = codes[i];
            // Fills lot number, chip serial and sample type for each entry from its barcode.
            set.decode_barcodes();

            Assert.Equal("26012", set.bc_tab[0].lot_number);
            Assert.Equal("0123", set.bc_tab[0].chip_serial_number);
            Assert.Equal("26012", set.bc_tab[1].lot_number);
            Assert.Equal("00123", set.bc_tab[1].chip_serial_number);
            // The spaces around the third code do not prevent decoding.
            Assert.Equal(e_sample_type.cleaning, set.bc_tab[2].sample_type);
            Assert.Equal(e_sample_type.unknown, set.bc_tab[3].sample_type);
            // decode reports failures as error values rather than throwing: a wrong last digit,
            // nine characters, or a letter at the end.
            Assert.Equal(chip_barcode.error.unknown_sample_type, new chip_barcode().decode(codes[3]));
            Assert.Equal(chip_barcode.error.wrong_string_length, new chip_barcode().decode("260120123"));
            Assert.Equal(chip_barcode.error.unknown_sample_type, new chip_barcode().decode("260120123A"));
        }

        [Fact]
        public void RunId_IsParsedAndFormatted()
        {
            // "12-05" splits at the dash into 12 and 5. Formatting 12 and 5 gives back "12-05", so
            // the count is written with a leading zero here.
            var run = new assay_result("12-05");
            uint number, count;
            Assert.True(run.assay_run_id_int(out number, out count));
            Assert.Equal(12u, number);
            Assert.Equal(5u, count);
            Assert.Equal("12-05", run.assay_run_id_string(number, count));
            // Without a dash, the parse returns false.
            Assert.False(new assay_result("12").assay_run_id_int(out number, out count));
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        public void InstrumentParameters_AreWrittenToXmlAndReadBack(ushort subSchema)
        {
            var parameters = new InstrumentParameters();
            // Run with sub-schema 0 and 1, so both are written and read back.
            parameters.SubSchema = subSchema;
            parameters.SerialNumber = 4711;
            parameters.AreConfirmed = true;
            parameters.ClutchClosedPos = 1234;
            parameters.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].Y = 4321;

            var back = new InstrumentParameters();
            // The text from WriteToString is read into a fresh object, and the fields set above
            // are compared.
            Assert.True(back.ReadFromString(parameters.WriteToString()));
            Assert.Equal(subSchema, back.SubSchema);
            Assert.Equal(4711u, back.SerialNumber);
            Assert.Equal(1234, back.ClutchClosedPos);
            Assert.Equal(4321, back.SledPositions[(int)InstrumentParameters.SledPositionIndex.Sealer].Y);

            parameters.AreConfirmed = false;
            // An unconfirmed set still writes, but ReadFromString on its text returns false.
            Assert.False(back.ReadFromString(parameters.WriteToString()));
        }

        [Fact]
        public void InstrumentSettings_AreWrittenToXmlAndReadBack()
        {
            var settings = new InstrumentSettings();
            settings.SealerChassisDifference = 800;
            var back = new InstrumentSettings();
            Assert.True(back.ReadFromString(settings.WriteToString()));
            Assert.Equal(800, back.SealerChassisDifference);
        }

        [Fact]
        public void NumericOption_OnASpinBox_TakesAWholeValue()
        {
            var upDown = new System.Windows.Forms.NumericUpDown();
            var option = new RemoteInstruments.NumericOption(new System.Windows.Forms.CheckBox(), new RemoteInstruments.NumericEditBox(upDown));
            // Enables the option and puts the uint 5 into the spin box as the decimal 5.
            option.SetValue(true, 5u);
            Assert.Equal(new object[] { 5m, true }, new object[] { upDown.Value, option.Enabled });
        }
    }
}
