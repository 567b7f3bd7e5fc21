/*
 * Contract that the proxy calls over TCP remoting, where each method returns one settings object;
 * the proxy uses GetLicenseBlob2.
 */
using ES.Lib.Settings;
using ER.Shared.Settings.Remote;

namespace EmailSignatures.SettingsServer.Lib
{
	public interface ISettingsServer
	{
		CRuleDescContainerEnvelope GetRulesContainer();
		CUpdatingServiceSettings GetUpdatingServiceSettings();
		CClientAppSettings GetClientAppSettings();
		ES.Lib.CLicenseBlob GetLicenseBlob();
		ES.Lib.CLicenseBlob2 GetLicenseBlob2();

	}
}
