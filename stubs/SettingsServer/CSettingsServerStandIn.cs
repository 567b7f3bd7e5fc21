// A stand-in for the product's settings server, a program that is not part of this code. It
// publishes an ISettingsServer over .NET Remoting TCP on the loopback address, serving the rules
// in a file named on its command line with their pictures, default settings and no licence.
using System;
using System.Collections;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using EmailSignatures.SettingsServer.Lib;
using ER.Shared.Settings;
using ES.Lib;
using ES.Lib.Settings;

namespace EmailSignatures.SettingsServer
{
	/// <summary>
	/// Serves the rules container stored (BinaryFormatter) in a file, read afresh on each request;
	/// no file, or an empty name, serves no rules.
	/// </summary>
	public class CSettingsServerStandIn : MarshalByRefObject, ISettingsServer, IDisposable
	{
		public const string IDS_OBJECT_URI = "EmailSignaturesSettingsServer";

		private string m_strRulesFile;
		private TcpChannel m_channel;

		/// <summary>
		/// Publishes the server at tcp://127.0.0.1:iPort/EmailSignaturesSettingsServer.
		/// </summary>
		public CSettingsServerStandIn(string strRulesFile, int iPort)
		{
			m_strRulesFile = strRulesFile;

			Hashtable properties = new Hashtable();
			properties["name"] = IDS_OBJECT_URI;
			properties["port"] = iPort;
			properties["bindTo"] = "127.0.0.1";
			m_channel = new TcpChannel(properties, null, null);
			ChannelServices.RegisterChannel(m_channel, false);
			RemotingServices.Marshal(this, IDS_OBJECT_URI);
		}

		/// <summary>
		/// Published objects live as long as the server.
		/// </summary>
		public override object InitializeLifetimeService()
		{
			return null;
		}

		public void Dispose()
		{
			RemotingServices.Disconnect(this);
			m_channel.StopListening(null);
			ChannelServices.UnregisterChannel(m_channel);
		}

		public CRuleDescContainerEnvelope GetRulesContainer()
		{
			CRuleDescContainer rules = new CRuleDescContainer();
			if (!string.IsNullOrEmpty(m_strRulesFile) && File.Exists(m_strRulesFile))
			{
				using (FileStream stream = File.OpenRead(m_strRulesFile))
				{
					rules = (CRuleDescContainer)new BinaryFormatter().Deserialize(stream);
				}
			}

			CActionsImagesContainerEx images = new CActionsImagesContainerEx();
			images.LoadImages(rules);
			return new CRuleDescContainerEnvelope(rules, images);
		}

		public CUpdatingServiceSettings GetUpdatingServiceSettings()
		{
			return new CUpdatingServiceSettings();
		}

		public CClientAppSettings GetClientAppSettings()
		{
			return new CClientAppSettings();
		}

		/// <summary>
		/// No licence: an empty blob.
		/// </summary>
		public CLicenseBlob GetLicenseBlob()
		{
			return new CLicenseBlob();
		}

		public CLicenseBlob2 GetLicenseBlob2()
		{
			return new CLicenseBlob2();
		}

		/// <summary>
		/// SettingsServer.exe [rules file] [port]; the port defaults to the stored configuration's.
		/// Runs until stopped (Ctrl+C).
		/// </summary>
		public static void Main(string[] args)
		{
			string strRulesFile = args.Length > 0 ? args[0] : null;
			int iPort = args.Length > 1 ? int.Parse(args[1]) : CSettingsServerConfiguration.Load().PortNumber;

			new CSettingsServerStandIn(strRulesFile, iPort);
			Console.WriteLine("Stand-in settings server at tcp://127.0.0.1:{0}/{1}, rules from {2}. Ctrl+C stops it.",
				iPort, IDS_OBJECT_URI, string.IsNullOrEmpty(strRulesFile) ? "(none)" : strRulesFile);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
