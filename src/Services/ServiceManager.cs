/*
 * Lazily created registry keeping one instance per type. The first GetService<T> builds T with
 * new(), and later calls return that same object.
 */
using System;
using System.Collections.Generic;

namespace Calvolor.Services
{
	public class ServiceManager
	{
		private static ServiceManager _instance;
		private readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();

		public static ServiceManager GetInstance()
		{
			return _instance ?? (_instance = new ServiceManager());
		}

		public T GetService<T>() where T : new()
		{
			if (!_services.ContainsKey(typeof(T)))
			{
				_services[typeof(T)] = new T();
			}
			return (T)_services[typeof(T)];
		}
	}
}
