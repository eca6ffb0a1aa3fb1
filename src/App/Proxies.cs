using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace App
{
	// Small proxies, each with just the members its call sites use.

	internal static class Holder001
	{
		public static void Call(TalraLor._scsi_io_ io, uint deviceNumber)
		{
			io.SetConnectionDevice(deviceNumber);
		}
	}

	internal static class Holder003
	{
		public static bool Invoke(DateTime a, DateTime b)
		{
			return a > b;
		}
	}

	internal static class Holder006
	{
		public unsafe static void Invoke(ref UIntPtr result, void* pointer)
		{
			result = new UIntPtr(pointer);
		}
	}

	internal static class Holder008
	{
		public static int Call(ProgressBar progressBar)
		{
			return progressBar.Value;
		}
	}

	internal static class Holder009
	{
		public static void Invoke(bool defaultValue)
		{
			Application.SetCompatibleTextRenderingDefault(defaultValue);
		}
	}

	internal static class Holder011
	{
		public static IntPtr Invoke(int value)
		{
			return new IntPtr(value);
		}
	}

	internal static class Holder016
	{
		public static void Invoke()
		{
			Application.DoEvents();
		}
	}

	internal static class Holder021
	{
		public static uint Invoke(uint[,] table, int row, int column)
		{
			return table[row, column];
		}
	}

	internal static class Holder026
	{
		public static int Call(TalraLor._scsi_io_ io)
		{
			return io.Connect();
		}
	}

	internal static class Holder033
	{
		public static bool Invoke(IntPtr a, IntPtr b)
		{
			return a == b;
		}
	}

	internal static class Holder035
	{
		public static void Call(TalraLor._scsi_io_ io)
		{
			io.Disconnect();
		}

		public static void Invoke(TalraLor._scsi_io_ io)
		{
			io.Disconnect();
		}
	}

	internal static class Holder037
	{
		public static void Invoke(Form mainForm)
		{
			Application.Run(mainForm);
		}
	}

	internal static class Holder038
	{
		public static int Invoke(object structure)
		{
			return Marshal.SizeOf(structure);
		}
	}

	internal static class Holder047
	{
		public static void Call(Label label, string text)
		{
			label.Text = text;
		}
	}

	internal static class Holder048
	{
		public static string[] Call(string text, char[] separator, StringSplitOptions options)
		{
			return text.Split(separator, options);
		}
	}

	internal static class Holder052
	{
		public static void Invoke(object obj)
		{
			Monitor.Enter(obj);
		}
	}

	internal static class Holder056
	{
		public static void Invoke(object obj)
		{
			Monitor.Exit(obj);
		}
	}

	internal static class Holder060
	{
		public static string[] Call(string text, char[] separator)
		{
			return text.Split(separator);
		}
	}

	internal static class Holder068
	{
		public static bool Invoke(string a, string b)
		{
			return a == b;
		}
	}

	internal static class Holder069
	{
		public static DriveInfo[] Invoke()
		{
			return DriveInfo.GetDrives();
		}
	}

	internal static class Holder070
	{
		public static int Invoke(TalraLor._scsi_io_ io, byte[] pa, int pa_offset, byte[] pb, int pb_offset, int n)
		{
			return io.memcmp(pa, pa_offset, pb, pb_offset, n);
		}
	}

	internal static class Holder071
	{
		public static Encoding Invoke()
		{
			return Encoding.ASCII;
		}
	}

	internal static class Holder076
	{
		public static TalraLor.MainForm Invoke()
		{
			return new TalraLor.MainForm();
		}
	}

	internal static class Holder085
	{
		public static IntPtr Invoke(TalraLor._scsi_io_ io, uint deviceNumber)
		{
			return io.Connect(deviceNumber);
		}
	}

	internal static class Holder086
	{
		public static object Invoke()
		{
			return new object();
		}
	}

	internal static class Holder089
	{
		public static string Call(string text, int startIndex, int length)
		{
			return text.Substring(startIndex, length);
		}
	}

	internal static class Holder096
	{
		public static int Call(string text)
		{
			return Convert.ToInt32(text);
		}
	}

	internal static class Holder104
	{
		public static void Call(ProgressBar progressBar, int value)
		{
			progressBar.Value = value;
		}
	}

	internal static class Holder105
	{
		public static string Call(Encoding encoding, byte[] bytes)
		{
			return encoding.GetString(bytes);
		}
	}

	internal static class Holder112
	{
		public static Exception Invoke(int error)
		{
			return new Win32Exception(error);
		}
	}

	internal static class Holder116
	{
		public static readonly string Text = string.Empty;
	}

	internal static class Holder121
	{
		public static void Invoke(ref TimeSpan result, int days, int hours, int minutes, int seconds, int milliseconds)
		{
			result = new TimeSpan(days, hours, minutes, seconds, milliseconds);
		}
	}

	internal static class Holder123
	{
		public static int Call(TalraLor._scsi_io_ io)
		{
			return io.ConnectionListInit();
		}
	}

	internal static class Holder125
	{
		public static Encoding Invoke()
		{
			return Encoding.ASCII;
		}
	}

	internal static class Holder132
	{
		public static void Invoke(IntPtr ptr, object structure)
		{
			Marshal.PtrToStructure(ptr, structure);
		}
	}

	internal static class Holder137
	{
		public static bool Invoke(IntPtr a, IntPtr b)
		{
			return a != b;
		}
	}

	internal static class Holder141
	{
		public static void Invoke(byte[] source, int sourceIndex, byte[] destination, int destinationIndex, int length)
		{
			Array.Copy(source, sourceIndex, destination, destinationIndex, length);
		}
	}

	internal static class Holder142
	{
		public static int Call(uint[,] table)
		{
			return table.Length;
		}
	}

	internal static class Holder147
	{
		public static int Invoke(TalraLor._scsi_io_ io, byte[] cdb, int cdbSize)
		{
			return io.SetBufferCDB(cdb, cdbSize);
		}
	}

	internal static class ProtectedSingletonHolderD
	{
		public static int Call(TalraLor._scsi_io_ io, byte[] data, uint lun, uint address, uint blockSize)
		{
			return io.ReadSCSI_Data(data, lun, address, blockSize);
		}
	}

	internal static class ProtectedSingletonHolderE
	{
		public static string Call(string text, string oldValue, string newValue)
		{
			return text.Replace(oldValue, newValue);
		}
	}

	internal static class SingletonHolder10
	{
		public static string Call(DriveInfo drive)
		{
			return drive.Name;
		}
	}

	internal static class SingletonHolder100
	{
		public static int Invoke(TalraLor._scsi_io_ io, byte[] data, int dataIn, int lun)
		{
			return io.SetBufferData(data, dataIn, lun);
		}
	}

	internal static class SingletonHolder101
	{
		public static bool Invoke(IntPtr hDevice, uint dwIoControlCode, IntPtr lpInBuffer, uint nInBufferSize, IntPtr lpOutBuffer, uint nOutBufferSize, UIntPtr lpByStatus, IntPtr lpOverlapped)
		{
			return TalraLor._scsi_io_.DeviceIoControl(hDevice, dwIoControlCode, lpInBuffer, nInBufferSize, lpOutBuffer, nOutBufferSize, lpByStatus, lpOverlapped);
		}
	}

	internal static class SingletonHolder102
	{
		public static Type Invoke(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}
	}

	internal static class SingletonHolder104
	{
		public static void Invoke(byte[] array, int value, int count)
		{
			for (int i = 0; i < count; i++)
			{
				array[i] = (byte)value;
			}
		}
	}

	internal static class SingletonHolder106
	{
		public static string Call(string text, int startIndex)
		{
			return text.Substring(startIndex);
		}
	}

	internal static class SingletonHolder107
	{
		public static bool Call(string text, string value)
		{
			return text.Contains(value);
		}
	}

	internal static class SingletonHolder11
	{
		public static string Call(DriveInfo drive)
		{
			return drive.DriveFormat;
		}
	}

	internal static class SingletonHolder14
	{
		public static Encoding Invoke()
		{
			return Encoding.UTF8;
		}
	}

	internal static class SingletonHolder17
	{
		public static int Invoke(TalraLor._scsi_io_ io, byte[] inquiryData)
		{
			return io.InquirySCSI_Data(inquiryData);
		}
	}

	internal static class SingletonHolder18
	{
		public static DateTime Invoke()
		{
			return DateTime.Now;
		}
	}

	internal static class SingletonHolder23
	{
		public static byte[] Call(Encoding encoding, string text)
		{
			return encoding.GetBytes(text);
		}
	}

	internal static class SingletonHolder25
	{
		public static int Call(TalraLor._scsi_io_ io, uint deviceNumber)
		{
			return io.ConnectionCheck(deviceNumber);
		}
	}

	internal static class SingletonHolder30
	{
		public static DateTime Invoke(ref DateTime time, TimeSpan span)
		{
			return time.Add(span);
		}
	}

	internal static class SingletonHolder35
	{
		public static bool Invoke(IntPtr handle)
		{
			return TalraLor._scsi_io_.CloseHandle(handle);
		}
	}

	internal static class SingletonHolder37
	{
		public static int Call(Encoding encoding, string text)
		{
			return encoding.GetByteCount(text);
		}
	}

	internal static class SingletonHolder39
	{
		public static IntPtr Invoke(int size)
		{
			return Marshal.AllocHGlobal(size);
		}
	}

	internal static class SingletonHolder41
	{
		public static string Call(string text, int startIndex, int length)
		{
			return text.Substring(startIndex, length);
		}
	}

	internal static class SingletonHolder52
	{
		public static int Call(TalraLor._scsi_io_ io, byte[] data, uint lun, uint address, uint blockSize)
		{
			return io.WriteSCSI_Data(data, lun, address, blockSize);
		}
	}

	internal static class SingletonHolder59
	{
		public static void Invoke(object structure, IntPtr ptr, bool fDeleteOld)
		{
			Marshal.StructureToPtr(structure, ptr, fDeleteOld);
		}
	}

	internal static class SingletonHolder69
	{
		public static void Invoke()
		{
			Application.EnableVisualStyles();
		}
	}

	internal static class SingletonHolder72
	{
		public static string Invoke(ref int value)
		{
			return value.ToString();
		}
	}

	internal static class SingletonHolder74
	{
		public static string Invoke(string a, string b)
		{
			return string.Concat(a, b);
		}
	}

	internal static class SingletonHolder79
	{
		public static DriveType Call(DriveInfo drive)
		{
			return drive.DriveType;
		}
	}

	internal static class SingletonHolder87
	{
		public static int Call(TalraLor._scsi_io_ io, uint deviceNumber)
		{
			return io.PreConnectionCheck(deviceNumber);
		}

		public static int Invoke(TalraLor._scsi_io_ io, uint deviceNumber)
		{
			return io.PreConnectionCheck(deviceNumber);
		}
	}

	internal static class SingletonHolder88
	{
		public static void Invoke(IntPtr ptr)
		{
			Marshal.FreeHGlobal(ptr);
		}
	}

	internal static class SingletonHolder90
	{
		public static int Invoke()
		{
			return Marshal.GetLastWin32Error();
		}
	}

	internal static class SingletonHolder93
	{
		public unsafe static void* Invoke(IntPtr ptr)
		{
			return ptr.ToPointer();
		}
	}

	internal static class SingletonHolderB
	{
		public static int Invoke(Type type)
		{
			return Marshal.SizeOf(type);
		}
	}
}
