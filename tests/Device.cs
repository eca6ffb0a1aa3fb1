using System;
using System.IO;
using System.Reflection;
using System.Text;
using App;
using TalraLor;

namespace Tests
{
    /// <summary>
    /// Disk images for the kernel32 stand-in: drives E:, F:, ... in a fresh folder, each with the
    /// identification it answers to INQUIRY.
    /// </summary>
    internal sealed class Device
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public Device(params string[] identifications)
        {
            Directory.CreateDirectory(this.Folder);
            // The variable is process-wide, so the most recently constructed Device decides which
            // folder the drives come from.
            Environment.SetEnvironmentVariable("KERNEL32_STUB_DIR", this.Folder);
            for (int i = 0; i < identifications.Length; i++)
            {
                using (FileStream image = File.Create(this.Image(i)))
                {
                    // 2 << 20 is 2 MiB per image, so an access at 4 MiB falls past the end.
                    image.SetLength(2 << 20);
                }
                // Drive i gets letter 'E' + i: index 0 is E, index 1 is F.
                File.WriteAllText(Path.Combine(this.Folder, (char)('E' + i) + ".id"), identifications[i], Encoding.ASCII);
            }
        }

        public string Image(int drive)
        {
            return Path.Combine(this.Folder, (char)('E' + drive) + ".img");
        }

        /// <summary>
        /// Write and Read always use drive E's image.
        /// </summary>
        public void Write(long offset, byte[] data)
        {
            using (FileStream image = File.OpenWrite(this.Image(0)))
            {
                image.Position = offset;
                image.Write(data, 0, data.Length);
            }
        }

        public byte[] Read(long offset, int count)
        {
            byte[] data = new byte[count];
            using (FileStream image = File.OpenRead(this.Image(0)))
            {
                image.Position = offset;
                // A read past the end leaves the rest of data zero.
                image.Read(data, 0, count);
            }
            return data;
        }

        /// <summary>
        /// The host's part of Connect: opens the drive's device path and makes it the device.
        /// </summary>
        public static IntPtr Open(string drive)
        {
            MethodInfo createFile = typeof(_scsi_io_).GetMethod("CreateFile", BindingFlags.NonPublic | BindingFlags.Static);
            // The arguments match the CreateFile row in IntConstants: read and write access,
            // shared reading and writing, OPEN_EXISTING.
            ScsiState.DeviceHandle = (IntPtr)createFile.Invoke(null, new object[] { StringConstants.Get(1636) + drive, 0xC0000000u, 3u, 0u, 3u, 0u, 0 });
            return ScsiState.DeviceHandle;
        }

        public static byte[] Bytes(byte value, int count)
        {
            byte[] data = new byte[count];
            for (int i = 0; i < count; i++)
            {
                data[i] = value;
            }
            return data;
        }
    }
}
