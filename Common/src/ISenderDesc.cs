/*
 * Declares a sender contract with a settable display name and address.
 */
namespace Common
{
	public interface ISenderDesc
	{
		string               DisplayName   { get; set; }
		string               Address       { get; set; }
	}
}
