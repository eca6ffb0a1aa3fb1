/*
 * Holds the fields of a SCSI pass-through request. LayoutKind.Sequential makes Marshal copy them
 * to unmanaged memory in declared order.
 */
using System.Runtime.InteropServices;

namespace TalraLor
{
	public partial class _scsi_io_
	{
		[StructLayout(LayoutKind.Sequential)]
		public class _SCSI_PASS_THROUGH_DIRECT_
		{
			public ushort Length;

			public byte ScsiStatus;

			public byte PathId;

			public byte TargetId;

			public byte Lun;

			public byte CdbLength;

			public byte SenseInfoLength;

			public byte DataIn;

			public uint DataTransferLength;

			public uint TimeOutValue;

			/// <summary>
			/// This field is pointer-sized, so the marshaled size differs between 32-bit and 64-bit
			/// processes.
			/// </summary>
			public unsafe void* DataBuffer;

			public uint SenseInfoOffset;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
			public byte[] Cdb;

			public _SCSI_PASS_THROUGH_DIRECT_()
			{
				this.Cdb = new byte[App.IntConstants.Get(4392)];
			}
		}
	}
}
