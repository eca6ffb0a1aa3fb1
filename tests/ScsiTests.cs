using System;
using System.Runtime.InteropServices;
using App;
using TalraLor;
using Xunit;

namespace Tests
{
    public class ScsiTests
    {
        [Fact]
        public void DriveScannerWritesAndReadsBack()
        {
            Device device = new Device("disk");
            DriveScanner scanner = new DriveScanner();
            byte[] source = new byte[1024];
            new Random(1).NextBytes(source);
            Assert.NotEqual(new IntPtr(-1), Device.Open("E:"));

            // Writes two 512-byte chunks of source, at 0x1000 and 0x1200.
            scanner.WriteInChunks(source, 0, 0x1000, 512, 1024);
            scanner.WriteScsiData(Device.Bytes(7, 512), 0, 0x3000, 512);

            Assert.Equal(source, device.Read(0x1000, 1024));
            // The result is a 4096-byte buffer filled with the first argument, with the 512 bytes
            // read at its start.
            byte[] read = scanner.ReadScsiData(0x20, 0, 0x1200, 512);
            Assert.Equal(new ArraySegment<byte>(source, 512, 512), new ArraySegment<byte>(read, 0, 512));
            Assert.Equal(Device.Bytes(0x20, 4096 - 512), new ArraySegment<byte>(read, 512, 4096 - 512));
            Assert.Equal(Device.Bytes(7, 512), new ArraySegment<byte>(scanner.ReadScsiData(0, 0, 0x3000, 512), 0, 512));
            // Past the end of the image the device refuses.
            Assert.Equal(Device.Bytes(0x55, 4096), scanner.ReadScsiData(0x55, 0, 4u << 20, 512));
        }

        [Fact]
        public void BlockAddressIsInBlockSizeUnitsForListedLunsAndIn512ByteUnitsForOthers()
        {
            Device device = new Device("disk");
            _scsi_io_ io = new _scsi_io_();
            Device.Open("E:");
            // The image holds byte value 1 at 2048 and 2 at 4096.
            device.Write(2048, Device.Bytes(1, 512));
            device.Write(4096, Device.Bytes(2, 512));
            byte[] data = new byte[512];

            // LUN 0 with blockSize 512: address 4096 is block 8, read at byte 4096.
            Assert.Equal(1, io.ReadSCSI_Data(data, 0, 4096, 512));
            Assert.Equal(2, data[0]);
            // With blockSize 1024, address 4096 is block 4, which the image holds at byte 2048.
            io.ReadSCSI_Data(data, 0, 4096, 1024);
            Assert.Equal(1, data[0]);
            // LUN 3 ignores blockSize and counts in 512-byte units, so the read is again at byte
            // 4096.
            io.ReadSCSI_Data(data, 3, 4096, 1024);
            Assert.Equal(2, data[0]);

            // Writes follow the same mapping: LUN 0 lands at 2048, LUN 3 at 4096.
            Assert.Equal(1, io.WriteSCSI_Data(Device.Bytes(3, 512), 0, 4096, 1024));
            io.WriteSCSI_Data(Device.Bytes(4, 512), 3, 4096, 1024);
            Assert.Equal(3, device.Read(2048, 1)[0]);
            Assert.Equal(4, device.Read(4096, 1)[0]);
        }

        [Fact]
        public void ConnectionCheckTellsTheTwoDevicesApartByTheirIdentification()
        {
            string[] identifications = { "other", StringConstants.Get(1652), StringConstants.Get(1701) };
            for (uint expected = 0; expected < 3; expected++)
            {
                // One drive at a time: Connect looks each drive up among the mounts that Mono lists.
                new Device(identifications[expected]);
                DriveScanner scanner = new DriveScanner();
                Assert.Equal(1, scanner.GetDriveNameCount());
                // Cleared on each pass so the status checked below comes from this drive alone.
                ScsiState.LastStatus = 0;
                Device.Open("E:");
                // An unknown identification gives 0 and the two known ones give 1 and 2; the
                // handle is closed to -1 in every case.
                Assert.Equal((int)expected, scanner.ScsiIo.ConnectionCheck(0));
                Assert.Equal(expected, scanner.GetLastStatus());
                Assert.Equal(new IntPtr(-1), ScsiState.DeviceHandle);
            }
        }

        [Fact]
        public void ConnectionListKeepsTheFirstDeviceSetOnly()
        {
            _scsi_io_ io = new _scsi_io_();
            io.ConnectionListInit();
            // -1 while the device is not in the list.
            Assert.Equal(-1, io.PreConnectionCheck(3));
            io.SetConnectionDevice(3);
            Assert.Equal(0, io.PreConnectionCheck(3));
            // The single slot is already taken, so 5 is not listed, yet ConnectionDevice still
            // becomes 5.
            io.SetConnectionDevice(5);
            Assert.Equal(-1, io.PreConnectionCheck(5));
            Assert.Equal(5u, ScsiState.ConnectionDevice);
        }

        [Fact]
        public void MemcmpTellsEqualFromDifferent()
        {
            _scsi_io_ io = new _scsi_io_();
            byte[] a = { 1, 2, 3, 4 };
            byte[] b = { 9, 2, 3, 5 };
            // Only count bytes from each start are compared; indexes 1 and 2 hold 2 and 3 in both
            // arrays.
            Assert.Equal(0, io.memcmp(a, 1, b, 1, 2));
            Assert.Equal(1, io.memcmp(a, 0, b, 0, 4));
            // A zero count compares equal.
            Assert.Equal(0, io.memcmp(a, 0, b, 0, 0));
        }

        [Fact]
        public void GetSizeCountsTheSenseBufferItHolds()
        {
            _scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_ passThrough = new _scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_();
            // A 64-bit process: the 56-byte structure, Filler, 128 sense bytes.
            Assert.Equal(56u + 4 + 128, passThrough.GetSize());
            // GetSize follows the sense buffer actually held: 56 + 4 + 32 = 92.
            passThrough.ucSenseBuf = new byte[32];
            Assert.Equal(56u + 4 + 32, passThrough.GetSize());
        }

        [Fact]
        public void ResetScsiDeviceUndoesTheLockAndClosesTheDevice()
        {
            new Device("disk");
            DriveScanner scanner = new DriveScanner();
            IntPtr handle = Device.Open("E:");
            ScsiState.LockState = 1;
            scanner.ResetScsiDevice();
            Assert.Equal(0, ScsiState.LockState);
            Assert.Equal(new IntPtr(-1), ScsiState.DeviceHandle);
            // CloseHandle fails on the old handle because ResetScsiDevice has already closed it.
            Assert.False(_scsi_io_.CloseHandle(handle));
        }
    }
}
