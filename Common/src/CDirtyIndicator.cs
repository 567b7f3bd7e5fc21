using System;

namespace Common
{
	/// <summary>
	/// Represents a shared indicator which can be used to represent a global state for a set of items.
	/// </summary>
    public class CDirtyIndicator
    {
        public CDirtyIndicator(){}

		/// <summary>
		/// Creates an instance of a shared indicator with a predefined value.
		/// </summary>
		/// <param name="bIsDirty">Indication wether shared indicator is dirty or not.</param>
        public CDirtyIndicator(bool bIsDirty)
        {
            m_bIsDirty = bIsDirty;
        }

		/// <summary>
		/// Raised on every assignment to IsDirty, even when the value does not change.
		/// </summary>
		public event Action<bool> OnValueChanged;

        private bool m_bIsDirty = false;

		/// <summary>
		/// Gets or sets wether shared indicator is dirty or not.
		/// </summary>
        public bool IsDirty
        {
            get { return m_bIsDirty; }
			set 
            { 
                // The field is updated before handlers run, so handlers reading IsDirty see the
                // new value.
                m_bIsDirty = value; 
                if (OnValueChanged != null)
                    OnValueChanged(m_bIsDirty);
            }
        }
    }
}
