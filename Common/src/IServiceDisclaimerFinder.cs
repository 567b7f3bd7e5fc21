/*
 * Declares a container service with three format-specific boolean searches, each taking two
 * strings.
 */
namespace Common
{
	public interface IServiceDisclaimerFinder : IService
	{
		bool          FindHtml (string strWhat, string strWhere);
		bool          FindRtf (string strWhat, string strWhere);
		bool          FindPureText (string strWhat, string strWhere);
	}
}
