/*
 * Declares an enumerable, index-addressable collection of IEmailPerson recipients, with methods to
 * add and clear items, run an action on each item, and read the count.
 */
using System;
using System.Collections;
using System.Collections.Generic;


namespace Common
{
	public interface IRecipientsCollection : IEnumerable<IEmailPerson>
	{
		void                 Add          (IEmailPerson item);
		void                 Clear        ();
		void                 ForEach      (Action<IEmailPerson> action);
		IEmailPerson         this[int iIndex] { get; }
		int                  Count        { get; }
	}
}
