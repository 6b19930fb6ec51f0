using System;
using System.ComponentModel;

namespace MimdSchemaProvider
{
	/// <summary>
	/// The <see cref="StringObjects"/> class inherits from <see cref="BindingList{T}"/>, a list of ordinary string values.  It adds the ICloneable and IsDirty characteristics.
	/// </summary>
    public class StringObjects : BindingList<StringObject>, ICloneable
    {
        #region Events

		/// <summary>
		/// Event invoked when the collection data is modified.
		/// </summary>
        public EventHandler CollectionChangedEvent;
        #endregion

		/// <summary>
		/// Initializes a new instance of <see cref="StringObjects"/>.
		/// </summary>
		public StringObjects() : base()
		{
		}

		/// <summary>
		/// Retrieves a specific string from the collection.
		/// </summary>
		/// <param name="s">The string value to retrieve</param>
		/// <returns>The string object requested by s.</returns>
		public StringObject GetItem(string s)
		{
			// The first item matching by ordinal, case-insensitive comparison is returned. A null
			// s returns null, and items with a null Value never match.
			StringObject returnValue = null;

			if (s != null)
			{
				for (Int32 i = 0; i < this.Items.Count; i++)
				{
					if (String.Compare(s, this.Items[i].Value, StringComparison.OrdinalIgnoreCase) == 0)
					{
						returnValue = this.Items[i];
						break;
					}
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Returns whether all the contained information is in a validated state.
		/// </summary>
		/// <returns>true if all of the strings are in a valid state, false otherwise</returns>
		public Boolean GetIsValid()
		{
			// An empty collection counts as valid.
			Boolean isValid = true;

			for (int i = 0; i < Items.Count; i++)
			{
				if (Items[i].IsValid == false)
				{
					isValid = false;
					break;
				}
			}
			return isValid;
		}

		/// <summary>
		/// Gets whether any item in the collection has been changed.
		/// </summary>
        public bool GetIsDirty()
        {
            // Only item flags count; adding or removing items leaves this false.
            Boolean isDirty = false;

            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].IsDirty == true)
                {
                    isDirty = true;
                    break;
                }
            }
            return isDirty;
        }

		/// <summary>
		/// Clears the dirty bit on every item in the collection.
		/// </summary>
        public void ClearIsDirty()
        {
          for (int i = 0; i < Items.Count; i++)
          {
              Items[i].IsDirty = false;
          }
        }

		/// <summary>
		/// Determines whether the requested string is already a part of the collection.
		/// </summary>
		/// <param name="s">string within the collection</param>
		/// <returns>true if the string is in the collection, false otherwise</returns>
		public bool Exists(string s)
		{
			// Uses the same case-insensitive rule, so "KEY" exists when "key" is stored.
			bool retVal = false;
			StringObject existingString = GetItem(s);
			if (existingString != null)
			{
				retVal = true;
			}
			return retVal;
		}

		/// <summary>
		/// This event raises the CollectionChanged event.
		/// </summary>
        internal void OnCollectionChanged(object sender, System.EventArgs e)
        {
            // Copying to a local means an unsubscribe between the null test and the call cannot
            // leave a null handler.
            EventHandler handler = this.CollectionChangedEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

		/// <summary>
		/// <see cref="OnListChanged"/> raises the base list changed method and then the collection changed event for added, changed or deleted items.
		/// </summary>
		/// <param name="e">The event args to pass to the base method.</param>
		protected override void OnListChanged(ListChangedEventArgs e)
		{
			// The base runs first, so ListChanged subscribers see the change before
			// CollectionChangedEvent. Reset, ItemMoved and property-descriptor changes are not
			// forwarded.
			base.OnListChanged(e);

            if (e.ListChangedType == ListChangedType.ItemDeleted)
            {
                OnCollectionChanged(this, e);
            }
            else if (e.ListChangedType == ListChangedType.ItemChanged)
            {
                OnCollectionChanged(this, e);
            }
            else if (e.ListChangedType == ListChangedType.ItemAdded)
            {
                OnCollectionChanged(this, e);
            }
		}


		/// <summary>
        /// Initializes a new instance of <see cref="StringObjects"/>
        /// </summary>
        /// <param name="members">The members in the new collection</param>
		private StringObjects(BindingList<StringObject> members)
		{
			// Each item is cloned. CollectionChangedEvent is not copied, so the new list starts
			// with no subscribers, and these Add calls notify no one.
			foreach (StringObject s in members)
			{
				Add((StringObject)s.Clone());
			}
		}

		/// <summary>
		/// Clones the collection
		/// </summary>
		/// <returns>A clone of the original collection.</returns>
        public object Clone()
        {
            return new StringObjects(this);
        }
    }
}
