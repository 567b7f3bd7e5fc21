/*
 * Unit tests for the Common library, each class exercising one type through its public calls. They
 * cover the service container's registration and settings-change reset, licence storage on disk,
 * sorted string sets and parsed string and address vectors, and the dirty flag's event. They also
 * cover the command dispatcher registry, the worker-thread caller with its timeout, stream
 * copying, recipient lists and the legacy serialization binder. Tests that touch files or the
 * shared caller timeout delete or restore what they change in a finally block.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using Common;
using Xunit;

namespace Tests.Common
{
	public class CServicesContainerImplTests
	{
		/// <summary>
		/// Minimal config the container is built with; the test reads its ProductName back to show
		/// that the constructor registered it.
		/// </summary>
		public class CConfig : IServiceCommonConfig
		{
			public string ProductName { get { return "Tests"; } }
			public void Create(IServicesContainer parentContainer) { }
			public void Reset() { }
			public bool KillAfterSettingsChange { get { return false; } }
		}

		/// <summary>
		/// Counts Create calls so the test can tell that GetService creates a given service only
		/// once.
		/// </summary>
		public class CServiceKept : IService
		{
			public int m_iCreated;
			public void Create(IServicesContainer parentContainer) { m_iCreated++; }
			public void Reset() { }
			public virtual bool KillAfterSettingsChange { get { return false; } }
		}

		/// <summary>
		/// The same service, but flagged to be dropped by ResetAfterSettingsChange.
		/// </summary>
		public class CServiceKilled : CServiceKept
		{
			public override bool KillAfterSettingsChange { get { return true; } }
		}

		[Fact]
		public void RegistersFindsCreatesOnceAndDropsKilledServices()
		{
			CServicesContainerImpl container = new CServicesContainerImpl(new CConfig());
			Assert.Equal("Tests", container.FindService<IServiceCommonConfig>().ProductName);
			Assert.Null(container.FindService<CServiceKept>());

			CServiceKept kept = container.GetService<CServiceKept>();
			Assert.Same(kept, container.GetService<CServiceKept>());
			Assert.Equal(1, kept.m_iCreated);

			// AddService calls Create on the instance it is given, as the count of 1 afterwards
			// shows.
			CServiceKilled killed = new CServiceKilled();
			container.AddService(killed);
			Assert.Equal(1, killed.m_iCreated);
			Assert.Same(killed, container.FindSerice(typeof(CServiceKilled)));

			// Only the service whose KillAfterSettingsChange is true goes; the kept service and
			// the config survive the reset.
			container.ResetAfterSettingsChange();
			Assert.Null(container.FindService<CServiceKilled>());
			Assert.Same(kept, container.FindService<CServiceKept>());
			Assert.NotNull(container.FindService<IServiceCommonConfig>());

			container.RemoveService(typeof(CServiceKept));
			Assert.Null(container.FindService<CServiceKept>());
		}
	}

	public class CLicensingInfoTests
	{
		/// <summary>
		/// IsDemoVersion is non-public, so the test reads it by reflection.
		/// </summary>
		private static bool IsDemo(CLicensingInfo info)
		{
			return (bool)typeof(CLicensingInfo).GetProperty("IsDemoVersion",
				System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(info);
		}

		[Fact]
		public void StoreThenLoadAndFreshInstances()
		{
			// A fresh product name per run keeps the test out of any real product's folder under
			// the common application data directory; the finally block removes the folder again.
			string strProduct = "Tests-" + Guid.NewGuid().ToString("N");
			string strDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), strProduct);
			try
			{
				CLicensingInfo missing = CLicensingInfo.Load(strProduct);
				Assert.True(IsDemo(missing));

				// Writing here needs strDir to exist, so the test relies on the Load above having
				// created it; an empty licence file must still load as a demo licence.
				File.WriteAllBytes(Path.Combine(strDir, "ExchangeRulesLicensingInfo.dat"), new byte[0]);
				Assert.True(IsDemo(CLicensingInfo.Load(strProduct)));

				// A new CLicensingInfo that is stored and then loaded back comes back non-null and
				// still a demo licence.
				CLicensingInfo.Store(new CLicensingInfo(), strProduct);
				CLicensingInfo loaded = CLicensingInfo.Load(strProduct);
				Assert.NotNull(loaded);
				Assert.True(IsDemo(loaded));
			}
			finally
			{
				Directory.Delete(strDir, true);
			}
		}
	}

	public class CStringSetTests
	{
		[Fact]
		public void KeepsSortedUniqueItemsAndMarksDirty()
		{
			CStringSet set = new CStringSet();
			CDirtyIndicator indicator = new CDirtyIndicator();
			set.DirtyIndicator = indicator;

			// Add sets the attached indicator dirty.
			set.Add("b");
			Assert.True(indicator.IsDirty);
			set.Add("a");
			// A duplicate is rejected with ArgumentException rather than ignored, and ToArray
			// returns the items sorted, not in insertion order.
			Assert.Throws<ArgumentException>(() => set.Add("a"));
			Assert.Equal(new[] { "a", "b" }, set.ToArray());
			Assert.True(set.HasItem("b"));

			indicator.IsDirty = false;
			// FromString replaces the whole content and marks dirty; ToString joins the sorted
			// items with a semicolon and a space.
			set.FromString("z;y;x", new[] { ';' });
			Assert.True(indicator.IsDirty);
			Assert.Equal(3, set.Count);
			Assert.Equal("x; y; z", set.ToString());
			Assert.False(set.HasItem("a"));

			// Input whose split yields empty entries throws ArgumentException.
			Assert.Throws<ArgumentException>(() => set.FromString("a;;b;", new[] { ';' }));
		}
	}

	public class CStringVectorTests
	{
		[Fact]
		public void ParsesAndPrintsTrimmedItems()
		{
			// With the third argument true, items are trimmed and empty ones dropped, so " a ;;
			// b;" gives a and b.
			CStringVector vector = new CStringVector(" a ;; b;", new[] { ';' }, true);
			Assert.Equal(new[] { "a", "b" }, vector.Cast<string>().ToArray());
			Assert.Equal("a; b", vector.ToString());

			// Address lists split on commas and on line breaks, giving three addresses here.
			CAddressVector addresses = new CAddressVector("x@a.com, y@b.com\r\nz@c.com");
			Assert.Equal(3, addresses.Count);
		}

		/// <summary>
		/// The * wildcard must account for the whole address. The domain compares
		/// case-insensitively and the dot is literal, so exampleXcom fails. A space makes the
		/// address fail, and john@* does not match xjohn.
		/// </summary>
		[Theory]
		[InlineData("*@example.com", "John.Doe@EXAMPLE.com", true)]
		[InlineData("*@example.com", "john@exampleXcom", false)]
		[InlineData("*@example.com", "john doe@example.com", false)]
		[InlineData("john@*", "john@any.where", true)]
		[InlineData("john@*", "xjohn@any.where", false)]
		public void MatchesAddressMasks(string strMask, string strAddress, bool bExpected)
		{
			Assert.Equal(bExpected, new CAddressVector(strMask).MatchAddress(strAddress));
		}
	}

	public class CDirtyIndicatorTests
	{
		[Fact]
		public void RaisesEventOnEveryAssignment()
		{
			// The indicator starts dirty, so assigning true changes nothing, yet the event still
			// fires: every assignment is reported, not just changes.
			CDirtyIndicator indicator = new CDirtyIndicator(true);
			var values = new System.Collections.Generic.List<bool>();
			indicator.OnValueChanged += values.Add;
			indicator.IsDirty = true;
			indicator.IsDirty = false;
			Assert.Equal(new[] { true, false }, values);
		}
	}

	public class CCommandDispatchersTests
	{
		[Fact]
		public void GivesOneDispatcherPerId()
		{
			// Instance is a singleton, and each named dispatcher, including a Tester for a given
			// id, is created once and handed back again. The indexer returns the same dispatcher
			// for its id constant.
			CCommandDispatchers dispatchers = CCommandDispatchers.Instance;
			Assert.Same(dispatchers, CCommandDispatchers.Instance);
			Assert.Same(dispatchers.Editor, dispatchers.Editor);
			Assert.NotSame(dispatchers.Editor, dispatchers.Administrator);
			Assert.Same(dispatchers.Tester("t1"), dispatchers.Tester("t1"));
			Assert.Same(dispatchers.Administrator, dispatchers[CCommandDispatchers.ID_ADMINISTRATOR]);
		}
	}

	public class CTXTextControlCallerTests
	{
		[Fact]
		public void ReturnsTheActionsValueOnItsOwnThread()
		{
			// The first action records the worker thread's id and the second appends its id to the
			// parameter. Equal results show that one caller runs all its actions on one thread,
			// and that thread is not the test thread.
			CTXTextControlCaller caller = new CTXTextControlCaller();
			caller.ExecuteAction(p => Thread.CurrentThread.ManagedThreadId, null);
			object thread = caller.ReturnValue;
			caller.ExecuteAction(p => (string)p + Thread.CurrentThread.ManagedThreadId, "id");
			Assert.Equal("id" + thread, caller.ReturnValue);
			Assert.NotEqual(Thread.CurrentThread.ManagedThreadId, thread);
			caller.Dispose();

			// ExecuteSingleAction returns the action's value directly, 2 * 2 here, and an
			// exception thrown inside the action reaches the caller with its own type.
			Assert.Equal(4, CTXTextControlCaller.ExecuteSingleAction(p => (int)p * 2, 2));
			Assert.Throws<InvalidOperationException>(() => CTXTextControlCaller.ExecuteSingleAction(p => { throw new InvalidOperationException(); }, null));
		}

		[Fact]
		public void FirstOverrunThrowsLaterOnesDoNot()
		{
			// Timeout is static and shared by all callers, so it is saved here and restored in
			// finally.
			int iTimeout = CTXTextControlCaller.Timeout;
			CTXTextControlCaller.Timeout = 1;
			try
			{
				CTXTextControlCaller caller = new CTXTextControlCaller();
				// The first action to overrun the timeout throws CTxTextControlCallerException. A
				// second overrun on the same caller returns without throwing, and the caller still
				// runs later actions, returning 7.
				Assert.Throws<CTxTextControlCallerException>(() => caller.ExecuteAction(p => { Thread.Sleep(5000); return null; }, null));
				caller.ExecuteAction(p => { Thread.Sleep(5000); return null; }, null);
				caller.ExecuteAction(p => 7, null);
				Assert.Equal(7, caller.ReturnValue);

				// ExecuteSingleAction throws the same exception on an overrun.
				Assert.Throws<CTxTextControlCallerException>(() => CTXTextControlCaller.ExecuteSingleAction(p => { Thread.Sleep(5000); return null; }, null));
			}
			finally
			{
				CTXTextControlCaller.Timeout = iTimeout;
			}
		}
	}

	public class StreamHelpersTests
	{
		[Fact]
		public void CopiesBetweenFilesAndStreams()
		{
			// 3000 bytes whose values run 0 to 255 and repeat, since each index is cast to byte.
			byte[] data = Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray();
			string strPath = Path.GetTempFileName();
			try
			{
				// Writing with 700 as the last argument must still give the whole file back byte
				// for byte.
				StreamHelpers.WriteStreamToFile(new MemoryStream(data), strPath, 700);
				Assert.Equal(data, File.ReadAllBytes(strPath));

				MemoryStream read = new MemoryStream();
				StreamHelpers.ReadStreamFromFile(strPath, read);
				Assert.Equal(data, read.ToArray());

				// WriteStreamToStream copies from the source's current position, so starting at
				// 1000 only the last 2000 bytes arrive.
				MemoryStream source = new MemoryStream(data);
				source.Position = 1000;
				MemoryStream target = new MemoryStream();
				StreamHelpers.WriteStreamToStream(source, target);
				Assert.Equal(data.Skip(1000).ToArray(), target.ToArray());
			}
			finally
			{
				File.Delete(strPath);
			}
		}
	}

	public class CRecipientDescListTests
	{
		[Fact]
		public void ListsEveryAddressWithSeparator()
		{
			CRecipientDescList list = new CRecipientDescList();
			// An empty list prints as an empty string; otherwise each address is followed by "; ",
			// the last one included, whatever its recipient type.
			Assert.Equal("", list.ToString());
			list.Add(new CRecipientDesc("A", "a@x.com", EnumRecipientType.typeTo));
			list.Add(new CRecipientDesc("B", "b@x.com", EnumRecipientType.typeBcc));
			Assert.Equal("a@x.com; b@x.com; ", list.ToString());
		}
	}

	public class CSerializationLegacyVersionBinderTests
	{
		[Fact]
		public void MapsVersionRecordByNameAndOthersByAssembly()
		{
			CSerializationLegacyVersionBinder binder = new CSerializationLegacyVersionBinder();
			// The settings version record binds by type name even from an unknown assembly, while
			// other types bind through their own assembly.
			Assert.Equal(typeof(CSettingsVersion), binder.BindToType("Old.Assembly, Version=0.1.0.0", "Common.CSettingsVersion"));
			Assert.Equal(typeof(CSenderDesc), binder.BindToType(typeof(CSenderDesc).Assembly.FullName, "Common.CSenderDesc"));

			MemoryStream stream = new MemoryStream();
			// A round trip through BinaryFormatter with the binder keeps the version number.
			new BinaryFormatter().Serialize(stream, new CSettingsVersion(3));
			stream.Position = 0;
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Binder = binder;
			Assert.Equal(3, ((CSettingsVersion)formatter.Deserialize(stream)).VersionNumber);
		}
	}
}
