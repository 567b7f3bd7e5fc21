/*
 * Tests the settings-server client library: CSettingsServerProxy loading rules and settings from a
 * CSettingsServerStandIn on a local port, CSettingsServerConfiguration saving and reloading its
 * file, and CActionsImagesContainerEx carrying template pictures between folders through a
 * serialized envelope. The proxy tests share Load, which calls the singleton proxy and puts its
 * outputs in fields for the assertions. Files and folders a test creates or overwrites are put
 * back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Formatters.Binary;
using EmailSignatures.SettingsServer;
using EmailSignatures.SettingsServer.Lib;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ES.Lib;
using ES.Lib.Settings;
using Xunit;

namespace Tests.SettingsServerLib
{
	public class CSettingsServerProxyTests
	{
		private CRuleDescContainerEnvelope m_rules;
		private CUpdatingServiceSettings m_settingsUpdatingServer;
		private CClientAppSettings m_settingsClientApp;
		private CLicenseBlob2 m_licenseBlob;

		/// <summary>
		/// Binding to port 0 lets the operating system pick a free loopback port; the listener is
		/// stopped at once, so the port is only known to be free at that moment.
		/// </summary>
		private static int GetFreePort()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int iPort = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return iPort;
		}

		private string Load(int iPort, params string[] servers)
		{
			string strReport;
			CSettingsServerProxy.Instance.Load(new List<string>(servers), iPort, out strReport, out m_rules,
				out m_settingsUpdatingServer, out m_settingsClientApp, out m_licenseBlob);
			return strReport;
		}

		[Fact]
		public void LoadsTheRulesFromTheServer()
		{
			string strRulesFile = Path.GetTempFileName();
			int iPort = GetFreePort();
			string strReport;
			try
			{
				CRuleDescContainer rules = new CRuleDescContainer();
				rules.Add(new CRuleDesc { Name = "Signature" });
				using (FileStream stream = File.Create(strRulesFile))
				{
					// The rules go to disk with BinaryFormatter, and CSettingsServerStandIn is
					// given this file's path.
					new BinaryFormatter().Serialize(stream, rules);
				}

				using (new CSettingsServerStandIn(strRulesFile, iPort))
				{
					// The server is disposed before any assertion, and the temporary file is
					// deleted even when Load throws.
					strReport = Load(iPort, "localhost");
				}
			}
			finally
			{
				File.Delete(strRulesFile);
			}

			Assert.Equal("Signature", m_rules.Rules[0].Name);
			Assert.NotNull(m_rules.Images);
			Assert.NotNull(m_settingsUpdatingServer);
			Assert.NotNull(m_settingsClientApp);
			Assert.NotNull(m_licenseBlob);
			// With one answering server, the trimmed report is exactly one success line.
			Assert.Equal(string.Format("Loading settings from localhost:{0}. Success.", iPort), strReport.Trim());
		}

		/// <summary>
		/// A server that fails stays in the report; its error is listed only when no server answers.
		/// </summary>
		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void ReportsEachServerThatFailed(bool bSecondAnswers)
		{
			int iPort = GetFreePort();
			string strReport;
			// When nothing should answer, the using variable is null, which C# allows and skips on
			// disposal, so nothing listens on the port.
			using (IDisposable server = bSecondAnswers ? new CSettingsServerStandIn(null, iPort) : null)
			{
				// The .invalid top-level domain is reserved and never resolves, so the first
				// server fails every time.
				strReport = Load(iPort, "no-such-server.invalid", "localhost");
			}

			Assert.Contains(string.Format("Loading settings from no-such-server.invalid:{0}", iPort), strReport);
			Assert.Equal(bSecondAnswers, strReport.Contains(string.Format("localhost:{0}. Success.", iPort)));
			// The failure summary, the version hint and each server's own error line appear only
			// when both servers fail; a fallback success hides them.
			Assert.Equal(!bSecondAnswers, strReport.Contains("Failed to load settings"));
			Assert.Equal(!bSecondAnswers, strReport.Contains(string.Format("Make sure that the same version of {0} is installed", CProductConfig.ProductName)));
			Assert.Equal(!bSecondAnswers, strReport.Contains(string.Format("no-such-server.invalid:{0}: ", iPort)));
			Assert.Equal(!bSecondAnswers, strReport.Contains(string.Format("localhost:{0}: ", iPort)));
			// xUnit builds a new class instance per theory case, so these fields start null and
			// only a successful load fills them.
			Assert.Equal(bSecondAnswers, m_rules != null);
			Assert.Equal(bSecondAnswers, m_settingsUpdatingServer != null);
			Assert.Equal(bSecondAnswers, m_settingsClientApp != null);
			Assert.Equal(bSecondAnswers, m_licenseBlob != null);
		}
	}

	public class CSettingsServerConfigurationTests
	{
		[Fact]
		public void StoreThenLoadKeepsThePortAndClearsTheDirtyFlag()
		{
			string strFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), CProductConfig.ProductName);
			string strFile = Path.Combine(strFolder, "EmailSignaturesSettingsServer.dat");
			bool bFolderExisted = Directory.Exists(strFolder);
			// The machine-wide settings file is saved first, so the finally block can restore it,
			// or delete it if there was none.
			byte[] previous = File.Exists(strFile) ? File.ReadAllBytes(strFile) : null;
			try
			{
				CSettingsServerConfiguration config = new CSettingsServerConfiguration();
				config.PortNumber = 6021;
				Assert.True(config.DirtyIndicator.IsDirty);

				CSettingsServerConfiguration.Store(config);
				CSettingsServerConfiguration loaded = CSettingsServerConfiguration.Load();

				// Store clears the dirty flag on the object it saved, and a loaded object starts
				// clean.
				Assert.False(config.DirtyIndicator.IsDirty);
				Assert.Equal(6021, loaded.PortNumber);
				Assert.False(loaded.DirtyIndicator.IsDirty);
			}
			finally
			{
				if (previous != null)
					File.WriteAllBytes(strFile, previous);
				else
					File.Delete(strFile);
				// The non-recursive delete removes the product folder only if this test created
				// it, and throws if the folder is not empty.
				if (!bFolderExisted)
					Directory.Delete(strFolder);
			}
		}
	}

	public class CActionsImagesContainerTests
	{
		[Fact]
		public void PicturesGoWithTheRulesAndAreStoredOnTheClient()
		{
			string strServerFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			string strClientFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			try
			{
				Directory.CreateDirectory(strServerFolder);
				File.WriteAllBytes(Path.Combine(strServerFolder, "logo.png"), new byte[] { 1, 2, 3 });
				CRuleActionInsertDisclaimerEx action = new CRuleActionInsertDisclaimerEx();
				action.HtmlTemplates.Bottom.TemplateFilePath = Path.Combine(strServerFolder, "signature.htm");
				action.HtmlTemplates.Bottom.TemplateText = "<p>Regards</p><img src=\"logo.png\">";
				CRuleDesc rule = new CRuleDesc();
				rule.Actions.Add(action);
				CRuleDescContainer rules = new CRuleDescContainer();
				rules.Add(rule);

				CActionsImagesContainerEx images = new CActionsImagesContainerEx();
				images.LoadImages(rules);
				MemoryStream stream = new MemoryStream();
				new BinaryFormatter().Serialize(stream, new CRuleDescContainerEnvelope(rules, images));
				// Deleting the server folder before deserializing shows that the picture's bytes
				// travel inside the serialized envelope, not as a path.
				Directory.Delete(strServerFolder, true);
				stream.Position = 0;
				CRuleDescContainerEnvelope envelope = (CRuleDescContainerEnvelope)new BinaryFormatter().Deserialize(stream);
				envelope.Images.StoreImages(envelope.Rules, strClientFolder);

				string strStored = Path.Combine(strClientFolder, "logo.png");
				Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(strStored));
				CRuleActionInsertDisclaimer stored = (CRuleActionInsertDisclaimer)envelope.Rules[0].Actions[0];
				// StoreImages writes the picture under the client folder and rewrites the relative
				// img src to the stored absolute path.
				Assert.Equal("<p>Regards</p><img src=\"" + strStored + "\">", stored.HtmlTemplates.Bottom.TemplateText);
			}
			finally
			{
				foreach (string strFolder in new string[] { strServerFolder, strClientFolder })
				{
					if (Directory.Exists(strFolder))
						Directory.Delete(strFolder, true);
				}
			}
		}
	}
}
