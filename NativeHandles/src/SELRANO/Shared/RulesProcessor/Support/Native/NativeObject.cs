using System.Runtime.InteropServices;

namespace SELRANO.Shared.RulesProcessor.Support.Native
{
	/// <summary>
	/// Head of every native finder object: the reference count is the int at byte offset 4, which
	/// the handles raise and NativeFunctions.ReleaseReference lowers. The objects live in
	/// unmanaged memory and start with a count of 0, so the first handle that takes one owns it.
	/// </summary>
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public struct NativeObject
	{
		[FieldOffset(4)]
		public int m_iRefCount;

		internal static unsafe NativeObject* Alloc(int iSize)
		{
			NativeObject* ptr = (NativeObject*)Marshal.AllocHGlobal(iSize);
			ptr->m_iRefCount = 0;
			return ptr;
		}
	}
}
