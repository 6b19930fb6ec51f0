using System;

namespace MimdSchemaProvider
{
    /// <summary>
    /// The <see cref="BoundingBox"/> class represents a polygon in which both sides 
    /// are oriented in parallel to their respective axes on a coordinate system. To support validation 
    /// and property changed events, the BoundingBox class inherits from the <see cref="MimdSchemaBase"/> class.
    ///</summary>
	public class BoundingBox : MimdSchemaBase
	{
        #region Fields
        private decimal _westBoundLongitude;
        private decimal _southBoundLatitude;
        private decimal _eastBoundLongitude;
        private decimal _northBoundLatitude;
        #endregion

        #region Initialization Code
        /// <summary>
        /// Forwards unchanged, so unlike MimdSchema there is no loading gate here: every bound
        /// change reaches RecordChanged subscribers at once.
        /// </summary>
        internal override void OnRecordChanged(object sender, EventArgs e)
        {
            base.OnRecordChanged(sender, e);
        }

        /// <summary>
		/// Initializes a default instance of <see cref="BoundingBox"/>.
		/// </summary>
		public BoundingBox() : this(-180.0M, -90.0M, 180.0M, 90.0M)
		{
		}

        /// <summary>
	    /// Initializes a new instance of <see cref="BoundingBox"/>.
        /// </summary>
        /// <param name="westBoundLongitude">The west bound.</param>
        /// <param name="southBoundLatitude">The south bound.</param>
        /// <param name="eastBoundLongitude">The east bound.</param>
        /// <param name="northBoundLatitude">The north bound.</param>
        public BoundingBox(decimal westBoundLongitude, decimal southBoundLatitude, decimal eastBoundLongitude, decimal northBoundLatitude)
        {
            // Assigns through the setters, not the fields, so construction already runs
            // OnDataChanged and raises RecordChanged; the values are stored as given, without
            // range or ordering checks.
            this.WestBoundLongitude = westBoundLongitude;
            this.SouthBoundLatitude = southBoundLatitude;
            this.EastBoundLongitude = eastBoundLongitude;
            this.NorthBoundLatitude = northBoundLatitude;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Gets or sets the west bound longitude.
        /// </summary>
        public decimal WestBoundLongitude
        {
            get { return _westBoundLongitude; }
            set
            {
                // OnDataChanged gets both the field and the new value by ref. RecordChanged is
                // then raised on every set, whatever OnDataChanged did with the value. The other
                // three setters follow the same pattern.
                OnDataChanged<decimal>(nameof(WestBoundLongitude), ref _westBoundLongitude, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the south bound latitude
        /// </summary>
        public decimal SouthBoundLatitude
        {
            get { return _southBoundLatitude; }
            set
            {
                OnDataChanged<decimal>(nameof(SouthBoundLatitude), ref _southBoundLatitude, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the east bound longitude.
        /// </summary>
        public decimal EastBoundLongitude
        {
            get { return _eastBoundLongitude; }
            set
            {
                OnDataChanged<decimal>(nameof(EastBoundLongitude), ref _eastBoundLongitude, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the north bound latitude.
        /// </summary>
        public decimal NorthBoundLatitude
        {
            get { return _northBoundLatitude; }
            set
            {
                OnDataChanged<decimal>(nameof(NorthBoundLatitude), ref _northBoundLatitude, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Represents the bounding box as a formatted string.
        /// Format is "(westBounds, southBounds), (eastBounds, northBounds)" where you substitute the _westBoundLongitude, _southBoundLatitude, _eastBoundLongitude and _northBoundLatitude values for _westBounds, etc.
        /// </summary>
        /// <returns>Returns the bounding box description as a string.</returns>
        public override string ToString()
        {
            // string.Format uses the current culture, unlike WriteXML, which uses the invariant
            // culture. Decimal keeps its scale, so the default box prints "(-180.0, -90.0),
            // (180.0, 90.0)", or "-180,0" in a comma-decimal culture.
            return string.Format("({0}, {1}), ({2}, {3})", this.WestBoundLongitude, this.SouthBoundLatitude, this.EastBoundLongitude, this.NorthBoundLatitude);
        }
        #endregion
    }
}
