/*
 * Declares a contract for objects holding a replaceable CDirtyIndicator instance.
 */
namespace Common
{
	public interface IDirtyIndicatorHost
	{
		CDirtyIndicator DirtyIndicator
		{
			get;
			set;
		}

	}
}
