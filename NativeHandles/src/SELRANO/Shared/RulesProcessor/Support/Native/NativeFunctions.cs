using System.Runtime.InteropServices;
using System.Threading;

namespace SELRANO.Shared.RulesProcessor.Support.Native
{
	/// <summary>
	/// The module's global functions that the handles call on the native objects.
	/// </summary>
	internal static class NativeFunctions
	{
		public static unsafe int InterlockedIncrement(int* piValue)
		{
			return Interlocked.Increment(ref *piValue);
		}

		/// <summary>
		/// Releases one reference; the object's memory is freed when the count reaches zero.
		/// </summary>
		public static unsafe void ReleaseReference(NativeObject* ptr)
		{
			if (Interlocked.Decrement(ref ptr->m_iRefCount) == 0)
			{
				Marshal.FreeHGlobal((System.IntPtr)ptr);
			}
		}
	}
}
