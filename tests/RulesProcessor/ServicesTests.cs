/*
 * Exercises persisted services through a real CServicesContainerImpl. Each test-class instance
 * gets its own product name, so its files land in a separate folder under the roaming
 * application-data folder, which Dispose deletes recursively. Several containers are built on the
 * same config to show that QR images and counters outlive the service instance that wrote them.
 */
using System;
using System.Drawing;
using System.IO;
using Common;
using ER.Shared.RulesProcessor.Parser;
using ER.Shared.RulesProcessor.Services;
using Xunit;

namespace Tests.RulesProcessor
{
	public class CServiceQRImagesTests : IDisposable
	{
		/// <summary>
		/// Re-listing IServiceCommonConfig makes interface calls use this ProductName instead of
		/// the one inherited from CTestConfig.
		/// </summary>
		internal class CConfig : CTestConfig, IServiceCommonConfig
		{
			public string m_strProductName = "QRTests-" + Guid.NewGuid().ToString("N");
			string IServiceCommonConfig.ProductName { get { return m_strProductName; } }
		}

		private CConfig m_config = new CConfig();

		private CServiceQRImages Create()
		{
			return new CServicesContainerImpl(m_config).GetService<CServiceQRImages>();
		}

		public void Dispose()
		{
			Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), m_config.m_strProductName), true);
		}

		[Fact]
		public void CachesImagesAcrossInstancesAndPrunesOldOrMissingOnes()
		{
			CQRItemContainer item;
			using (Bitmap image = new Bitmap(4, 4))
			{
				item = Create().AddQRItem("text25", image);
				Create().AddQRItem("old25", image);
			}
			// The bitmap is already disposed here, so the file checked is one the service wrote
			// itself.
			Assert.True(File.Exists(item.ImagePath));

			CServiceQRImages service = Create();
			Assert.Equal(item.ImagePath, service.GetQRItem("text25").ImagePath);
			Assert.Null(service.GetQRItem("other"));

			string strOldPath = service.GetQRItem("old25").ImagePath;
			// A missing file makes GetQRItem return null at once, while the file backdated by two
			// days is removed only when a new service instance is created.
			File.SetLastWriteTime(strOldPath, DateTime.Now.AddDays(-2));
			File.Delete(item.ImagePath);
			Assert.Null(service.GetQRItem("text25"));

			service = Create();
			Assert.False(File.Exists(strOldPath));
			Assert.Null(service.GetQRItem("old25"));
		}
	}

	public class CServiceCountersTests : IDisposable
	{
		private CServiceQRImagesTests.CConfig m_config = new CServiceQRImagesTests.CConfig();

		public void Dispose()
		{
			Directory.Delete(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), m_config.m_strProductName), true);
		}

		[Fact]
		public void CountersGoOnAfterARestart()
		{
			CServiceCounters counters = new CServicesContainerImpl(m_config).GetService<CServiceCounters>();
			counters.IncrementWithoutReset();
			counters.IncrementWithoutReset();
			long lUnique = counters.IncrementUnique();

			CServiceCounters restarted = new CServicesContainerImpl(m_config).GetService<CServiceCounters>();
			Assert.Equal(3, restarted.IncrementWithoutReset());
			Assert.NotEqual(lUnique, restarted.IncrementUnique());
		}
	}

	public class CContentImagesContainerTests
	{
		[Fact]
		public void MakesContentIdsUniqueIgnoringCase()
		{
			CContentImagesContainer container = new CContentImagesContainer();
			// An unused id comes back unchanged; once Logo.png is present, the same name in lower
			// case gets a number before the extension, so matching ignores case.
			Assert.Equal("logo.png", container.MakeContentIdUnique("logo.png"));
			container.Add(new CContentAttachmentDesc("/tmp/logo.png", "Logo.png"));

			string strId = container.MakeContentIdUnique("logo.png");
			Assert.Matches(@"^logo\d+\.png$", strId);
			container.AddItems(new[] { new CContentAttachmentDesc("/tmp/logo.png", strId) });
			Assert.Equal(2, new System.Collections.Generic.List<CContentAttachmentDesc>(container.GetAllItems()).Count);
			Assert.NotEqual(strId, container.MakeContentIdUnique(strId));
		}
	}
}
