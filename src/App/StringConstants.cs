namespace App
{
	/// <summary>
	/// The program's hidden strings. They are not decoded here: each id gives a placeholder that
	/// names it.
	/// </summary>
	internal static class StringConstants
	{
		public static string Get(int id)
		{
			return "str" + id;
		}
	}
}
