namespace App
{
	internal static class ByteArrayFactory
	{
		public static byte[] Create(int length)
		{
			return new byte[length];
		}
	}

	internal static class CharArrayFactory
	{
		public static char[] Create(int length)
		{
			return new char[length];
		}
	}

	internal static class UIntArrayFactory
	{
		public static uint[] Create(int length)
		{
			return new uint[length];
		}
	}

	internal static class ByteArrayLength
	{
		public static int GetLength(byte[] array)
		{
			return array.Length;
		}
	}

	internal static class ByteArrays
	{
		public static void Fill(byte[] array, int value, int count)
		{
			for (int i = 0; i < count; i++)
			{
				array[i] = (byte)value;
			}
		}
	}

	internal static class StringArrayLength
	{
		public static int GetLength(string[] array)
		{
			return array.Length;
		}
	}
}
