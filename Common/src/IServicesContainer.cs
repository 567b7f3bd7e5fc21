/*
 * Declares a registry of IService instances keyed by Type, with lookup, removal, flushing and a
 * reset after settings change. GetService also requires T to have a parameterless constructor.
 */
using System;

namespace Common
{
	public interface IServicesContainer
	{
		void AddService       (IService service);
		void AddService       (IService service, Type type);
		void RemoveService    (Type type);
		void Flush            ();
		void ResetAfterSettingsChange ();
		IService FindSerice   (Type type);

		T FindService <T>     () where T : class, IService;
		T GetService  <T>     () where T : class, IService, new();
	}

}
