using System;

namespace MimdSchemaProvider
{
	/// <summary>
	/// The <see cref="StringObject"/> class helps MIMD Metadata handle single string values - such as keywords - that may also have a valid/dirty state
	/// associated with them.  It inherits from the <see cref="MimdSchemaBase"/> class to implement validation and property changed events.
	/// </summary>
    public class StringObject:MimdSchemaBase, ICloneable
    {
        private string _value;

		/// <summary>
		/// Initializes a new instance of <see cref="StringObject"/>.
		/// </summary>
        public StringObject() { }

		/// <summary>
		/// Initializes a new instance of <see cref="StringObject"/> to the specified value.
		/// </summary>
		/// <param name="value">The string value used to initialize the <see cref="StringObject"/></param>
        public StringObject(string value)
        {
            // Goes through the setter, so the initial value already passes through OnDataChanged.
            this.Value = value;
        }

		/// <summary>
		/// Gets or sets the <see cref="StringObject"/>'s underlying string value.
		/// </summary>
        public string Value
        {
            get { return _value; }
            set
            {
                OnDataChanged<string>(nameof(Value), ref _value, ref value);
            }
        }

		/// <summary>
		/// Clones the <see cref="StringObject"/>.
		/// </summary>
		/// <returns>A clone of the <see cref="StringObject"/>.</returns>
        public object Clone()
        {
            // A shallow copy of every field, including those in MimdSchemaBase; the clone
            // therefore shares the delegate references held when it was cloned. The string itself
            // is immutable, so sharing it is harmless.
            return this.MemberwiseClone();
        }

		/// <summary>
		/// Returns the <see cref="StringObject"/> as a string.
		/// </summary>
		/// <returns>The <see cref="StringObject"/> as a string.</returns>
        public override string ToString()
        {
 	        // Never returns null; a null Value gives an empty string.
 	        return !string.IsNullOrEmpty(Value) ? Value : string.Empty;
        }
    }
}
