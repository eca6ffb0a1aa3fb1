namespace App
{
	internal static class ByteArrays
	{
		/// <summary>
		/// Only the first count bytes are set, and value keeps just its low eight bits; a count
		/// beyond array.Length throws.
		/// </summary>
		public static void Fill(byte[] array, int value, int count)
		{
			for (int i = 0; i < count; i++)
			{
				array[i] = (byte)value;
			}
		}
	}
}
