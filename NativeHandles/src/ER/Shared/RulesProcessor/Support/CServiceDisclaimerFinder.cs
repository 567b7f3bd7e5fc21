/*
 * Checks whether a disclaimer text appears in a body, either as HTML or as plain text, by calling
 * a native finder through a counted handle. Each Find call creates its own native finder and drops
 * it before returning, so the instance keeps nothing between calls. The lifecycle members Create,
 * Reset and Dispose hold no state and do nothing.
 */
using System;
using System.Runtime.ExceptionServices;
using Common;
using NativeHandles;
using SELRANO.Shared.RulesProcessor.Support.Native;

namespace ER.Shared.RulesProcessor.Support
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

		public virtual void Create(IServicesContainer parentContainer)
		{
		}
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

		/// <summary>
		/// Compares on the text: markup, entities and runs of white space don't count.
		/// </summary>
		public virtual unsafe bool FindHtml(string strWhat, string strWhere)
		{
			// The using block disposes the handle when Find returns or throws, which drops the
			// reference the handle's constructor took.
			using (HtmlDisclaimerFinderHandle finder = new HtmlDisclaimerFinderHandle(CDisclaimerFinderHtml.Create()))
			{
				return finder.GetPointer()->Find(strWhat, strWhere);
			}
		}
		/// <summary>
		/// Takes the plain-text renderings of the disclaimer and the body.
		/// </summary>
		public virtual bool FindRtf(string strWhat, string strWhere)
		{
			// RTF goes to the plain-text finder with the strings unchanged.
			return FindPureText(strWhat, strWhere);
		}
		public virtual unsafe bool FindPureText(string strWhat, string strWhere)
		{
			using (TextDisclaimerFinderHandle finder = new TextDisclaimerFinderHandle(CDisclaimerFinderText.Create()))
			{
				return finder.GetPointer()->Find(strWhat, strWhere);
			}
		}
		#endregion
	}
}
