using System;
using System.Linq;
using System.Collections.Generic;

namespace Common
{
    /// <summary>
    /// Default services container implementation.
    /// </summary>
	public class CServicesContainerImpl : IServicesContainer
	{
		/// <summary>
		/// Initializes a new instance of a container.
		/// </summary>
		/// <param name="serviceCommonConfig">Common configuration service instance.</param>
		public CServicesContainerImpl(IServiceCommonConfig serviceCommonConfig)
		{
			// The configuration service is registered under its interface type, so lookups by
			// IServiceCommonConfig find it whatever its concrete type.
			AddService(serviceCommonConfig, typeof(IServiceCommonConfig));
		}
	
		/// <summary>
		/// Adds an instance of a service to the container.
		/// </summary>
		/// <param name="service">Add a new service to the containter as its own type.</param>
		public void AddService(IService service)
		{
			lock (m_syncRoot)
			{
				// Registered under its runtime type, so it is found by the concrete type, not by
				// interfaces it implements.
				Type serviceType = service.GetType();
				m_services.Remove(serviceType);
				// Create runs inside the lock and before registration, so the service is not yet
				// findable during its own creation; a Create that throws leaves the type
				// unregistered.
				service.Create(this);
				m_services[serviceType] = service;
			}
		}

		/// <summary>
		/// Adds an instance of a service to the container as instance of the supplied type.
		/// </summary>
		/// <param name="service">Service instance</param>
		/// <param name="type">Type to use for instance.</param>
		public void AddService(IService service, Type type)
		{
			lock (m_syncRoot)
			{
				m_services.Remove(type);
				service.Create(this);
				m_services[type] = service;
			}
		}

		/// <summary>
		/// Removes a service from the container.
		/// </summary>
		/// <param name="type">Type of the service.</param>
		public void RemoveService(Type type)
		{
			lock (m_syncRoot)
			{
				m_services.Remove(type);
			}
		}

		/// <summary>
		/// Force clear the container.
		/// </summary>
		public void Flush()
		{
			lock (m_syncRoot)
			{
				m_services.Clear();
			}
		}
	
		#region Services interface
		/// <summary>
		/// Searches the service for the type specified.
		/// </summary>
		/// <param name="type">Type of return instance</param>
		/// <returns>Instance of the service specified, otherwice - null.</returns>
		public IService FindSerice(Type type)
		{
			lock (m_syncRoot)
			{
				IService service = null;
				m_services.TryGetValue(type, out service);
				return service;
			}
		}

		/// <summary>
		/// Searches for an instance of a gived type in the classes' container.
		/// </summary>
		/// <typeparam name="T">Supplied instance type.</typeparam>
		/// <returns>Instance of T type or null.</returns>
		public T FindService<T>() where T : class, IService
		{
			lock (m_syncRoot)
			{
				IService service = null;
				m_services.TryGetValue(typeof(T), out service);
				return service as T;
			}
		}

		/// <summary>
		/// Returns service of a specified type. If services is absent, it will be added.
		/// </summary>
		/// <typeparam name="T">Supplied instance type.</typeparam>
		/// <returns>Service instance or null.</returns>
		public T GetService<T>() where T : class, IService, new()
		{
			lock (m_syncRoot)
			{
				IService service = null;
				m_services.TryGetValue(typeof(T), out service);
				T concreteService = service as T;
				if (concreteService == null) // New service registration
				{
					// Created on first request and kept; a service registered under T but not
					// castable to T reaches the Add below, which throws on the existing key.
					concreteService = new T();
					concreteService.Create(this);
					m_services.Add(typeof(T), concreteService);
				}
				return concreteService;
			}
		}
		#endregion

		/// <summary>
		/// Resets all services gathered within the container after settings change.
		/// </summary>
		public void ResetAfterSettingsChange()
		{
			lock (m_syncRoot)
			{
				// Keys are collected first because a dictionary cannot be changed while it is
				// being enumerated.
				List<Type> deleteList = new List<Type>();

				foreach(var item in m_services)
				{
					IService service = item.Value;
					if(service.KillAfterSettingsChange == true)
						deleteList.Add(item.Key);
				}

				deleteList.ForEach(x => m_services.Remove(x));
			}
		}

        private object m_syncRoot = new object();
        /// <summary>
        /// One instance per type key; registering again under a key replaces the previous service.
        /// </summary>
        private Dictionary<Type, IService> m_services = new Dictionary<Type, IService>();
	}
}
