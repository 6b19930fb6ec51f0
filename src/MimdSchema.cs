using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;
using System.IO;
using SchemaProviderCommon;
using System.Xml;
using SchemaProviderDefinitions;
using System.Globalization;

namespace MimdSchemaProvider
{
	/// <summary>
    /// The MimdSchema class represents MIMD in schema provider for Xsd file. 
    /// The schema contains required and optional elements.It derives from MimdSchemaBase 
    /// class to implement validation and property changed events.IEditableObject provides 
    /// the editing functionality of object. Metadata element is a root element and contains 
    /// child elements. "code" and "codeSpace" are required child elements of "coordinateSystem" element. 
    /// "westBoundLongitude", "eastBoundLongitude", "southBoundLatitude", and "northBoundLatitude" 
    /// are required child elements of "boundingBox" element.
    /// </summary>
	public class MimdSchema : MimdSchemaBase, IEditableObject, IDisposable
	{      
        #region Fields

        // Constants holding namespace values
        // Created as consts to avoid user typos.

        private const string MIMD_NAMESPACE = "http://www.geodata-vendor.example/metadata/1.0";
        private const string CSW_NAMESPACE = "http://opengis.net/cat/cs/2.0.2";
        private const string GCO_NAMESPACE = "http://isotc211.org/2005/gco";
        private const string GMD_NAMESPACE = "http://isotc211.org/2005/gmd";
        private const string GML_NAMESPACE = "http://opengis.net/gml";
        private const string XSI_NAMESPACE = "http://www.w3.org/2001/XMLSchema-instance";
        private const string XS_NAMESPACE = "http://www.w3.org/2001/XMLSchema";

        // Constants holding namespace prefix
        // Created as consts to avoid user typos.

        private const string CSW_PREFIX = "csw";
        private const string GCO_PREFIX = "gco";
        private const string GMD_PREFIX = "gmd";
        private const string GML_PREFIX = "gml";
        private const string XSI_PREFIX = "xsi";
        private const string XS_PREFIX = "xs";
        private const string MIMD_PREFIX = "mimd";
        private const string XMLNS_PREFIX = "xmlns";

        //Constants holding element names
        private const string METADATA_ELEMENT_XML = "Metadata";
        private const string CODE_ELEMENT_XML = "code";
        private const string CODESPACE_ELEMENT_XML = "codeSpace";
        private const string IDENTIFIER_ELEMENT_XML = "identifier";
        private const string TITLE_ELEMENT_XML = "title";
        private const string DESCRIPTION_ELEMENT_XML = "description";
        private const string KEYWORD_ELEMENT_XML = "keyword";
        private const string CATEGORY_ELEMENT_XML = "category";
        private const string FILEPATH_ELEMENT_XML = "filePath";
        private const string MODIFIEDDATESTAMP_ELEMENT_XML = "modifiedDateStamp";
        private const string CREATEDDATESTAMP_ELEMENT_XML = "createdDateStamp";
        private const string TABLETYPE_ELEMENT_XML = "tableType";
        private const string BOUNDINGBOX_ELEMENT_XML = "boundingBox";
        private const string WESTBOUNDLONGITUDE_ELEMENT_XML = "westBoundLongitude";
        private const string EASTBOUNDLONGITUDE_ELEMENT_XML = "eastBoundLongitude";
        private const string SOUTHBOUNDLATITUDE_ELEMENT_XML = "southBoundLatitude";
        private const string NORTHBOUNDLATITUDE_ELEMENT_XML = "northBoundLatitude";
        private const string DECIMAL_ELEMENT_XML = "decimal";
        private const string VENDOR_ELEMENT_XML = "vendor";
        private const string MAPPABLE_ELEMENT_XML = "mappable";
        private const string THUMBNAIL_ELEMENT_XML = "thumbnail";
        private const string NOTES_ELEMENT_XML = "notes";
        private const string COORDINATE_SYSTEM_ELEMENT_XML = "coordinateSystem";

