using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace MimdSchemaProvider
{
	/// <summary>
	/// The <see cref="MimdSchemaBase"/> class is the base of the MIMD metadata classes. It keeps one validation
	/// message per property (read through IDataErrorInfo), raises property changed events, tracks whether
	/// the data has been changed and raises the RecordChanged event.
	/// </summary>
	public abstract class MimdSchemaBase : INotifyPropertyChanged, IDataErrorInfo
	{
        #region Fields
        private bool _isDirty;
        /// <summary>
        /// One message per property name; IsValid is true exactly when this is empty.
        /// </summary>
        private Dictionary<string, string> _errors = new Dictionary<string, string>();

		/// <summary>
		/// Holds the handlers of the <see cref="RecordChanged"/> event.
		/// </summary>
        protected EventHandler _RecordChanged;
        #endregion

        #region Events
		/// <summary>
		/// Event invoked when a property value changes.
		/// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Event invoked when the record data is modified.
		/// </summary>
        public event EventHandler RecordChanged
        {
            // Explicit accessors over a protected field let derived classes raise the event, which
            // a field-like event allows only inside its declaring class.
            add { _RecordChanged += value; }
            remove { _RecordChanged -= value; }
        }
        #endregion

        #region Methods
		/// <summary>
		/// Raises the <see cref="RecordChanged"/> event.
		/// </summary>
        internal virtual void OnRecordChanged(object sender, EventArgs e)
        {
            // Copied to a local so that a handler removed between the null check and the call
            // cannot cause a null reference.
            EventHandler handler = this._RecordChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

		/// <summary>
		/// Stores a new property value, marks the object dirty and raises PropertyChanged when the value differs.
		/// </summary>
		/// <typeparam name="T">The type of the property</typeparam>
		/// <param name="propertyName">The name of the property</param>
		/// <param name="field">The field holding the property value</param>
		/// <param name="value">The new value</param>
        protected void OnDataChanged<T>(string propertyName, ref T field, ref T value)
        {
            // Null-safe comparison. Assigning an equal value neither marks the object dirty nor
            // raises PropertyChanged. Null and the empty string count as different.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                field = value;
                // Only the IsDirty setter clears this flag.
                _isDirty = true;
                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

		/// <summary>
		/// Gets or sets whether the data has been changed.
		/// </summary>
        public virtual bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

		/// <summary>
		/// Gets whether no property holds a validation message.
		/// </summary>
        public bool IsValid
        {
            get { return _errors.Count == 0; }
        }

		/// <summary>
		/// Records the validation message of a property.
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
		/// <param name="message">The validation message</param>
        protected void AddError(string propertyName, string message)
        {
            // Indexer assignment replaces an earlier message instead of throwing on a duplicate
            // key.
            _errors[propertyName] = message;
        }

		/// <summary>
		/// Clears the validation message of a property.
		/// </summary>
		/// <param name="propertyName">The name of the property</param>
        protected void RemoveError(string propertyName)
        {
            // Removing an absent name does nothing.
            _errors.Remove(propertyName);
        }

		/// <summary>
		/// Gets the validation messages of the object, one a line.
		/// </summary>
        public string Error
        {
            // Gives an empty string, not null, when there are no messages.
            get { return string.Join(Environment.NewLine, _errors.Values); }
        }

		/// <summary>
		/// Gets the validation message of a property, or null when it is valid.
		/// </summary>
		/// <param name="columnName">The name of the property</param>
        public string this[string columnName]
        {
            get
            {
                string message;
                _errors.TryGetValue(columnName, out message);
                return message;
            }
        }
        #endregion
	}
}
