/*
 * Singleton client that fetches settings from a remote settings server over .NET Remoting TCP.
 * Load registers one shared client channel on first use, then tries each address in turn. The
 * first server that answers supplies the rules envelope, updating-service settings, client-app
 * settings and license blob, and the search stops. The finalizer unregisters that channel.
 */
using System;
using System.Collections.Generic;
using System.Text;
using C2Common.Patterns;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting;
using EmailSignatures.SettingsServer.Lib.Properties;
using ES.Lib;
using ES.Lib.Settings;

namespace EmailSignatures.SettingsServer.Lib
{
	public class CSettingsServerProxy : CSingletonT<CSettingsServerProxy>
	{
		private const string IDS_SETTINGS_SERVER_URL = "tcp://{0}:{1}/EmailSignaturesSettingsServer";

		/// <summary>
		/// Static, so every instance shares one channel, and Load registers it only once.
		/// </summary>
		static TcpChannel m_tcp = null;

		#region ctors/dtor

		public CSettingsServerProxy()
		{
		}

		~CSettingsServerProxy()
		{
            if (m_tcp != null)
            {
                ChannelServices.UnregisterChannel(m_tcp);
                m_tcp = null;
            }
		}

		#endregion ctors/dtor

		public void Load(List<string> strServerAddress, int iPort, out string strReport, out CRuleDescContainerEnvelope rulesContainer, out CUpdatingServiceSettings settingsUpdatingServer, out CClientAppSettings settingsClientApp, out CLicenseBlob2 licenseBlob)
		{
			// The outputs are preset to null, so a caller can tell that no server answered.
			rulesContainer = null;
			settingsUpdatingServer = null;
			settingsClientApp = null;
			licenseBlob = null;

			if (m_tcp == null)
			{
				m_tcp = new TcpChannel();
				ChannelServices.RegisterChannel(m_tcp, false);
			}

			StringBuilder slog = new StringBuilder();

			StringBuilder serr = new StringBuilder();
			serr.Append("Failed to load settings. ");
			serr.AppendLine(string.Format(Resource.IDS_MAKE_SURE_THERE_ARE_THE_SAME_VERSIONS, CProductConfig.ProductName));
			serr.AppendLine("Errors:");

			bool bErrorOnLoading = false;

			foreach (string strServer in strServerAddress)
			{
				try
				{

					// GetObject only builds a proxy; connection errors surface on the first remote
					// call and land in the catch.
					ISettingsServer iSettingsServer = (ISettingsServer)Activator.GetObject(typeof(ISettingsServer),
						string.Format(IDS_SETTINGS_SERVER_URL, strServer, iPort));

					if (iSettingsServer != null)
					{
						rulesContainer = iSettingsServer.GetRulesContainer();
						settingsUpdatingServer = iSettingsServer.GetUpdatingServiceSettings();
						settingsClientApp = iSettingsServer.GetClientAppSettings();
						licenseBlob = iSettingsServer.GetLicenseBlob2();

						slog.AppendLine(string.Format("Loading settings from {0}:{1}. Success.", strServer, iPort));

						// Success resets the flag, so earlier failed addresses add no error
						// details to the report.
						bErrorOnLoading = false;
						break;
					}
				}
				catch (Exception e)
				{
					slog.AppendLine(string.Format("Loading settings from {0}:{1}", strServer, iPort));
					bErrorOnLoading = true;
					serr.AppendLine(string.Format("{0}:{1}: {2}", strServer, iPort, e.Message));
				}

			}

			// Error details are appended only when the last address tried failed, meaning no
			// server supplied the settings.
			if (bErrorOnLoading)
			{
				slog.AppendLine(serr.ToString());
			}

			strReport = slog.ToString();
		}

	}
}
