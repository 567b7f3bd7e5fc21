/*
 * Declares the service contract: created with a parent container, resettable, with a
 * settings-change flag.
 */
namespace Common
{
	public interface IService
	{
		void          Create (IServicesContainer parentContainer);
		void          Reset  ();
		bool          KillAfterSettingsChange { get; }
	}
}
