/*
 * Holds one counted reference to a native plain-text disclaimer finder and drops it on Release or
 * Dispose. The constructor adds the reference. Release clears the pointer before dropping it, so
 * calling Release or Dispose again does nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using SELRANO.Shared.RulesProcessor.Support.Native;

namespace NativeHandles
{
	public class TextDisclaimerFinderHandle : IDisposable
	{
		public unsafe CDisclaimerFinderText* handle;

		public unsafe TextDisclaimerFinderHandle(CDisclaimerFinderText* lp)
		{
			this.handle = lp;
			if (lp != null)
			{
				// Atomically increments the native object's reference count. A null pointer
				// skips this, and Release then does nothing.
				NativeFunctions.InterlockedIncrement(&((NativeObject*)lp)->m_iRefCount);
			}
		}

		public unsafe void Release()
		{
			CDisclaimerFinderText* ptr = this.handle;
			if (ptr != null)
			{
				// Because the field is cleared first, GetPointer returns null from here on.
				this.handle = null;
				NativeFunctions.ReleaseReference((NativeObject*)ptr);
			}
		}

		public unsafe CDisclaimerFinderText* GetPointer()
		{
			return this.handle;
		}

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool disposing)
		{
			this.Release();
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
