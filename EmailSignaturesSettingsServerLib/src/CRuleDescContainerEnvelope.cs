/*
 * A serializable pair that carries a rule description container together with its action-images
 * container, so both travel as one object. The images are exposed through their base type.
 */
using System;
using ER.Shared.Settings.Remote;
namespace EmailSignatures.SettingsServer.Lib
{
	[Serializable()]
	public class CRuleDescContainerEnvelope
	{
		private CActionsImagesContainerEx m_images;
		private ER.Shared.Settings.CRuleDescContainer m_rules;

		public CRuleDescContainerEnvelope(ER.Shared.Settings.CRuleDescContainer rules, CActionsImagesContainerEx images)
		{
			m_rules = rules;
			m_images = images;
		}

		public ER.Shared.Settings.CRuleDescContainer Rules
		{
			get
			{
				return m_rules;
			}
		}
		public CActionsImagesContainer Images
		{
			get
			{
				return m_images;
			}
		}
	}
}
