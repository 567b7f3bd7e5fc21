using System;
using System.Collections.Generic;

namespace C2Common.Multimethods
{
	/// <summary>
	/// Method taking an argument of one concrete type derived from TBase.
	/// </summary>
	public interface IMethodPtr<TBase>
	{
		Type ArgumentType { get; }
		void Invoke(TBase argument);
	}

	/// <summary>
	/// Wraps a method of TDerived so it can be called with a TBase argument.
	/// </summary>
	public class CMethodPtr<TDerived, TBase> : IMethodPtr<TBase> where TDerived : TBase
	{
		private Action<TDerived> m_method;

		public CMethodPtr(Action<TDerived> method)
		{
			m_method = method;
		}

		public Type ArgumentType
		{
			get { return typeof(TDerived); }
		}

		public void Invoke(TBase argument)
		{
			m_method((TDerived)argument);
		}
	}

	/// <summary>
	/// Dispatches a call on the runtime type of its argument: Invoke calls the method registered
	/// for exactly that type, and does nothing when none is.
	/// </summary>
	public class CMethodsContainer<TBase>
	{
		private Dictionary<Type, IMethodPtr<TBase>> m_methods = new Dictionary<Type, IMethodPtr<TBase>>();

		/// <summary>
		/// A method added for a type already registered replaces the earlier one.
		/// </summary>
		public void Add(IMethodPtr<TBase> method)
		{
			m_methods[method.ArgumentType] = method;
		}

		public void Invoke(TBase argument)
		{
			IMethodPtr<TBase> method = null;
			if (m_methods.TryGetValue(argument.GetType(), out method))
			{
				method.Invoke(argument);
			}
		}
	}
}
