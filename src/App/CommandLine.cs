namespace App
{
	/// <summary>
	/// Two more names for IntConstants.
	/// </summary>
	internal static class CommandLine
	{
		public static int GetInt(int offset)
		{
			return IntConstants.Get(offset);
		}

		public static int GetValue(int offset)
		{
			return IntConstants.Get(offset);
		}
	}
}
