/*
 * Wraps the pass-through header with a 4-byte Filler and an inline 128-byte sense buffer, so the
 * whole block marshals as one unit. clear() resets the block between commands. GetSize() adds up
 * the marshaled sizes of the parts.
 */
using System;
using System.Runtime.InteropServices;

namespace TalraLor
{
	public partial class _scsi_io_
	{
		[StructLayout(LayoutKind.Sequential)]
		public class _SCSI_PASS_THROUGH_DIRECT_MODIFIED_
		{
			public _scsi_io_._SCSI_PASS_THROUGH_DIRECT_ spt = new _scsi_io_._SCSI_PASS_THROUGH_DIRECT_();

			public uint Filler;

			[MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
			public byte[] ucSenseBuf = new byte[App.IntConstants.Get(4444)];

			public _SCSI_PASS_THROUGH_DIRECT_MODIFIED_()
			{
			}

			/// <summary>
			/// DataIn, DataTransferLength and TimeOutValue are left untouched, so SetBufferData
			/// sets them after each clear.
			/// </summary>
			public unsafe void clear()
			{
				this.spt.Length = (ushort)App.IntConstants.Get(4396);
				this.spt.ScsiStatus = (byte)App.IntConstants.Get(4400);
				this.spt.PathId = (byte)App.IntConstants.Get(4404);
				this.spt.Lun = (byte)App.IntConstants.Get(4408);
				this.spt.SenseInfoLength = (byte)App.IntConstants.Get(4412);
				this.spt.TargetId = (byte)App.IntConstants.Get(4416);
				this.spt.DataBuffer = IntPtr.Zero.ToPointer();
				this.spt.SenseInfoOffset = (uint)App.IntConstants.Get(4420);
				App.ByteArrays.Fill(this.spt.Cdb, App.IntConstants.Get(4424), this.spt.Cdb.Length);
				this.spt.CdbLength = (byte)App.IntConstants.Get(4428);
				this.Filler = (uint)App.IntConstants.Get(4432);
				App.ByteArrays.Fill(this.ucSenseBuf, App.IntConstants.Get(4436), this.ucSenseBuf.Length);
			}

			/// <summary>
			/// Starts from a constant, then adds the header's marshaled size, 4 bytes for Filler
			/// and the sense buffer's current length.
			/// </summary>
			public uint GetSize()
			{
				uint size = (uint)App.IntConstants.Get(4440);
				size += (uint)Marshal.SizeOf(typeof(_scsi_io_._SCSI_PASS_THROUGH_DIRECT_));
				size += (uint)Marshal.SizeOf(this.Filler);
				return size + (uint)this.ucSenseBuf.Length;
			}
		}
	}
}
