/*
 * Declares a contract for objects exposing a readable, writable dirty flag.
 */
namespace Common
{
	public interface IDirtyIndicatorClient
	{
		bool IsDirty
		{
			get;
			set;
		}

	}
}
