using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using App;
using TalraLor;
using Xunit;

namespace Tests
{
    public class MainFormTests
    {
        private static MainForm Show()
        {
            MainForm form = new MainForm();
            form.Show();
            return form;
        }

        private static void Click(Form form, string button)
        {
            ((Button)form.Controls[button]).PerformClick();
        }

        [Fact]
        public void ScanSaysAtOnceThatNoDevicePasses()
        {
            new Device(StringConstants.Get(1652));
            using (MainForm form = Show())
            {
                // No device is open, as at start.
                ScsiState.DeviceHandle = IntPtr.Zero;
                Click(form, "button_Scan");
                Assert.Equal("デバイスが見つかりません", form.Controls["label_Status"].Text);
            }
        }

        [Fact]
        public void ReadShowsTheEntryOfTheFirstRowThatHoldsOne()
        {
            Device device = new Device("disk");
            using (MainForm form = Show())
            {
                Device.Open("E:");
                // LastStatus 1 selects device 1's column of the reader table: 0x4000 in the first
                // row and 0x6000 in the second.
                ScsiState.LastStatus = 1;
                Click(form, "button_Read");
                // The new image is all zeros, so neither row holds an entry and writing stays
                // disabled.
                Assert.Equal("エントリがありません", form.Controls["label_Title"].Text);
                Assert.False(form.Controls["button_Write"].Enabled);

                // Device 1's column of the second row.
                string header = "1 B " + StringConstants.Get(1810);
                // The header is padded to the 16 characters the reader skips before the value.
                string line = header.PadRight(16) + " Alpha  Beta" + StringConstants.Get(1803);
                // PadRight(512) fills the rest of the sector with spaces, matching the reader's
                // space-filled buffer.
                device.Write(0x6000, Encoding.ASCII.GetBytes(line.PadRight(512)));
                Click(form, "button_Read");
                // Title joins the words with one separator and appends the mode, hence "BetaB".
                Assert.Equal("Alpha" + StringConstants.Get(1886) + "BetaB", form.Controls["label_Title"].Text);
                Assert.Equal("Alpha" + StringConstants.Get(1883) + "Beta", form.Controls["textBox_Body"].Text);
                Assert.Equal("B", form.reader.Mode);
                // Both offsets come from the second row's last two columns, because that row held
                // the entry.
                Assert.Equal(0x20000u, form.reader.ReadOffset);
                Assert.Equal(0x28000u, form.reader.WriteOffset);
                Assert.True(form.Controls["button_Write"].Enabled);
            }
        }

        [Fact]
        public void WritePutsEachChunkAtItsAddressAndItsShiftedCopy()
        {
            Device device = new Device("disk");
            byte[] data = new byte[1000];
            new Random(2).NextBytes(data);
            string file = Path.Combine(device.Folder, "data.bin");
            File.WriteAllBytes(file, data);
            using (MainForm form = Show())
            {
                Device.Open("E:");
                form.reader.WriteOffset = 0x28000;
                form.WriteFile(file);
                Assert.Equal(50, ((ProgressBar)form.Controls["progressBar_Write"]).Value);
                Assert.Equal("50" + StringConstants.Get(1631), form.Controls["label_Progress"].Text);
            }
            // The padding bytes are zero, so the expected image is the data resized to 1024.
            Array.Resize(ref data, 1024);
            Assert.Equal(data, device.Read(0x28000, 1024));
            // 0x128000 is 0x28000 plus the 0x100000 shift of the copy.
            Assert.Equal(data, device.Read(0x128000, 1024));
        }

        [Fact]
        public void ParseHeaderFallsBackUnlessVersionOneAndAMode()
        {
            SaveFileReader reader = new SaveFileReader();
            // A single part falls back to the default mode.
            reader.ParseHeader(new[] { "1" });
            Assert.Equal(StringConstants.Get(1817), reader.Mode);
            // Version 2 is rejected even with a mode present.
            reader.ParseHeader(new[] { "2", "B" });
            Assert.Equal(StringConstants.Get(1817), reader.Mode);
            // Only the first letter of the second part becomes the mode.
            reader.ParseHeader(new[] { "1", "Cx" });
            Assert.Equal("C", reader.Mode);
        }

        [Fact]
        public void ParseSegmentsJoinsTheWordsAndAppendsModeToTheTitle()
        {
            SaveFileReader reader = new SaveFileReader();
            reader.Mode = StringConstants.Get(1817);
            // The surrounding spaces and trailing text are dropped. A single word needs no
            // separator, and under the default mode nothing is appended to Title.
            reader.ParseSegments("  One" + StringConstants.Get(1803) + " ");
            Assert.Equal("One", reader.Body);
            Assert.Equal("One", reader.Title);

            reader.Mode = "B";
            reader.ParseSegments("a b c");
            string separator = StringConstants.Get(1883);
            Assert.Equal("a" + separator + "b" + separator + "c", reader.Body);
            separator = StringConstants.Get(1886);
            Assert.Equal("a" + separator + "b" + separator + "cB", reader.Title);

            reader.ParseSegments(StringConstants.Get(1820));
            Assert.Equal(StringConstants.Get(1847), reader.Title);
            Assert.Equal(StringConstants.Get(1862), reader.Body);
        }
    }
}
