/*
 * Holds process-wide static fields shared by DriveScanner and the scsi helper. DriveScanner writes
 * the drive list, drive count, selected device index, wait timeout and transfer flag. It reads
 * DeviceHandle to tell when a connection has been made.
 */
using System;

namespace App
{
	internal static class ScsiState
	{
		public static uint ReadTimeout;
		public static uint WriteTimeout;
		public static uint SectorSize;
		public static uint BlockCount;
		public static uint StartOffset;
		public static uint EndOffset;
		public static uint Retries;
		public static uint BytesWritten;
		public static string StatusMessage;
		public static string DevicePath;
		public static uint LastStatus;
		public static string[] DriveNames;
		public static uint DriveCount;
		public static uint DeviceIndex;
		public static int LockState;
		/// <summary>
		/// ScanForDrive keeps reconnecting while this equals its sentinel handle value.
		/// </summary>
		public static IntPtr DeviceHandle;
		public static uint ConnectionDevice;
		public static uint WaitTimeout;
		/// <summary>
		/// DriveScanner sets this before each transfer and sets it again after the transfer
		/// completes.
		/// </summary>
		public static uint TransferState;
		/// <summary>
		/// Both tables are allocated at start-up with sizes from IntConstants and are filled
		/// elsewhere before use.
		/// </summary>
		public static uint[] ConnectionList = new uint[IntConstants.Get(3700)];
		public static uint[] DeviceStatus = new uint[IntConstants.Get(3704)];
		public static object SyncRoot = new object();
		public static byte[] ScratchBuffer = new byte[IntConstants.Get(3708)];
	}
}
