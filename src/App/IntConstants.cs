using System.Collections.Generic;

namespace App
{
	/// <summary>
	/// The one table of int constants, keyed by byte offset.
	/// </summary>
	internal static class IntConstants
	{
		private static readonly Dictionary<int, int> table = new Dictionary<int, int>
		{
			// Startup: SetCompatibleTextRenderingDefault(false).
			{ 0, 0 },
			// DriveScanner.GetDriveNameCount: buffer and its length, one NUL separator, counting up to 26 names.
			{ 3340, 256 }, { 3344, 256 }, { 3348, 1 }, { 3352, 0 }, { 3356, 0 }, { 3360, 1 }, { 3364, 1 }, { 3368, 26 },
			// ResetScsiDevice.
			{ 3372, 0 }, { 3376, 0 },
			// ScanForDrive: one pass, a drive not yet listed, 1000 ms between reconnects while the handle is invalid.
			{ 3380, 0 }, { 3384, 0 }, { 3388, 0 }, { 3392, 1000 }, { 3396, -1 }, { 3400, 1 }, { 3404, 1 }, { 3408, 0 },
			// ReadScsiData, WaitTime, WriteScsiData.
			{ 3412, 1 }, { 3416, 0 }, { 3420, 0 }, { 3424, 0 }, { 3428, 0 }, { 3432, 0 }, { 3436, 1 }, { 3440, 0 },
			// WriteInChunks: chunks of 512, 1024 and 2048 bytes have buffers of their own.
			{ 3444, 0 }, { 3448, 0 }, { 3452, 1 }, { 3456, 0 }, { 3460, 512 }, { 3464, 1 }, { 3468, 1024 }, { 3472, 1 },
			{ 3476, 2048 }, { 3480, 1 }, { 3484, 1 }, { 3488, 1 }, { 3492, 0 }, { 3496, 512 }, { 3500, 1024 }, { 3504, 2048 },
			{ 3508, 0 },
			// CopyWithProgress: percent, the shifted copy 1 MiB above, 10 ms after each write.
			{ 3512, 0 }, { 3516, 0 }, { 3520, 1 }, { 3524, 0 }, { 3528, 0 }, { 3532, 100 }, { 3536, 1 }, { 3540, 1 },
			{ 3544, 0 }, { 3548, 0x100000 }, { 3552, 10 }, { 3556, 10 }, { 3560, 0 },
			// DriveScanner buffers: data, chunkBuffer0 to chunkBuffer8.
			{ 3660, 4096 }, { 3664, 512 }, { 3668, 1024 }, { 3672, 2048 }, { 3676, 4096 }, { 3680, 4096 }, { 3684, 4096 },
			{ 3688, 4096 }, { 3692, 4096 }, { 3696, 4096 },
			// ScsiState: ConnectionList, DeviceStatus, ScratchBuffer.
			{ 3700, 256 }, { 3704, 256 }, { 3708, 512 },
			// _scsi_io_.SetConnectionDevice: a one-slot connection list whose free slot holds -1.
			{ 3712, 0 }, { 3716, 0 }, { 3720, -1 }, { 3724, 1 }, { 3728, 1 },
			// Connect: drive letter, found flags, DriveType.Removable, INVALID_HANDLE_VALUE.
			{ 3732, 0 }, { 3736, 0 }, { 3740, 2 }, { 3744, 0 }, { 3748, 0 }, { 3752, 0 }, { 3756, 2 }, { 3760, 1 },
			{ 3764, 0 }, { 3768, 0 }, { 3772, 2 }, { 3776, 0 }, { 3780, 2 }, { 3784, 1 }, { 3788, 0 }, { 3792, 0 },
			{ 3796, 1 }, { 3800, -1 },
			// CreateFile: GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ | FILE_SHARE_WRITE, OPEN_EXISTING.
			{ 3804, unchecked((int)0xC0000000) }, { 3808, 3 }, { 3812, 0 }, { 3816, 3 }, { 3820, 0 }, { 3824, 0 }, { 3828, -1 },
			// FSCTL_LOCK_VOLUME, then FSCTL_DISMOUNT_VOLUME; LockState 1 means the lock is held.
			{ 3832, 100 }, { 3836, 0x90018 }, { 3840, 0 }, { 3844, 0 }, { 3848, 100 }, { 3852, 0 }, { 3856, -1 }, { 3860, 1 },
			{ 3864, 100 }, { 3868, 0x90020 }, { 3872, 0 }, { 3876, 0 }, { 3880, 0 },
			// Disconnect: FSCTL_UNLOCK_VOLUME, IOCTL_STORAGE_RELEASE, CloseHandle.
			{ 3884, 1 }, { 3888, 0x9001C }, { 3892, 0 }, { 3896, 0 }, { 3900, 0x2D4814 }, { 3904, 0 }, { 3908, 0 },
			{ 3912, 0 }, { 3916, -1 }, { 3920, -1 },
			// PreConnectionCheck, ConnectionListInit.
			{ 3924, 0 }, { 3928, 1 }, { 3932, 1 }, { 3936, -1 }, { 3940, 0 }, { 3944, -1 }, { 3948, 0 },
			// ConnectionCheck: 36 bytes of INQUIRY data, the identification compared from byte 8; devices 1 and 2.
			{ 3952, 36 }, { 3956, 0 }, { 3960, 1 }, { 3972, -1 }, { 3976, 1 },
			{ 3980, 8 }, { 3984, 0 }, { 3988, 1 }, { 3992, 1 }, { 3996, 0 }, { 4000, 1 }, { 4004, 1 }, { 4008, 1 },
			{ 4012, 8 }, { 4016, 0 }, { 4020, 2 }, { 4024, 2 }, { 4028, 0 }, { 4032, 2 }, { 4036, 1 }, { 4040, 2 },
			{ 4044, 0 },
			// memcmp: 0 equal, 1 different.
			{ 4048, 0 }, { 4052, 1 }, { 4056, 1 }, { 4060, 0 },
			// SetBufferCDB: the Lun is CDB byte 1.
			{ 4124, 1 }, { 4128, 0 }, { 4132, 0 }, { 4136, 0 },
			// ReadSCSI_Data: READ(10) of one block; LUNs 0, 1 and 2 address in blocks of blockSize, others of 512.
			{ 4140, 10 }, { 4144, 0 }, { 4148, 0x28 }, { 4152, 8 }, { 4156, 1 }, { 4160, 1 }, { 4164, 2 }, { 4168, -1 },
			{ 4172, 512 }, { 4176, 1 }, { 4180, 2 }, { 4184, 24 }, { 4188, 0xFF }, { 4192, 3 }, { 4196, 16 }, { 4200, 0xFF },
			{ 4204, 4 }, { 4208, 8 }, { 4212, 0xFF }, { 4216, 5 }, { 4220, 0xFF }, { 4224, 1 }, { 4228, 0 }, { 4232, 0 },
			// IOCTL_SCSI_PASS_THROUGH_DIRECT; result 1 on success.
			{ 4236, 0x4D014 }, { 4240, 1 },
			// WriteSCSI_Data: WRITE(10) of one block, SCSI_IOCTL_DATA_OUT.
			{ 4244, 10 }, { 4248, 0 }, { 4252, 0x2A }, { 4256, 8 }, { 4260, 1 }, { 4264, 1 }, { 4268, 2 }, { 4272, -1 },
			{ 4276, 512 }, { 4280, 1 }, { 4284, 2 }, { 4288, 24 }, { 4292, 0xFF }, { 4296, 3 }, { 4300, 16 }, { 4304, 0xFF },
			{ 4308, 4 }, { 4312, 8 }, { 4316, 0xFF }, { 4320, 5 }, { 4324, 0xFF }, { 4328, 0 }, { 4332, 0 }, { 4336, 0 },
			{ 4340, 0x4D014 }, { 4344, 1 },
			// _scsi_io_ constructor, IoConstants.IsHandleValid.
			{ 4348, 0 }, { 4352, 0 }, { 4356, 1 }, { 4360, 0 }, { 4364, 2 }, { 4368, 0 }, { 4372, 3 }, { 4376, 0 },
			{ 4380, 0 }, { 4384, 0 }, { 4388, 1 },
			// Pass-through structure: a 16-byte CDB, Length 56 (64-bit), 32 sense bytes at offset 60 (after the
			// structure and Filler), a 128-byte sense buffer.
			{ 4392, 16 }, { 4396, 56 }, { 4400, 0 }, { 4404, 0 }, { 4408, 0 }, { 4412, 32 }, { 4416, 0 }, { 4420, 60 },
			{ 4424, 0 }, { 4428, 0 }, { 4432, 0 }, { 4436, 0 }, { 4440, 0 }, { 4444, 128 },
			// SaveFileReader.HasEntry and ReadValue: rows of five columns; sources 1 and 2 read their own column, in
			// 512-byte sectors over a space-filled buffer; a 16-character header, then the value.
			{ 4916, 0 }, { 4920, 1 }, { 4924, 4096 }, { 4928, 5 }, { 4932, 0 }, { 4936, 1 }, { 4940, 0x20 }, { 4944, 0 },
			{ 4948, 0 }, { 4952, 512 }, { 4956, 2 }, { 4960, 0x20 }, { 4964, 0 }, { 4968, 1 }, { 4972, 512 }, { 4976, 0x20 },
			{ 4980, 0 }, { 4984, 2 }, { 4988, 512 }, { 4992, 16 }, { 4996, 16 }, { 5000, 0 }, { 5004, 16 }, { 5008, 1 },
			{ 5012, 3 }, { 5016, 4 }, { 5020, 1 },
			// IsValidLine; ParseHeader: at least two parts, version 1 first, a one-letter mode second.
			{ 5024, 1 }, { 5028, 0 }, { 5032, 0 }, { 5036, 2 }, { 5040, 0 }, { 5044, 1 }, { 5048, 1 }, { 5052, 1 },
			{ 5056, 0 }, { 5060, 1 },
			// ParseSegments: words joined from the first when there are two or more.
			{ 5064, 1 }, { 5068, 1 }, { 5072, 0 }, { 5076, 1 }, { 5080, 1 }, { 5084, 0 },
			// ScoreRecord: comma-separated, the fields in declaration order, Remark the 13th.
			{ 5096, 1 }, { 5100, 0 }, { 5104, ',' }, { 5108, 4 }, { 5112, 0 }, { 5116, 1 }, { 5120, 2 }, { 5124, 3 },
			{ 5128, 5 }, { 5132, 12 }, { 5136, 1 }, { 5140, 0 },
		};

		public static int Get(int offset)
		{
			return table[offset];
		}
	}
}
