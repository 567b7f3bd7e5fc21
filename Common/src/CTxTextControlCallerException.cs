/*
 * Exception thrown when a text control action exceeds its time limit.
 */
using System;

namespace Common
{
	public class CTxTextControlCallerException : Exception
	{
		public CTxTextControlCallerException(string message) : base(message)
		{ 
		}
	}
}
