/*
 * Declares the shared mail vocabulary: an enum for body format, an enum of combinable message-kind
 * flags and an enum for recipient kind. It also declares interfaces for a person with a primary
 * address and other addresses, a cloneable placeholder description, a log file that also writes to
 * the system event log, and a container service that exposes a product name.
 */
using System;
using System.ComponentModel;
using System.Net.Mime;
using System.Runtime;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Policy;

using C2Common.LogFile;

namespace Common
{
	[Serializable]
	public enum EnumMailFormat
	{
		formatPureText = 0,
		formatHtml     = 1,
		formatRtf      = 2,
		formatNone     = 3
	}

	/// <summary>
	/// Each value is a distinct power of two, so kinds combine with bitwise OR; for example, a
	/// signed, encrypted reply is 4 | 8 | 0x20 = 0x2C.
	/// </summary>
	[Serializable]
	[Flags]
	public enum EnumMessageType
	{
#region ENUM

		typeMeetingRequest           = 1,
		typeNonDeliveryReport        = 2,
		typeEncryptedMessage         = 4,
		typeSignedMessage            = 8,
		typeNewMailMessage           = 0x10,
		typeReplyOrForwardMailMessage= 0x20


#endregion ENUM
	}

	[Serializable]
	public enum EnumRecipientType
	{
		typeTo  = 0,
		typeCc  = 1,
		typeBcc = 2
	}

	public interface IEmailPerson
	{
		AD.UserAddress   Address        { get; }
		AD.UserAddress[] OtherAddresses { get; }
	}

	public interface IPlaceholderDesc
	{
		string               DisplayName   { get; }
		IPlaceholderDesc     Clone         ();
		bool                 ExistInFormat (EnumMailFormat format);
	}

	public interface IAgentLogFile : IC2LogFile2
	{
		void                 SystemEventLogError   (string strErrorMessage);
		void                 SystemEventLogWarning (string strErrorMessage);
	}

	public interface IServiceCommonConfig : IService
	{
		string               ProductName   { get; }
	}

}
