using System;

namespace MimdSchemaProvider
{
    /// <summary>
    /// The <see cref="CoordinateSystem"/> class holds the code and codeSpace of the coordinateSystem element.
    /// To support validation and property changed events, the CoordinateSystem class inherits from the <see cref="MimdSchemaBase"/> class.
    ///</summary>
	public class CoordinateSystem : MimdSchemaBase
	{
        #region Fields
        private string _code;
        private string _codeSpace;
        #endregion

        #region Methods
        /// <summary>
        /// Gets or sets the code of the coordinate system, such as 4326.
        /// </summary>
        public string Code
        {
            get { return _code; }
            set
            {
                // Stores the value, marks the object dirty and raises PropertyChanged only when
                // the value differs.
                OnDataChanged<string>(nameof(Code), ref _code, ref value);
                // Raised on every assignment, even an unchanged one, since OnDataChanged returns
                // nothing to say whether it stored the value.
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the code space in which the code is defined, such as EPSG.
        /// </summary>
        public string CodeSpace
        {
            get { return _codeSpace; }
            set
            {
                OnDataChanged<string>(nameof(CodeSpace), ref _codeSpace, ref value);
                OnRecordChanged(this, null);
            }
        }
        #endregion
    }
}
