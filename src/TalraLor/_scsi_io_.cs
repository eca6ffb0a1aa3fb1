/*
 * Opens a drive handle with CreateFile, sends SCSI commands to it through DeviceIoControl, and
 * closes it again. The connection list, lock state and device handle live in the shared
 * App.ScsiState. Each instance owns one reusable pass-through block and the pin for its current
 * data buffer. A command follows a fixed order: Connect stores the handle in ScsiState,
 * SetBufferData clears the block and pins the data, SetBufferCDB copies in the command bytes, and
 * the marshaled block goes to DeviceIoControl and is copied back on success. ConnectionCheck
 * chains these steps to classify a device by its inquiry answer.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace TalraLor
{
	public partial class _scsi_io_
	{
		private static class IoConstants
		{
			public static uint ConstantOne;

			public static uint ConstantTwo;

			public static uint ConstantThree;

			public static uint ConstantFour;

			public static byte FlagByteOne;

			public static byte FlagByteTwo;

			public static byte FlagByteThree;

			public static uint ValueOne;

			public static uint ValueTwo;

			public static uint ValueThree;

			public static uint ValueFour;

			public static uint ValueFive;

			public static uint ValueSix;

			public static uint ValueSeven;

			public static uint ValueEight;

			public static uint ValueNine;

			public static uint ValueTen;

			public static uint ValueEleven;

			public static uint ValueTwelve;

			public static uint ValueThirteen;

			public static uint ValueFourteen;

			public static uint ValueFifteen;

			public static uint ValueSixteen;

			public static uint ValueSeventeen;

			public static uint ValueEighteen;

			public static bool IsHandleValid(IntPtr handle, uint value)
			{
				return App.IntConstants.Get(4388) != 0;
			}
		}

		/// <summary>
		/// Every call here passes a null lpOverlapped and a UIntPtr wrapping the address of a local
		/// byte counter. SetLastError lets Connect read the failure code with
		/// Marshal.GetLastWin32Error.
		/// </summary>
		[DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
		public unsafe static extern bool DeviceIoControl(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, UIntPtr lpByStatus, IntPtr lpOverlapped);

		/// <summary>
		/// This import has no SetLastError, so GetLastWin32Error does not report a CreateFile
		/// failure; Connect only compares the returned handle with a constant.
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "CreateFile")]
		private unsafe static extern IntPtr CreateFile(string fileName, uint desiredAccess, uint shareMode, uint securityAttributes, uint creationDisposition, uint flagsAndAttributes, int templateFile);

		[DllImport("kernel32", SetLastError = true)]
		public unsafe static extern bool CloseHandle(IntPtr handle);

		private static uint reserved1;

		private static uint reserved2;

		private static uint reserved3;

		private static uint reserved4;

		private static uint reserved5;

		private static uint reserved6;

		public static int INVALID_HANDLE_VALUE;

		private DriveInfo[] drives;

		/// <summary>
		/// Keeps the last data array pinned, so the address stored in DataBuffer stays valid while
		/// DeviceIoControl reads or writes it.
		/// </summary>
		private GCHandle pinnedData;

		/// <summary>
		/// Every command on this instance reuses this block, so each new command overwrites the
		/// previous one's fields. A successful ioctl copies the device's answer back into it.
		/// </summary>
		_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_ passThrough = new _scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_();

		/// <summary>
		/// These values go into the shared App.ScsiState, not into this instance. Creating another
		/// _scsi_io_ therefore resets WaitTimeout, TransferState and four DeviceStatus entries
		/// for every user.
		/// </summary>
		public _scsi_io_()
		{
			App.ScsiState.DeviceStatus[App.IntConstants.Get(4348)] = (uint)App.IntConstants.Get(4352);
			App.ScsiState.DeviceStatus[App.IntConstants.Get(4356)] = (uint)App.IntConstants.Get(4360);
			App.ScsiState.DeviceStatus[App.IntConstants.Get(4364)] = (uint)App.IntConstants.Get(4368);
			App.ScsiState.DeviceStatus[App.IntConstants.Get(4372)] = (uint)App.IntConstants.Get(4376);
			App.ScsiState.WaitTimeout = (uint)App.IntConstants.Get(4380);
			App.ScsiState.TransferState = (uint)App.IntConstants.Get(4384);
		}

		/// <summary>
		/// The device number is always stored in ScsiState.ConnectionDevice. It is added to
		/// ConnectionList only when the check passes, and then only in the first slot holding the
		/// marker value. If no slot holds the marker, the number is not recorded.
		/// </summary>
		public void SetConnectionDevice(uint deviceNumber)
		{
			// The number is stored before the check, so Connect() uses this device even when it
			// never enters ConnectionList.
			App.ScsiState.ConnectionDevice = deviceNumber;
			if (this.PreConnectionCheck(App.ScsiState.ConnectionDevice) < App.IntConstants.Get(3712))
			{
				for (int i = App.IntConstants.Get(3716); i < App.IntConstants.Get(3728); i += App.IntConstants.Get(3724))
				{
					if ((int)App.ScsiState.ConnectionList[i] == App.IntConstants.Get(3720))
					{
						App.ScsiState.ConnectionList[i] = App.ScsiState.ConnectionDevice;
						break;
					}
				}
			}
		}

		public int Connect()
		{
			// The resulting handle shows only in ScsiState.DeviceHandle, because the fixed
			// constant is returned whatever happens.
			this.Connect(App.ScsiState.ConnectionDevice);
			return App.IntConstants.Get(3732);
		}

		public unsafe IntPtr Connect(uint device_number)
		{
			uint bytesReturned;
			UIntPtr bytesReturnedPtr = new UIntPtr(&bytesReturned);
			// Substring throws ArgumentOutOfRangeException when the stored name is shorter than
			// the requested slice, and that happens before any drive is scanned.
			string devicePath = App.StringConstants.Get(1636) + App.ScsiState.DriveNames[device_number].Substring(App.IntConstants.Get(3736), App.IntConstants.Get(3740));
			this.drives = DriveInfo.GetDrives();
			bool driveFound = (byte)App.IntConstants.Get(3744) != 0;
			// Only a name match breaks out of the loop. Otherwise each drive overwrites
			// driveFound, so the value after the loop is the one set for the last drive examined.
			for (int i = App.IntConstants.Get(3748); i < App.ScsiState.DriveCount; i += App.IntConstants.Get(3796))
			{
				try
				{
					// DriveFormat throws for a drive that isn't ready, so such drives go to the
					// catch block, which matches by DriveType instead.
					if (this.drives[i].DriveFormat == App.StringConstants.Get(1645))
					{
						// A drive counts only when its Name contains a slice of the stored drive
						// name, and string.Contains compares ordinally and case-sensitively.
						if (this.drives[i].Name.Contains(App.ScsiState.DriveNames[device_number].Substring(App.IntConstants.Get(3752), App.IntConstants.Get(3756))))
						{
							driveFound = ((byte)App.IntConstants.Get(3760) != 0);
							break;
						}
						driveFound = ((byte)App.IntConstants.Get(3764) != 0);
					}
					else
					{
						driveFound = ((byte)App.IntConstants.Get(3768) != 0);
					}
				}
				catch
				{
					if ((int)this.drives[i].DriveType == App.IntConstants.Get(3772))
					{
						if (this.drives[i].Name.Contains(App.ScsiState.DriveNames[device_number].Substring(App.IntConstants.Get(3776), App.IntConstants.Get(3780))))
						{
							driveFound = ((byte)App.IntConstants.Get(3784) != 0);
							break;
						}
						driveFound = ((byte)App.IntConstants.Get(3788) != 0);
					}
					else
					{
						driveFound = ((byte)App.IntConstants.Get(3792) != 0);
					}
				}
			}
			// No CreateFile call is made and ScsiState.DeviceHandle keeps its previous value, so
			// callers that check DeviceHandle see whatever an earlier Connect or Disconnect left
			// there.
			if (!driveFound)
			{
				return new IntPtr(App.IntConstants.Get(3800));
			}
			IntPtr handle = CreateFile(devicePath, (uint)App.IntConstants.Get(3804), (uint)App.IntConstants.Get(3808), (uint)App.IntConstants.Get(3812), (uint)App.IntConstants.Get(3816), (uint)App.IntConstants.Get(3820), App.IntConstants.Get(3824));
			if (handle != new IntPtr(App.IntConstants.Get(3828)))
			{
				App.DriveScanner.WaitTime(App.IntConstants.Get(3832));
				// On failure the handle is put into ScsiState so that Disconnect can close it.
				// LockState is set first because it decides whether Disconnect also makes its two
				// undo calls.
				if (!DeviceIoControl(handle, (uint)App.IntConstants.Get(3836), IntPtr.Zero, (uint)App.IntConstants.Get(3840), IntPtr.Zero, (uint)App.IntConstants.Get(3844), bytesReturnedPtr, IntPtr.Zero))
				{
					App.DriveScanner.WaitTime(App.IntConstants.Get(3848));
					App.ScsiState.DeviceHandle = handle;
					App.ScsiState.LockState = App.IntConstants.Get(3852);
					this.Disconnect();
					return new IntPtr(App.IntConstants.Get(3856));
				}
				// This LockState value tells Disconnect that the lock was taken and must be
				// undone.
				App.ScsiState.LockState = App.IntConstants.Get(3860);
				App.DriveScanner.WaitTime(App.IntConstants.Get(3864));
				// A failed dismount undoes the lock and closes the handle through ScsiState, then
				// throws its error instead of returning a handle.
				if (!DeviceIoControl(handle, (uint)App.IntConstants.Get(3868), IntPtr.Zero, (uint)App.IntConstants.Get(3872), IntPtr.Zero, (uint)App.IntConstants.Get(3876), bytesReturnedPtr, IntPtr.Zero))
				{
					// The error code is captured before Disconnect, because Disconnect's own
					// DeviceIoControl and CloseHandle calls would replace the thread's last error.
					Exception dismountError = new Win32Exception(Marshal.GetLastWin32Error());
					App.ScsiState.DeviceHandle = handle;
					this.Disconnect();
					throw dismountError;
				}
			}
			else
			{
				// Disconnect here acts on the DeviceHandle left by earlier code, not on this
				// handle; the new value is stored below and returned.
				App.ScsiState.LockState = App.IntConstants.Get(3880);
				this.Disconnect();
			}
			// The success path and the else branch both end here, storing CreateFile's result for
			// the read, write, inquiry and Disconnect calls that follow.
			App.ScsiState.DeviceHandle = handle;
			return handle;
		}

		/// <summary>
		/// The two undo calls are made only when LockState shows a lock is held, and their results
		/// are ignored. LockState and DeviceHandle are both reset afterwards, so calling this again
		/// does not repeat the undo or close the handle twice.
		/// </summary>
		public unsafe void Disconnect()
		{
			uint bytesReturned;
			UIntPtr bytesReturnedPtr = new UIntPtr(&bytesReturned);
			if (App.ScsiState.LockState == App.IntConstants.Get(3884))
			{
				DeviceIoControl(App.ScsiState.DeviceHandle, (uint)App.IntConstants.Get(3888), IntPtr.Zero, (uint)App.IntConstants.Get(3892), IntPtr.Zero, (uint)App.IntConstants.Get(3896), bytesReturnedPtr, IntPtr.Zero);
				DeviceIoControl(App.ScsiState.DeviceHandle, (uint)App.IntConstants.Get(3900), IntPtr.Zero, (uint)App.IntConstants.Get(3904), IntPtr.Zero, (uint)App.IntConstants.Get(3908), bytesReturnedPtr, IntPtr.Zero);
				App.ScsiState.LockState = App.IntConstants.Get(3912);
			}
			if (App.ScsiState.DeviceHandle != new IntPtr(App.IntConstants.Get(3916)))
			{
				CloseHandle(App.ScsiState.DeviceHandle);
			}
			App.ScsiState.DeviceHandle = new IntPtr(App.IntConstants.Get(3920));
		}

		/// <summary>
		/// Returns the index of the first ConnectionList slot that holds deviceNumber, or the
		/// fallback constant when no slot does. When a number appears twice, the lower index is
		/// returned.
		/// </summary>
		public int PreConnectionCheck(uint deviceNumber)
		{
			for (int i = App.IntConstants.Get(3924); i < App.IntConstants.Get(3932); i += App.IntConstants.Get(3928))
			{
				if (App.ScsiState.ConnectionList[i] == deviceNumber)
				{
					return i;
				}
			}
			return App.IntConstants.Get(3936);
		}

		/// <summary>
		/// Only one slot is written here. Every other ConnectionList entry keeps its previous
		/// value.
		/// </summary>
		public int ConnectionListInit()
		{
			App.ScsiState.ConnectionList[App.IntConstants.Get(3940)] = (uint)App.IntConstants.Get(3944);
			return App.IntConstants.Get(3948);
		}

		public int ConnectionCheck(uint deviceNumber)
		{
			// Receives the inquiry answer. Its length becomes the INQUIRY allocation byte, and it
			// must reach every offset the two comparisons below read, or memcmp throws.
			byte[] buffer = new byte[App.IntConstants.Get(3952)];
			int result = App.IntConstants.Get(3956);
			// TransferState is set on entry and reset before returning. If Connect throws after a
			// failed dismount, the exception leaves with the entry value still in place.
			App.ScsiState.TransferState = (uint)App.IntConstants.Get(3960);
			this.Connect(deviceNumber);
			// Success is judged by ScsiState.DeviceHandle, not by Connect's return value.
			if (App.ScsiState.DeviceHandle != new IntPtr(App.IntConstants.Get(3972)))
			{
				if (this.InquirySCSI_Data(buffer) == App.IntConstants.Get(3976))
				{
					// Compares the ASCII bytes of a stored string with the inquiry data at a fixed
					// offset. A match sets the result and two DeviceStatus entries.
					if (this.memcmp(buffer, App.IntConstants.Get(3980), Encoding.ASCII.GetBytes(App.StringConstants.Get(1652)), App.IntConstants.Get(3984), Encoding.ASCII.GetByteCount(App.StringConstants.Get(1652))) == 0)
					{
						result = App.IntConstants.Get(3988);
						App.ScsiState.LastStatus = (uint)App.IntConstants.Get(3992);
						App.ScsiState.DeviceStatus[App.IntConstants.Get(3996)] = (uint)App.IntConstants.Get(4000);
						App.ScsiState.DeviceStatus[App.IntConstants.Get(4004)] = (uint)App.IntConstants.Get(4008);
					}
					// This test runs after the first one, so when both strings match, its result
					// and status values win.
					if (this.memcmp(buffer, App.IntConstants.Get(4012), Encoding.ASCII.GetBytes(App.StringConstants.Get(1701)), App.IntConstants.Get(4016), Encoding.ASCII.GetByteCount(App.StringConstants.Get(1701))) == 0)
					{
						result = App.IntConstants.Get(4020);
						App.ScsiState.LastStatus = (uint)App.IntConstants.Get(4024);
						App.ScsiState.DeviceStatus[App.IntConstants.Get(4028)] = (uint)App.IntConstants.Get(4032);
						App.ScsiState.DeviceStatus[App.IntConstants.Get(4036)] = (uint)App.IntConstants.Get(4040);
					}
				}
				this.Disconnect();
			}
			App.ScsiState.TransferState = (uint)App.IntConstants.Get(4044);
			return result;
		}

		/// <summary>
		/// Unlike C memcmp, it reports only agreement or a mismatch, as one of two constants, with
		/// no ordering. An n of zero or less skips the loop and returns the agreement value. An
		/// offset plus n past either array's end throws IndexOutOfRangeException.
		/// </summary>
		public int memcmp(byte[] pa, int pa_offset, byte[] pb, int pb_offset, int n)
		{
			for (int i = App.IntConstants.Get(4048); i < n; i += App.IntConstants.Get(4056))
			{
				if (pa[i + pa_offset] != pb[i + pb_offset])
				{
					return App.IntConstants.Get(4052);
				}
			}
			return App.IntConstants.Get(4060);
		}

		/// <summary>
		/// Lun is replaced by a byte taken from the CDB itself. A cdbSize above Cdb's length makes
		/// Array.Copy throw, after CdbLength has already been changed.
		/// </summary>
		public int SetBufferCDB(byte[] cdb, int cdbSize)
		{
			this.passThrough.spt.Lun = cdb[App.IntConstants.Get(4124)];
			this.passThrough.spt.CdbLength = (byte)cdbSize;
			Array.Copy(cdb, App.IntConstants.Get(4128), this.passThrough.spt.Cdb, App.IntConstants.Get(4132), cdbSize);
			return App.IntConstants.Get(4136);
		}

		public unsafe int ReadSCSI_Data(byte[] readData, uint lun, uint address, uint blockSize)
		{
			byte[] cdb = new byte[App.IntConstants.Get(4140)];
			cdb[App.IntConstants.Get(4144)] = (byte)App.IntConstants.Get(4148);
			cdb[App.IntConstants.Get(4152)] = (byte)App.IntConstants.Get(4156);
			uint blockAddress;
			// For lun 0 and two constant values, address is divided by blockSize unless it equals
			// a constant, which passes through unchanged. For example, 4096 with blockSize 512
			// gives 8, and 1000 gives 1 because integer division drops the remainder. A blockSize
			// of 0 throws DivideByZeroException on this path. Other luns divide by a fixed
			// constant instead.
			if (lun == 0u || (int)lun == App.IntConstants.Get(4160) || (int)lun == App.IntConstants.Get(4164))
			{
				blockAddress = address;
				if ((int)blockAddress != App.IntConstants.Get(4168))
				{
					blockAddress = address / blockSize;
				}
			}
			else
			{
				blockAddress = address / (uint)App.IntConstants.Get(4172);
			}
			// The cast keeps only lun's low 8 bits. Each of the next four bytes takes blockAddress
			// shifted right and masked.
			cdb[App.IntConstants.Get(4176)] = (byte)lun;
			cdb[App.IntConstants.Get(4180)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4184)) & App.IntConstants.Get(4188));
			cdb[App.IntConstants.Get(4192)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4196)) & App.IntConstants.Get(4200));
			cdb[App.IntConstants.Get(4204)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4208)) & App.IntConstants.Get(4212));
			cdb[App.IntConstants.Get(4216)] = (byte)((int)blockAddress & App.IntConstants.Get(4220));
			// This must come before SetBufferCDB, because the clear() inside SetBufferData refills
			// Cdb and resets CdbLength.
			this.SetBufferData(readData, App.IntConstants.Get(4224), (int)lun);
			this.SetBufferCDB(cdb, cdb.Length);
			// Both sizes come from Marshal.SizeOf of the whole block rather than from GetSize.
			// Unlike InquirySCSI_Data, separate in and out buffers are used.
			uint inSize = (uint)Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_));
			uint outSize = (uint)Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_));
			IntPtr inBuffer = IntPtr.Zero;
			IntPtr outBuffer = IntPtr.Zero;
			uint bytesReturned;
			UIntPtr bytesReturnedPtr = new UIntPtr(&bytesReturned);
			int result = App.IntConstants.Get(4228);
			try
			{
				inBuffer = Marshal.AllocHGlobal((int)inSize);
				Marshal.StructureToPtr(this.passThrough, inBuffer, App.IntConstants.Get(4232) != 0);
				outBuffer = Marshal.AllocHGlobal((int)outSize);
				// On failure, result keeps its initial constant and passThrough keeps the request
				// as sent, so ScsiStatus is not updated.
				if (DeviceIoControl(App.ScsiState.DeviceHandle, (uint)App.IntConstants.Get(4236), inBuffer, inSize, outBuffer, outSize, bytesReturnedPtr, IntPtr.Zero))
				{
					// Copies the returned block, including ScsiStatus and the sense buffer, back
					// into the same passThrough instance.
					Marshal.PtrToStructure(outBuffer, this.passThrough);
					result = App.IntConstants.Get(4240);
				}
			}
			finally
			{
				// FreeHGlobal does nothing for IntPtr.Zero, so an AllocHGlobal failure before
				// outBuffer is set doesn't raise a second error here.
				Marshal.FreeHGlobal(inBuffer);
				Marshal.FreeHGlobal(outBuffer);
			}
			return result;
		}

		/// <summary>
		/// Follows ReadSCSI_Data step for step with its own constants, so the block-address rules
		/// and failure handling traced there hold here too.
		/// </summary>
		public unsafe int WriteSCSI_Data(byte[] writeData, uint lun, uint address, uint blockSize)
		{
			byte[] cdb = new byte[App.IntConstants.Get(4244)];
			cdb[App.IntConstants.Get(4248)] = (byte)App.IntConstants.Get(4252);
			cdb[App.IntConstants.Get(4256)] = (byte)App.IntConstants.Get(4260);
			uint blockAddress;
			if (lun == 0u || (int)lun == App.IntConstants.Get(4264) || (int)lun == App.IntConstants.Get(4268))
			{
				blockAddress = address;
				if ((int)address != App.IntConstants.Get(4272))
				{
					blockAddress = address / blockSize;
				}
			}
			else
			{
				blockAddress = address / (uint)App.IntConstants.Get(4276);
			}
			cdb[App.IntConstants.Get(4280)] = (byte)lun;
			cdb[App.IntConstants.Get(4284)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4288)) & App.IntConstants.Get(4292));
			cdb[App.IntConstants.Get(4296)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4300)) & App.IntConstants.Get(4304));
			cdb[App.IntConstants.Get(4308)] = (byte)((int)(blockAddress >> App.IntConstants.Get(4312)) & App.IntConstants.Get(4316));
			cdb[App.IntConstants.Get(4320)] = (byte)((int)blockAddress & App.IntConstants.Get(4324));
			this.SetBufferData(writeData, App.IntConstants.Get(4328), (int)lun);
			this.SetBufferCDB(cdb, cdb.Length);
			uint inSize = (uint)Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_));
			uint outSize = (uint)Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_));
			IntPtr inBuffer = IntPtr.Zero;
			IntPtr outBuffer = IntPtr.Zero;
			uint bytesReturned;
			UIntPtr bytesReturnedPtr = new UIntPtr(&bytesReturned);
			int result = App.IntConstants.Get(4332);
			try
			{
				inBuffer = Marshal.AllocHGlobal((int)inSize);
				Marshal.StructureToPtr(this.passThrough, inBuffer, App.IntConstants.Get(4336) != 0);
				outBuffer = Marshal.AllocHGlobal((int)outSize);
				if (DeviceIoControl(App.ScsiState.DeviceHandle, (uint)App.IntConstants.Get(4340), inBuffer, inSize, outBuffer, outSize, bytesReturnedPtr, IntPtr.Zero))
				{
					Marshal.PtrToStructure(outBuffer, this.passThrough);
					result = App.IntConstants.Get(4344);
				}
			}
			finally
			{
				Marshal.FreeHGlobal(inBuffer);
				Marshal.FreeHGlobal(outBuffer);
			}
			return result;
		}

		/// <summary>
		/// Starts the next command from a cleared passThrough: the data buffer stays pinned for the
		/// transfer, until the next command replaces it.
		/// </summary>
		public unsafe int SetBufferData(byte[] data, int dataIn, int lun)
		{
			// clear() also nulls DataBuffer, so the block never points at the array whose pin is
			// freed next.
			this.passThrough.clear();
			if (this.pinnedData.IsAllocated)
			{
				this.pinnedData.Free();
			}
			this.pinnedData = GCHandle.Alloc(data, GCHandleType.Pinned);
			this.passThrough.spt.Lun = (byte)lun;
			this.passThrough.spt.DataIn = (byte)dataIn;
			// The full array length is always the transfer length.
			this.passThrough.spt.DataTransferLength = (uint)data.Length;
			this.passThrough.spt.TimeOutValue = 10;
			this.passThrough.spt.DataBuffer = (void*)this.pinnedData.AddrOfPinnedObject();
			return 0;
		}

		/// <summary>
		/// Sends INQUIRY and fills inquiryData with the device's answer. Returns 1 when the device
		/// answered, else 0.
		/// </summary>
		public unsafe int InquirySCSI_Data(byte[] inquiryData)
		{
			// Six-byte CDB as the SCSI standard lays it out: byte 0 is the operation code and byte
			// 4 the allocation length.
			byte[] cdb = new byte[6];
			cdb[0] = 0x12;
			// Only the low 8 bits of the length fit: a 36-byte buffer gives 36 and a 260-byte one
			// gives 4, while DataTransferLength still gets the full length.
			cdb[4] = (byte)inquiryData.Length;
			// Called with DataIn 1 and Lun 0 before SetBufferCDB, whose copy then sets Lun from a
			// CDB byte.
			this.SetBufferData(inquiryData, 1, 0);
			this.SetBufferCDB(cdb, cdb.Length);
			int size = Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_MODIFIED_));
			IntPtr buffer = Marshal.AllocHGlobal(size);
			uint bytesReturned;
			try
			{
				Marshal.StructureToPtr(this.passThrough, buffer, false);
				// One unmanaged buffer serves as both input and output, so the device's answer
				// overwrites the request in place before it is copied back.
				if (!DeviceIoControl(App.ScsiState.DeviceHandle, 0x4D014, buffer, (uint)size, buffer, (uint)size, new UIntPtr(&bytesReturned), IntPtr.Zero))
				{
					return 0;
				}
				Marshal.PtrToStructure(buffer, this.passThrough);
				return 1;
			}
			finally
			{
				Marshal.FreeHGlobal(buffer);
			}
		}

		public void test()
		{
			lock (App.ScsiState.SyncRoot)
			{
			}
		}
	}
}
