/*
 * Finds the logical drives the system reports, connects the scsi helper to the first one that
 * passes both of its connection checks, and then reads or writes blocks through it. All state,
 * including drive names, the selected device, the wait timeout and a transfer flag, lives in the
 * static ScsiState class, so every instance shares it. GetDriveNameCount fills the drive list that
 * ScanForDrive walks, and ScanForDrive must succeed before any read or write is meaningful. Waits
 * use WaitTime, which keeps the window message loop running.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace App
{
	internal sealed class DriveScanner
	{
		[DllImport("kernel32.dll", EntryPoint = "GetLogicalDriveStrings")]
		public static extern int GetLogicalDriveStrings(uint bufferLength, byte[] buffer);
		/// <summary>
		/// Every call in this class goes through this one helper instance, so connect, read and
		/// write all act on the device chosen by ScanForDrive.
		/// </summary>
		public TalraLor._scsi_io_ ScsiIo = new TalraLor._scsi_io_();
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 4096)]
		public byte[] DataBuffer = new byte[IntConstants.Get(3660)];
		/// <summary>
		/// chunkBuffer0 to chunkBuffer3 stage one chunk at a time for WriteInChunks, picked by
		/// chunkSize. Any chunk size not matched goes to chunkBuffer3, which CopyWithProgress also
		/// uses.
		/// </summary>
		private byte[] chunkBuffer0 = new byte[IntConstants.Get(3664)];
		private byte[] chunkBuffer1 = new byte[IntConstants.Get(3668)];
		private byte[] chunkBuffer2 = new byte[IntConstants.Get(3672)];
		private byte[] chunkBuffer3 = new byte[IntConstants.Get(3676)];
		private byte[] chunkBuffer4 = new byte[IntConstants.Get(3680)];
		private byte[] chunkBuffer5 = new byte[IntConstants.Get(3684)];
		private byte[] chunkBuffer6 = new byte[IntConstants.Get(3688)];
		private byte[] chunkBuffer7 = new byte[IntConstants.Get(3692)];
		private byte[] chunkBuffer8 = new byte[IntConstants.Get(3696)];
		public int GetDriveNameCount()
		{
			byte[] buffer = new byte[IntConstants.Get(3340)];
			GetLogicalDriveStrings((uint)IntConstants.Get(3344), buffer);
			// GetLogicalDriveStrings fills the buffer with root names separated by null
			// characters. A new char array holds only '\0', so the split yields one entry per
			// name, then empty entries for the unused tail of the buffer.
			string text = Encoding.ASCII.GetString(buffer);
			char[] separator = new char[IntConstants.Get(3348)];
			ScsiState.DriveNames = text.Split(separator);
			ScsiState.DriveCount = (uint)IntConstants.Get(3352);
			int index = IntConstants.Get(3356);
			// Counting stops at the first empty entry or at the index limit, whichever comes
			// first, so DriveCount is the number of leading non-empty names.
			while (index < IntConstants.Get(3368))
			{
				if (ScsiState.DriveNames[index] == "")
				{
					break;
				}
				ScsiState.DriveCount += (uint)IntConstants.Get(3360);
				index += IntConstants.Get(3364);
			}
			return (int)ScsiState.DriveCount;
		}
		public int ResetScsiDevice()
		{
			ScsiState.WaitTimeout = (uint)IntConstants.Get(3372);
			this.ScsiIo.Disconnect();
			return IntConstants.Get(3376);
		}
		public int ScanForDrive()
		{
			this.ScsiIo.ConnectionListInit();
			// WaitTimeout is shared state. The outer loop rescans the whole drive list for as long
			// as it stays non-zero.
			ScsiState.WaitTimeout = (uint)IntConstants.Get(3380);
			do
			{
				this.GetDriveNameCount();
				uint deviceNumber = (uint)IntConstants.Get(3384);
				while (deviceNumber < ScsiState.DriveCount)
				{
					// A device is chosen only if PreConnectionCheck is below the threshold and
					// ConnectionCheck is non-zero. The first drive index that passes both wins.
					if (this.ScsiIo.PreConnectionCheck(deviceNumber) < IntConstants.Get(3388))
					{
						if (this.ScsiIo.ConnectionCheck(deviceNumber) != 0)
						{
							ScsiState.DeviceIndex = deviceNumber;
							this.ScsiIo.SetConnectionDevice(ScsiState.DeviceIndex);
							// Connect is retried after each wait until DeviceHandle no longer
							// equals the sentinel handle, so this loop ends only once a handle is
							// obtained.
							while (ScsiState.DeviceHandle == new IntPtr(IntConstants.Get(3396)))
							{
								WaitTime(IntConstants.Get(3392));
								this.ScsiIo.Connect();
							}
							return IntConstants.Get(3400);
						}
					}
					deviceNumber += (uint)IntConstants.Get(3404);
				}
			}
			while (ScsiState.WaitTimeout != 0u);
			return IntConstants.Get(3408);
		}
		public byte[] ReadScsiData(byte fillValue, uint target, uint address, uint length)
		{
			// The buffer is prefilled so that any bytes the read does not overwrite hold
			// fillValue. The same shared array is returned each time, so the next call overwrites
			// earlier results.
			ByteArrays.Fill(this.DataBuffer, fillValue, this.DataBuffer.Length);
			ScsiState.TransferState = (uint)IntConstants.Get(3412);
			this.ScsiIo.ReadSCSI_Data(this.DataBuffer, target, address, length);
			ScsiState.TransferState = (uint)IntConstants.Get(3416);
			return this.DataBuffer;
		}
		/// <summary>
		/// Busy-waits, calling Application.DoEvents each pass, until the clock passes now plus the
		/// given delay, and returns the time at exit.
		/// </summary>
		public static DateTime WaitTime(int delay)
		{
			DateTime now = DateTime.Now;
			// The TimeSpan arguments are days, hours, minutes, seconds and milliseconds, so delay
			// is counted in milliseconds on top of the fixed components.
			TimeSpan ts = new TimeSpan(IntConstants.Get(3420), IntConstants.Get(3424), IntConstants.Get(3428), IntConstants.Get(3432), delay);
			DateTime end = now.Add(ts);
			while (end > now)
			{
				Application.DoEvents();
				now = DateTime.Now;
			}
			return DateTime.Now;
		}
		public int WriteScsiData(byte[] data, uint target, uint address, uint length)
		{
			ScsiState.TransferState = (uint)IntConstants.Get(3436);
			int result = this.ScsiIo.WriteSCSI_Data(data, target, address, length);
			ScsiState.TransferState = (uint)IntConstants.Get(3440);
			return result;
		}
		public int WriteInChunks(byte[] source, uint target, uint baseAddress, uint chunkSize, uint totalLength)
		{
			uint fillIndex = (uint)IntConstants.Get(3444);
			int result = IntConstants.Get(3448);
			ScsiState.TransferState = (uint)IntConstants.Get(3452);
			uint offset = (uint)IntConstants.Get(3456);
			// Each pass copies chunkSize bytes from source[offset] and writes them at baseAddress
			// + offset. For example, chunkSize 512 and totalLength 1024 give writes at baseAddress
			// and baseAddress + 512.
			while (offset < totalLength)
			{
				uint sourceIndex = offset;
				while (sourceIndex < offset + chunkSize)
				{
					if ((int)chunkSize == IntConstants.Get(3460))
					{
						this.chunkBuffer0[fillIndex] = source[sourceIndex];
						fillIndex += (uint)IntConstants.Get(3464);
					}
					else if ((int)chunkSize == IntConstants.Get(3468))
					{
						this.chunkBuffer1[fillIndex] = source[sourceIndex];
						fillIndex += (uint)IntConstants.Get(3472);
					}
					else if ((int)chunkSize == IntConstants.Get(3476))
					{
						this.chunkBuffer2[fillIndex] = source[sourceIndex];
						fillIndex += (uint)IntConstants.Get(3480);
					}
					else
					{
						this.chunkBuffer3[fillIndex] = source[sourceIndex];
						fillIndex += (uint)IntConstants.Get(3484);
					}
					sourceIndex += (uint)IntConstants.Get(3488);
				}
				// fillIndex is reset so that each chunk is staged from the start of its buffer.
				fillIndex = (uint)IntConstants.Get(3492);
				// The chunk size is checked here a second time, against separate constants. These
				// checks must pick the same buffer that the copy loop filled.
				if ((int)chunkSize == IntConstants.Get(3496))
				{
					this.ScsiIo.WriteSCSI_Data(this.chunkBuffer0, target, offset + baseAddress, chunkSize);
				}
				else if ((int)chunkSize == IntConstants.Get(3500))
				{
					this.ScsiIo.WriteSCSI_Data(this.chunkBuffer1, target, offset + baseAddress, chunkSize);
				}
				else if ((int)chunkSize == IntConstants.Get(3504))
				{
					this.ScsiIo.WriteSCSI_Data(this.chunkBuffer2, target, offset + baseAddress, chunkSize);
				}
				else
				{
					this.ScsiIo.WriteSCSI_Data(this.chunkBuffer3, target, offset + baseAddress, chunkSize);
				}
				offset += chunkSize;
			}
			ScsiState.TransferState = (uint)IntConstants.Get(3508);
			return result;
		}
		public int CopyWithProgress(byte[] source, uint target, uint baseAddress, uint chunkSize, uint totalLength, ProgressBar progressBar, Label statusLabel)
		{
			uint fillIndex = (uint)IntConstants.Get(3512);
			int result = IntConstants.Get(3516);
			ScsiState.TransferState = (uint)IntConstants.Get(3520);
			progressBar.Value = IntConstants.Get(3524);
			uint offset = (uint)IntConstants.Get(3528);
			while (offset < totalLength)
			{
				// Progress is scaled from the current offset over totalLength, in 64 bits so that
				// large offsets do not overflow before the division.
				progressBar.Value = (int)((ulong)offset * (uint)IntConstants.Get(3532) / totalLength);
				statusLabel.Text = progressBar.Value.ToString() + StringConstants.Get(1631);
				uint sourceIndex = offset;
				while (sourceIndex < offset + chunkSize)
				{
					// Every chunk is staged in chunkBuffer3, whatever chunkSize is.
					this.chunkBuffer3[fillIndex] = source[sourceIndex];
					fillIndex += (uint)IntConstants.Get(3536);
					sourceIndex += (uint)IntConstants.Get(3540);
				}
				fillIndex = (uint)IntConstants.Get(3544);
				// Each chunk is written twice, first at an address moved by a fixed constant, then
				// at its own address, with a pause after each write.
				this.ScsiIo.WriteSCSI_Data(this.chunkBuffer3, target, offset + baseAddress + (uint)IntConstants.Get(3548), chunkSize);
				WaitTime(IntConstants.Get(3552));
				this.ScsiIo.WriteSCSI_Data(this.chunkBuffer3, target, offset + baseAddress, chunkSize);
				WaitTime(IntConstants.Get(3556));
				offset += chunkSize;
			}
			ScsiState.TransferState = (uint)IntConstants.Get(3560);
			return result;
		}
		public uint GetLastStatus()
		{
			// Returns the shared status field as it stands. Nothing in this class sets it.
			return ScsiState.LastStatus;
		}
	}
}
