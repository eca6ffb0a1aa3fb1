using System.Runtime.CompilerServices;

namespace App
{
	internal static class Initializer
	{
		/// <summary>
		/// Allocates the process-wide ScsiState at start-up.
		/// </summary>
		public static void Initialize()
		{
			RuntimeHelpers.RunClassConstructor(typeof(ScsiState).TypeHandle);
		}
	}
}
