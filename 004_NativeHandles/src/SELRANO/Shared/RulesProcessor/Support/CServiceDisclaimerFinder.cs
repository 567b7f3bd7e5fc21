using System;
using System.Runtime.ExceptionServices;
using SELRANO.Shared.Common;

namespace SELRANO.Shared.RulesProcessor.Support
{
	public class CServiceDisclaimerFinder : IServiceDisclaimerFinder, IDisposable
	{
		public CServiceDisclaimerFinder()
		{
		}

		#region IDisposable Members

		[HandleProcessCorruptedStateExceptions]
		protected virtual void Dispose(bool bDisposing)
		{
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region IServiceDisclaimerFinder Members

		/// <summary>
		/// Does nothing here; parentContainer is neither used nor checked for null.
		/// </summary>
		public virtual void Create(IServicesContainer parentContainer)
		{
		}
		/// <summary>
		/// Always false here; overrides may return true.
		/// </summary>
		public virtual bool KillAfterSettingsChange
		{
			get
			{
				return false;
			}
		}
		public virtual void Reset()
		{
		}
		#endregion
	}
}
