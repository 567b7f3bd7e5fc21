/*
 * Declares a container service that supplies one Regex each for HTML, RTF and plain text.
 */
using System.Text.RegularExpressions;

namespace Common
{
	public interface IServiceTextTemplatesReader : IService
	{
		Regex          TemplatesHtml     ();
		Regex          TemplatesRtf      ();
		Regex          TemplatesPureText ();
	}
}