        //_completedLoading will be set to true after the object has been fully populated.
        private bool _completedLoading = false;
        private string _identifier;
        private string _title;
        private string _description;
        private StringObjects _keywords;
        private StringObjects _categories;
        private string _filepath;
        private DateTime _modifiedDateStamp;
        private DateTime _createdDateStamp;
        private string _tableType;
        private CoordinateSystem _coordinateSystem;
        private BoundingBox _boundingBox;
        private string _vendor;
        private Nullable<Boolean> _mappable;
        private string _thumbnail;
        private string _notes;
        private MimdSchema copy; //used in Begin/End/CancelEdit methods

        /// <summary>
        /// _tableTypes holds the display names from resources and _tableTypesXML the names written
        /// to XML. SwitchStringValues pairs them by index, so both lists must keep the same order
        /// and length.
        /// </summary>
        private List<string> _tableTypes;
        private List<string> _tableTypesXML;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the metadata has been completely loaded
        /// </summary>
        public bool CompletedLoading
        {
            // Until this is true, OnRecordChanged swallows change notifications from this object
            // and its children. Set it only after ReadXML so that populating does not raise record
            // changes.
            get { return _completedLoading; }
            set { _completedLoading = value; }
        }
        #endregion

        #region Initialization Code
        /// <summary>
        /// Constructor for MimdSchema
        /// </summary>
        public MimdSchema()
		{
            // Must run before any SwitchStringValues call, which needs _tableTypesXML.
            PopulateTableTypeXMLList();
            // The getters create the children lazily, so these subscriptions also guarantee that
            // _coordinateSystem and _boundingBox are non-null. Objects assigned later through the
            // setters are not subscribed by them.
            this.CoordinateSystem.RecordChanged += new EventHandler(this.OnRecordChanged);
            this.BoundingBox.RecordChanged += new EventHandler(this.OnRecordChanged);
            Keywords.CollectionChangedEvent += new EventHandler(this.OnRecordChanged);
            Categories.CollectionChangedEvent += new EventHandler(this.OnRecordChanged);
		}

        internal override void OnRecordChanged(object sender, EventArgs e)
        {
            // This is the single gate for the schema's own setters and for the forwarded child
            // events.
            if (_completedLoading)
            {
                base.OnRecordChanged(sender, e);
            }
        }

        /// <summary>
        /// Index order must mirror the TableTypes getter; for example, "Wms" at index 9 pairs with
        /// MIMD_TABLETYPES_WMS.
        /// </summary>
        private void PopulateTableTypeXMLList()
        {
            _tableTypesXML = new List<string>();
            _tableTypesXML.Add("Native");
            _tableTypesXML.Add("dBase");
            _tableTypesXML.Add("Ascii");
            _tableTypesXML.Add("Shapefile");
            _tableTypesXML.Add("Access");
            _tableTypesXML.Add("Server");
            _tableTypesXML.Add("View");
            _tableTypesXML.Add("Seamless");
            _tableTypesXML.Add("Raster");
            _tableTypesXML.Add("Wms");
            _tableTypesXML.Add("Wfs");
            _tableTypesXML.Add("Fme");
            _tableTypesXML.Add("Grid");
            _tableTypesXML.Add("Drilldown");
            _tableTypesXML.Add("AdoNet");
            _tableTypesXML.Add("Extensive");
            _tableTypesXML.Add("MemTable");
            _tableTypesXML.Add("ResultSet");
            _tableTypesXML.Add("TileServer");
        }
        #endregion

