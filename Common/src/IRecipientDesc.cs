/*
 * Declares a recipient with a settable display name, address and To/Cc/Bcc kind.
 */
using System;

namespace Common
{
	public interface IRecipientDesc
	{
		string               DisplayName   { get; set; }
		string               Address       { get; set; }
		EnumRecipientType    Type          { get; set; }
	}
}
