/*
 * Adds disk load and store support for CRuleActionInsertDisclaimerEx actions to the actions-images
 * container. Both constructors register a load handler and a store handler for that action type in
 * the inherited m_methodsLoad and m_methodsStore lists. Each handler casts the action to its
 * parent disclaimer type and hands it to the base class's disk routine.
 */
using System;
using System.Runtime.Serialization;
using C2Common.Multimethods;
using ER.Shared.Settings;
using ER.Shared.Settings.Actions;
using ER.Shared.Settings.Remote;
using ES.Lib;

namespace EmailSignatures.SettingsServer.Lib
{
	[Serializable]
	public class CActionsImagesContainerEx : CActionsImagesContainer
	{
		public CActionsImagesContainerEx()
		{
			m_methodsLoad.Add(new CMethodPtr<CRuleActionInsertDisclaimerEx, IRuleActionDesc>(new Action<CRuleActionInsertDisclaimerEx>(LoadFromDisk)));
			m_methodsStore.Add(new CMethodPtr<CRuleActionInsertDisclaimerEx, IRuleActionDesc>(new Action<CRuleActionInsertDisclaimerEx>(StoreToDisk)));
		}

		/// <summary>
		/// The deserialization constructor repeats the registration, so a container restored from a
		/// stream also handles the Ex action type.
		/// </summary>
		public CActionsImagesContainerEx(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			m_methodsLoad.Add(new CMethodPtr<CRuleActionInsertDisclaimerEx, IRuleActionDesc>(new Action<CRuleActionInsertDisclaimerEx>(LoadFromDisk)));
			m_methodsStore.Add(new CMethodPtr<CRuleActionInsertDisclaimerEx, IRuleActionDesc>(new Action<CRuleActionInsertDisclaimerEx>(StoreToDisk)));
		}

		private void LoadFromDisk(CRuleActionInsertDisclaimerEx action)
		{
			// The cast selects the base routine written for the parent disclaimer action.
			base.LoadFromDisk((CRuleActionInsertDisclaimer)action);
		}

		private void StoreToDisk(CRuleActionInsertDisclaimerEx action)
		{
			base.StoreToDisk((CRuleActionInsertDisclaimer)action);
		}
	}
}