        #region "Helper Functions"
        /// <summary>
        /// Finds searchString in searchList by ordinal, case-insensitive match and returns the item
        /// at the same index in switchList. The first match wins, and no match returns the input
        /// unchanged. Example: "wms" in _tableTypesXML returns TableTypes[9]. switchList must be at
        /// least as long as searchList.
        /// </summary>
        private string SwitchStringValues(List<string> searchList, List<string> switchList, string searchString)
        {
            int i = 0;
            string retVal = searchString;
            foreach (string listItem in searchList)
            {
                if (string.Compare(listItem, searchString, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    retVal = switchList[i];
                    break;
                }
                i++;
            }
            return retVal;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Writes the properties as a string of xml.
        /// </summary>
        /// <returns>The mimd metadata as an xml string</returns>
        public string WriteXML()
		{
            // Entitizing line-break characters keeps them intact when the output is read back by a
            // normalizing reader.
            XmlWriterSettings xws = new XmlWriterSettings();
            xws.NewLineHandling = NewLineHandling.Entitize;
            xws.Indent = true;
            xws.IndentChars = "   ";
            // The result is a string with no "<?xml" header, even though WriteStartDocument is
            // called.
            xws.OmitXmlDeclaration = true;
            StringBuilder sb = new StringBuilder();
            XmlWriter xw = XmlWriter.Create(sb, xws);
            xw.WriteStartDocument();
            xw.WriteStartElement(MIMD_PREFIX, METADATA_ELEMENT_XML, MIMD_NAMESPACE);
            xw.WriteAttributeString(XMLNS_PREFIX, GCO_PREFIX, null, GCO_NAMESPACE);
            xw.WriteAttributeString(XMLNS_PREFIX, GMD_PREFIX, null, GMD_NAMESPACE);
            xw.WriteAttributeString(XMLNS_PREFIX, XS_PREFIX, null, XS_NAMESPACE);
            // These three are always written; a null value produces an empty element.
            xw.WriteElementString(MIMD_PREFIX, IDENTIFIER_ELEMENT_XML,MIMD_NAMESPACE, _identifier);
            xw.WriteElementString(MIMD_PREFIX, TITLE_ELEMENT_XML,MIMD_NAMESPACE, _title);
            xw.WriteElementString(MIMD_PREFIX, DESCRIPTION_ELEMENT_XML,MIMD_NAMESPACE, _description);
            // Empty keywords and categories are skipped, so writing and reading back drops them.
            if (_keywords != null && _keywords.Count > 0)
            {
                foreach (StringObject keyword in _keywords)
                {
                    // only write the element if there is a value.
                    if (!string.IsNullOrEmpty(keyword.Value))
                    {
                        xw.WriteElementString(MIMD_PREFIX, KEYWORD_ELEMENT_XML, MIMD_NAMESPACE, keyword.Value);
                    }
                }
            }
            if (_categories != null && _categories.Count > 0)
            {
                foreach (StringObject category in _categories)
                {
                    // only write the element if there is a value.
                    if (!string.IsNullOrEmpty(category.Value))
                    {
                        xw.WriteElementString(MIMD_PREFIX, CATEGORY_ELEMENT_XML, MIMD_NAMESPACE, category.Value);
                    }
                }
            }
            xw.WriteElementString(MIMD_PREFIX, FILEPATH_ELEMENT_XML,MIMD_NAMESPACE, _filepath);

          // Only the date part is written; an unset DateTime yields "0001-01-01". ReadXML also
          // keeps only the date.
          xw.WriteElementString(MIMD_PREFIX, MODIFIEDDATESTAMP_ELEMENT_XML,MIMD_NAMESPACE,  _modifiedDateStamp.ToString("yyyy-MM-dd"));
          xw.WriteElementString(MIMD_PREFIX, CREATEDDATESTAMP_ELEMENT_XML,MIMD_NAMESPACE,   _createdDateStamp.ToString("yyyy-MM-dd"));

            if (!string.IsNullOrEmpty(_tableType))
            {
                // The localized display name is translated back to its XML name; a name not in the
                // list is written as is.
                xw.WriteElementString(MIMD_PREFIX, TABLETYPE_ELEMENT_XML,MIMD_NAMESPACE, SwitchStringValues(this.TableTypes, this._tableTypesXML, this._tableType));
            }

            //Only write the CoordinateSystem element if both elements are populated.
            if (_coordinateSystem.Code != null && _coordinateSystem.CodeSpace != null)
            {
                // The field is read directly because the constructor already created it. Empty
                // strings still count as populated; only null suppresses the element.
                xw.WriteStartElement(MIMD_PREFIX, COORDINATE_SYSTEM_ELEMENT_XML, MIMD_NAMESPACE);
                xw.WriteElementString(MIMD_PREFIX, CODE_ELEMENT_XML, MIMD_NAMESPACE, _coordinateSystem.Code);
                xw.WriteElementString(MIMD_PREFIX, CODESPACE_ELEMENT_XML, MIMD_NAMESPACE, _coordinateSystem.CodeSpace);
                xw.WriteEndElement();
            }

            //Only write the BoundingBox element if it exists.
            if (_boundingBox != null)
            {
                // The constructor always creates _boundingBox, so this element is written even
                // when untouched, with -180.0, -90.0, 180.0, 90.0. The invariant culture keeps "."
                // as the separator to match the parse in ReadXML.
                xw.WriteStartElement(MIMD_PREFIX, BOUNDINGBOX_ELEMENT_XML, MIMD_NAMESPACE);
                xw.WriteElementString(MIMD_PREFIX, WESTBOUNDLONGITUDE_ELEMENT_XML, MIMD_NAMESPACE,
                    this.BoundingBox.WestBoundLongitude.ToString(CultureInfo.InvariantCulture));
                xw.WriteElementString(MIMD_PREFIX, SOUTHBOUNDLATITUDE_ELEMENT_XML, MIMD_NAMESPACE,
                    this.BoundingBox.SouthBoundLatitude.ToString(CultureInfo.InvariantCulture));
                xw.WriteElementString(MIMD_PREFIX, EASTBOUNDLONGITUDE_ELEMENT_XML, MIMD_NAMESPACE,
                    this.BoundingBox.EastBoundLongitude.ToString(CultureInfo.InvariantCulture));
                xw.WriteElementString(MIMD_PREFIX, NORTHBOUNDLATITUDE_ELEMENT_XML, MIMD_NAMESPACE,
                    this.BoundingBox.NorthBoundLatitude.ToString(CultureInfo.InvariantCulture));

                xw.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(_vendor))
            {
                xw.WriteElementString(MIMD_PREFIX, VENDOR_ELEMENT_XML,MIMD_NAMESPACE, _vendor);
            }
          
            if (_mappable != null)
            {
                // bool.ToString gives "True" or "False", which is lowered to the xs:boolean form
                // "true" or "false". A null value omits the element.
                xw.WriteElementString(MIMD_PREFIX, MAPPABLE_ELEMENT_XML,MIMD_NAMESPACE, _mappable.ToString().ToLower());
            }       

            if (!string.IsNullOrEmpty(_thumbnail))
            {
                xw.WriteElementString(MIMD_PREFIX, THUMBNAIL_ELEMENT_XML, MIMD_NAMESPACE, _thumbnail);
            }

            if (!string.IsNullOrEmpty(_notes))
            {
                xw.WriteElementString(MIMD_PREFIX, NOTES_ELEMENT_XML, MIMD_NAMESPACE, _notes);
            }
            
            xw.WriteEndElement();
            xw.WriteEndDocument();
            xw.Flush();
            // Closing flushes everything into sb, which must be read only after this point.
            xw.Close();
            xw = null;
            return sb.ToString();
		}

        /// <summary>
        /// Reads xml and converts to mimd metadata properties.
        /// </summary>
        /// <param name="xmlDoc">xml document to read</param>
        /// <param name="xnm">namespace manager resolving the mimd prefix</param>
        public void ReadXML(XmlDocument xmlDoc, XmlNamespaceManager xnm)
        {
            XmlNode n = null;
            XmlNodeList nl = null;

            // Queries are direct children of the root with the "mimd" prefix. xnm must define that
            // prefix, or selection throws. A missing element leaves the current value in place, so
            // reading into a used instance merges.
            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:identifier", xnm);
            if (n != null)
            {
                // Identifier is a plain field assignment, with no validation or change event.
                this.Identifier = n.InnerText;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:title", xnm);
            if (n != null)
            {
                this.Title = n.InnerText;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:description", xnm);
            if (n != null)
            {
                this.Description = n.InnerText;
            }

            // Keywords are appended, not replaced, so reading twice duplicates them. Each Add
            // raises CollectionChangedEvent, which is muted while _completedLoading is false.
            nl = xmlDoc.DocumentElement.SelectNodes("mimd:keyword", xnm);
            if (nl != null)
            {
                foreach (XmlNode n1 in nl)
                {
                    if (n1 != null)
                    {
                        this.Keywords.Add(new StringObject(n1.InnerText));
                    }
                }
            }

            nl = xmlDoc.DocumentElement.SelectNodes("mimd:category", xnm);
            if (nl != null)
            {
                foreach (XmlNode n1 in nl)
                {
                    this.Categories.Add(new StringObject(n1.InnerText));
                }
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:filePath", xnm);
            if (n != null)
            {
                this.FilePath = n.InnerText;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:modifiedDateStamp", xnm);
            if (n != null && !String.IsNullOrEmpty(n.InnerText))
            {
                // Convert.ToDateTime uses the current culture and throws FormatException on
                // unparseable text. Empty text is skipped above to avoid that.
                this.ModifiedDateStamp = System.Convert.ToDateTime(n.InnerText).Date;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:createdDateStamp", xnm);
            if (n != null && !String.IsNullOrEmpty(n.InnerText))
            {
                this.CreatedDateStamp = System.Convert.ToDateTime(n.InnerText).Date;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:tableType", xnm);
            if (n != null)
            {
                // Maps an XML name, for example "Wms", to its localized display name; an unknown
                // name is kept verbatim.
                this.TableType = SwitchStringValues(this._tableTypesXML, this.TableTypes, n.InnerText);
            }

           n = xmlDoc.DocumentElement.SelectSingleNode("mimd:coordinateSystem", xnm);
            if (n != null)
            {
               // Children are matched by a substring of the lower-cased qualified name, so the
               // prefix does not matter. "codespace" must be tested first, since "mimd:codespace"
               // also contains "code".
               foreach(XmlNode csn in n.ChildNodes)
                {
                    if (csn != null && csn.Name != null && csn.InnerText != null)
                    {
                        if (csn.Name.ToLower().Contains("codespace"))
                        {
                            this.CoordinateSystem.CodeSpace = csn.InnerText;
                        }
                        else if (csn.Name.ToLower().Contains(CODE_ELEMENT_XML))
                        {
                            this.CoordinateSystem.Code = csn.InnerText;
                        }
                    }
                }
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:boundingBox", xnm);
            if (n != null)
            {
                foreach (XmlNode bbn in n.ChildNodes)
                {
                    if (bbn != null && bbn.Name != null && bbn.InnerText != null)
                    {
                        if (bbn.Name.ToLower().Contains("westboundlongitude"))
                        {
                            // NumberStyles.Float accepts exponents, so "1.5E1" gives 15. Bad text
                            // throws FormatException, and bounds parsed earlier in this loop stay
                            // assigned.
                            this.BoundingBox.WestBoundLongitude = decimal.Parse(bbn.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        else if (bbn.Name.ToLower().Contains("southboundlatitude"))
                        {
                            this.BoundingBox.SouthBoundLatitude = decimal.Parse(bbn.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        else if (bbn.Name.ToLower().Contains("eastboundlongitude"))
                        {
                            this.BoundingBox.EastBoundLongitude = decimal.Parse(bbn.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                        else if (bbn.Name.ToLower().Contains("northboundlatitude"))
                        {
                            this.BoundingBox.NorthBoundLatitude = decimal.Parse(bbn.InnerText, NumberStyles.Float, CultureInfo.InvariantCulture);
                        }
                    }
                }
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:vendor", xnm);
            if (n != null)
            {
                this.Vendor = n.InnerText;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:mappable", xnm);
            if (n != null)
            {
                // Accepts "true" or "false" in any case with surrounding whitespace; "1" or empty
                // text throws FormatException.
                this.Mappable = System.Convert.ToBoolean(n.InnerText);
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:thumbnail", xnm);
            if (n != null)
            {
                this.Thumbnail = n.InnerText;
            }

            n = xmlDoc.DocumentElement.SelectSingleNode("mimd:notes", xnm);
            if (n != null)
            {
                this.Notes = n.InnerText;
            }
        }

        /// <summary>
        /// Gets or sets whether the data has been changed.
		/// </summary>
        public override Boolean IsDirty
        {
            get
            {
                Boolean isDirty = false;
                // Dirty if this object or any child or item is dirty. Adding or removing a keyword
                // does not count unless an item's own flag is set.
                if (base.IsDirty == true || this.CoordinateSystem.IsDirty == true || this.BoundingBox.IsDirty == true || Keywords.GetIsDirty() || Categories.GetIsDirty())
                {
                    isDirty = true;
                }
                return isDirty;
            }
            set
            {
                //Only allow setting to false.
                //setting the value to false is and indication that the changes have been processed or undone and the data is 
                //in a non-dirty state.
                if (value == false)
                {
                    // Clearing cascades to every part. Setting true only marks this object; the
                    // children keep their own flags.
                    Keywords.ClearIsDirty();
                    Categories.ClearIsDirty();
                    this.BoundingBox.IsDirty = false;
                    this.CoordinateSystem.IsDirty = false;
                }
                base.IsDirty = value;
            }
        }

        /// <summary>
        /// Gets whether all of the fields in the MimdSchema and its related objects are in a valid state.
        /// </summary>
		/// <returns>true if all of the fields are valid, false otherwise</returns>
        public Boolean GetIsValid()
        {
            // Valid only when this object and every child and item report valid; an empty
            // collection counts as valid.
            Boolean isValid = false;
            if (base.IsValid && 
                this.CoordinateSystem.IsValid && 
                this.BoundingBox.IsValid &&
                Keywords.GetIsValid() &&
                Categories.GetIsValid())
            {
                    isValid = true;
            }
            return isValid;

        }

        /// <summary>
        /// Gets or sets the unique identifier for the data element.
        /// </summary>
		public String Identifier
        {
            get { return _identifier; }
            set
            {
                _identifier = value;
            }
        }

        /// <summary>
        /// Gets or sets a short name for the data element.
        /// </summary>
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                // The error state is updated before the change is raised, so handlers see errors
                // that match the new value. An empty title is still stored.
                if (string.IsNullOrEmpty(value))
                {
                    AddError(nameof(Title), MimdSchemaProvider.Properties.Resources.MIMD_TITLEINVALID);
                }
                else
                {
                    RemoveError(nameof(Title));
                }
                OnDataChanged<string>(nameof(Title),ref _title, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets a more descriptive, complete name for the data element.
        /// </summary>
		public String Description
        {
            get 
            { 
                return _description; 
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    AddError(nameof(Description), MimdSchemaProvider.Properties.Resources.MIMD_DESCRIPTIONINVALID);
                }
                else
                {
                    RemoveError(nameof(Description));
                }
                OnDataChanged<string>(nameof(Description), ref _description, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets a collection of the keywords for the data element.
        /// </summary>
		public StringObjects Keywords
        {
           
            get
            {
                // Created on first access. The setter stores a list without subscribing to its
                // CollectionChangedEvent, so CopyFrom attaches the handler itself.
                if (_keywords == null)
                {
                    _keywords = new StringObjects();
                }
               return _keywords;
            }
           set 
           {
                this._keywords = value;
           }
        }

        /// <summary>
        /// Gets a collection of the categories for the data element.
        /// </summary>
		public StringObjects Categories
        {

            get
            {
                if (_categories == null)
                {
                    _categories = new StringObjects();
                }
                return _categories;
            }
            set 
            {
                this._categories = value;
            }
        }

        /// <summary>
        /// Gets a collection of the tableTypes for the data element
        /// Required, if the metadata is associated with a table type data; for example, table, 
        /// WMS layer, FME layer, Grid layer that are considered tableType metadata must include the 
        /// table type name; May occur zero or more times inside a metadata element.
        /// </summary>
        public List<string> TableTypes
        {
            get
            {
                // Built once from resources in the same order as _tableTypesXML. A replacement
                // list passed to the setter must keep that order and length.
                if (_tableTypes == null)
                {
                    _tableTypes = new List<string>();
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_NATIVE);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_DBASE);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_ASCII);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_SHAPEFILE);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_ACCESS);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_SERVER);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_VIEW);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_SEAMLESS);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_RASTER);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_WMS);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_WFS);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_FME);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_GRID);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_DRILLDOWN);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_ADONET);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_EXTENSIVE);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_MEMTABLE);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_RESULTSET);
                    _tableTypes.Add(MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPES_TILESERVER);
                }
                return _tableTypes;
            }
            set 
            {
                _tableTypes = value;
            }
        }
        /// <summary>
        /// Gets or sets the table type name.
        /// </summary>
        public string TableType
        {
            get { return _tableType; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    AddError(nameof(TableType), MimdSchemaProvider.Properties.Resources.MIMD_TABLETYPEINVALID);
                }
                else
                {
                    RemoveError(nameof(TableType));
                }
                OnDataChanged<string>(nameof(TableType), ref _tableType, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the unique path on the local computer
        /// or URL for the data element.  For a folder metadata FilePath
        /// will be n/a.
        /// </summary>
        public string FilePath
        {
            get { return _filepath;  }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    AddError(nameof(FilePath), MimdSchemaProvider.Properties.Resources.MIMD_FILEPATHINVALID);
                }
                else
                {
                    RemoveError(nameof(FilePath));
                }
                OnDataChanged<string>(nameof(FilePath), ref _filepath, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the last date that the product was modified.
        /// or copied, or the date and time it was last updated. Any update 
        /// to a data element should be reflected in the modifiedDateStamp value.
        /// </summary>
        public DateTime ModifiedDateStamp
        {
            get { return _modifiedDateStamp;  }
            set
            {
                // A plain field: setting a date raises no change event and does not mark the
                // schema dirty. CreatedDateStamp behaves the same way.
                _modifiedDateStamp= value;
            }
        }
        /// <summary>
        /// Gets or sets the date the MIMD metadata was created.
        /// Required; The date should be in ISO 8601 date format (YYYY-MM-DD).
        /// </summary>
        public DateTime CreatedDateStamp
        {
            get
            {
                return _createdDateStamp;
            }
            set
            {
                _createdDateStamp = value;
            }
        }

		/// <summary>
		/// Gets or sets the <see cref="CoordinateSystem"/> object for the <see cref="MimdSchema"/>.
		/// </summary>
        public CoordinateSystem CoordinateSystem
        {
            get 
            {
                // Created on first access. The setter does not subscribe the new object to this
                // schema's OnRecordChanged.
                if (_coordinateSystem == null)
                {
                    _coordinateSystem = new CoordinateSystem();
                }
                return _coordinateSystem; 
            }
            set
            {
                _coordinateSystem = value;
            }
        }

		/// <summary>
		/// Gets or sets the <see cref="BoundingBox"/> object for the <see cref="MimdSchema"/>.
		/// </summary>
        public BoundingBox BoundingBox
        {
            get
            {
                if (_boundingBox == null)
                {
                    _boundingBox = new BoundingBox();
                }
                return _boundingBox;
            }
            set
            {
                _boundingBox = value;
            }
        }

        /// <summary>
        /// Gets or sets the name of the organization responsible for the data
        /// </summary>
        public string Vendor
        {
            get { return _vendor; }
            set
            {
                OnDataChanged<string>(nameof(Vendor), ref _vendor, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets whether the file referenced is a mappable file type, such as a TeltaTro native file type
        /// GeoTIFF, ECW, JPEG2000, Shapefile, SHP file, JPG/JPEG, GIF, MrSid, BIL BSQ, BIP, 
        /// .I00 ,.I01, .IFL, .PNG, .BMP, .TIF, TIFF file, DBF file, GRD file, TAB file, WOR file, WRK file, WMP file.
        /// </summary>
        public Nullable<Boolean> Mappable
        {
            get { return _mappable; }
            set
            {
                OnDataChanged<Nullable<Boolean>>(nameof(Mappable), ref _mappable, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets the file path to a thumbnail image
        /// </summary>
        public string Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                OnDataChanged<string>(nameof(Thumbnail), ref _thumbnail, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Gets or sets notes about the data element.
        /// </summary>
        public string Notes
        {
            get { return _notes; }
            set
            {
                OnDataChanged<string>(nameof(Notes), ref _notes, ref value);
                OnRecordChanged(this, null);
            }
        }

        /// <summary>
        /// Releases resources for the <see cref="MimdSchema"/>.
        /// </summary>
        public void Dispose()
        {
            // Only drops this object's RecordChanged handlers; the subscriptions on children and
            // collections remain.
            this._RecordChanged = null;
        }

        /// <summary>
        /// Copies properties from this object for restoration later if editing is cancelled.
        /// </summary>
        public void BeginEdit()
        {
            // Takes a fresh snapshot; calling this again overwrites the previous one.
            this.CopyTo();
        }

		/// <summary>
		/// Copies object properties to the copy member.
		/// </summary>
        private void CopyTo()
        {
            // The snapshot is written field by field, so no validation or change events run on it.
            // Children and collections are rebuilt, so later edits to this object leave the
            // snapshot unchanged.
            if (copy == null)
            {
                copy = new MimdSchema();
            }
            copy._boundingBox = new BoundingBox(this.BoundingBox.WestBoundLongitude, this.BoundingBox.SouthBoundLatitude, this.BoundingBox.EastBoundLongitude, this.BoundingBox.NorthBoundLatitude);
            copy._coordinateSystem = new CoordinateSystem { Code = this.CoordinateSystem.Code, CodeSpace = this.CoordinateSystem.CodeSpace };
            copy._categories = (StringObjects)this.Categories.Clone();
            copy._keywords = (StringObjects)this.Keywords.Clone();
            copy._createdDateStamp= this.CreatedDateStamp;
            copy._description=this.Description;
            copy._filepath= this.FilePath;
            copy._identifier= this.Identifier;
            copy._mappable= this.Mappable;
            copy._modifiedDateStamp=this.ModifiedDateStamp;
            copy._notes= this.Notes;
            copy._tableType= this.TableType;
            copy._thumbnail= this.Thumbnail;
            copy._title= this.Title;
            copy._vendor = this.Vendor;
        }

		/// <summary>
		/// Copies the MimdSchema properties to this object.
		/// </summary>
		/// <param name="mimdSchema">The <see cref="MimdSchema"/> from which to copy</param>
        private void CopyFrom(MimdSchema mimdSchema)
        {
            // Bounds and codes are copied value by value into the existing children, which keeps
            // this schema's subscriptions on them. The setters run, so change events fire, gated
            // by _completedLoading.
            this.BoundingBox.WestBoundLongitude = mimdSchema.BoundingBox.WestBoundLongitude;
            this.BoundingBox.SouthBoundLatitude = mimdSchema.BoundingBox.SouthBoundLatitude;
            this.BoundingBox.EastBoundLongitude = mimdSchema.BoundingBox.EastBoundLongitude;
            this.BoundingBox.NorthBoundLatitude = mimdSchema.BoundingBox.NorthBoundLatitude;
            this.CoordinateSystem.Code = mimdSchema.CoordinateSystem.Code;
            this.CoordinateSystem.CodeSpace = mimdSchema.CoordinateSystem.CodeSpace;
            // Clones keep the snapshot intact for a repeated CancelEdit. Clones start with no
            // subscribers, hence the handlers attached next.
            this.Categories= (StringObjects)mimdSchema.Categories.Clone();
            this.Keywords =(StringObjects)mimdSchema.Keywords.Clone();
            this.Categories.CollectionChangedEvent += new EventHandler(this.OnRecordChanged);
            this.Keywords.CollectionChangedEvent += new EventHandler(this.OnRecordChanged);
            this.CreatedDateStamp= mimdSchema.CreatedDateStamp;
            this.Description= mimdSchema.Description;
            this.FilePath= mimdSchema.FilePath;
            this.Identifier= mimdSchema.Identifier;
            this.Mappable= mimdSchema.Mappable;
            this.ModifiedDateStamp = mimdSchema.ModifiedDateStamp;
            this.Notes = mimdSchema.Notes;
            this.TableType = mimdSchema.TableType;
            this.Thumbnail = mimdSchema.Thumbnail;
            this.Title = mimdSchema.Title;
            this.Vendor = mimdSchema.Vendor;
        }

        /// <summary>
        /// Restore original properties if edit is cancelled.
        /// </summary>
        public void CancelEdit()
        {
            // Does nothing without a prior BeginEdit. The snapshot is kept, so cancelling can be
            // repeated.
            if (copy != null)
            {
                this.CopyFrom(copy);
            }
        }

		/// <summary>
		/// Dereferences the copy of property values created when editing began.
		/// </summary>
		public void EndEdit()
		{
			// After this, CancelEdit has nothing to restore, and the schema and all its parts
			// report clean.
			this.copy = null;
			this.IsDirty = false;
		}
		#endregion

	}
}
