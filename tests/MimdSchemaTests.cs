/*
 * Unit tests that pin down the behaviour of MimdSchema and its helper types: writing and reading
 * the XML document, required-field validation, dirty tracking and change events, edit cancel and
 * commit, and the StringObjects list and BoundingBox defaults. Each XML test parses the written or
 * sample text through Load, then queries single elements through Text with the "mimd" prefix.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Xml;
using MimdSchemaProvider;
using Xunit;

public class MimdSchemaTests
{
    /// <summary>
    /// Namespace the written root element must carry. The sample input in ReadXmlFillsProperties
    /// declares the same namespace under the prefix "m".
    /// </summary>
    private const string Ns = "http://www.geodata-vendor.example/metadata/1.0";

    /// <summary>
    /// Binds the "mimd" prefix to whatever namespace the root element uses, so XPath queries work
    /// regardless of the prefix inside the parsed text.
    /// </summary>
    private static XmlNamespaceManager Load(string xml, out XmlDocument doc)
    {
        doc = new XmlDocument();
        doc.LoadXml(xml);
        XmlNamespaceManager xnm = new XmlNamespaceManager(doc.NameTable);
        xnm.AddNamespace("mimd", doc.DocumentElement.NamespaceURI);
        return xnm;
    }

    /// <summary>
    /// Returns null only when no element matches, which lets tests assert that an element was left
    /// out. An empty element gives "" instead.
    /// </summary>
    private static string Text(XmlDocument doc, XmlNamespaceManager xnm, string path)
    {
        XmlNode n = doc.DocumentElement.SelectSingleNode(path, xnm);
        return n == null ? null : n.InnerText;
    }

    [Fact]
    public void WriteXmlGivesMetadataDocument()
    {
        // Switches to German culture, where decimals use a comma, so the "-10.25" assertion checks
        // that the writer formats numbers independently of culture. The finally block restores the
        // thread's culture for later tests.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            MimdSchema m = new MimdSchema();
            m.Identifier = "id-1";
            m.Title = "Roads";
            m.Description = "All roads";
            m.Keywords.Add(new StringObject("road"));
            // The empty keyword is expected to be dropped: the assertion on keyword elements
            // requires exactly one, "road".
            m.Keywords.Add(new StringObject(""));
            m.Categories.Add(new StringObject("transport"));
            m.FilePath = "C:\\maps\\roads.tab";
            // The time of day must not reach the output; only "2024-03-05" is expected.
            m.ModifiedDateStamp = new DateTime(2024, 3, 5, 14, 30, 0);
            m.CreatedDateStamp = new DateTime(2023, 12, 31);
            // The display value "ADO.NET" is expected to be written as "AdoNet". On reading,
            // "ResultSet" likewise becomes "Result Set".
            m.TableType = "ADO.NET";
            m.CoordinateSystem.Code = "4326";
            m.CoordinateSystem.CodeSpace = "EPSG";
            m.BoundingBox.WestBoundLongitude = -10.25M;
            m.Vendor = "Acme";
            m.Mappable = true;
            m.Thumbnail = "roads.png";
            m.Notes = "draft";

            XmlDocument doc;
            XmlNamespaceManager xnm = Load(m.WriteXML(), out doc);

            Assert.Equal("Metadata", doc.DocumentElement.LocalName);
            Assert.Equal(Ns, doc.DocumentElement.NamespaceURI);
            Assert.Equal("id-1", Text(doc, xnm, "mimd:identifier"));
            Assert.Equal("Roads", Text(doc, xnm, "mimd:title"));
            Assert.Equal("All roads", Text(doc, xnm, "mimd:description"));
            Assert.Equal("road", ((XmlNode)Assert.Single(doc.DocumentElement.SelectNodes("mimd:keyword", xnm))).InnerText);
            Assert.Equal("transport", Text(doc, xnm, "mimd:category"));
            Assert.Equal("C:\\maps\\roads.tab", Text(doc, xnm, "mimd:filePath"));
            Assert.Equal("2024-03-05", Text(doc, xnm, "mimd:modifiedDateStamp"));
            Assert.Equal("2023-12-31", Text(doc, xnm, "mimd:createdDateStamp"));
            Assert.Equal("AdoNet", Text(doc, xnm, "mimd:tableType"));
            Assert.Equal("4326", Text(doc, xnm, "mimd:coordinateSystem/mimd:code"));
            Assert.Equal("EPSG", Text(doc, xnm, "mimd:coordinateSystem/mimd:codeSpace"));
            Assert.Equal("-10.25", Text(doc, xnm, "mimd:boundingBox/mimd:westBoundLongitude"));
            Assert.Equal("Acme", Text(doc, xnm, "mimd:vendor"));
            // Booleans are expected in lowercase XML form, "true" and "false".
            Assert.Equal("true", Text(doc, xnm, "mimd:mappable"));
            Assert.Equal("roads.png", Text(doc, xnm, "mimd:thumbnail"));
            Assert.Equal("draft", Text(doc, xnm, "mimd:notes"));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
        }
    }

    [Fact]
    public void WriteXmlLeavesOutUnsetOptionalElements()
    {
        MimdSchema m = new MimdSchema();
        // The code is set without a code space, and the test expects no coordinateSystem element
        // at all, so a code alone is not enough to write one.
        m.CoordinateSystem.Code = "4326";
        m.Mappable = false;

        XmlDocument doc;
        XmlNamespaceManager xnm = Load(m.WriteXML(), out doc);

        Assert.Null(Text(doc, xnm, "mimd:coordinateSystem"));
        Assert.Null(Text(doc, xnm, "mimd:tableType"));
        Assert.Null(Text(doc, xnm, "mimd:vendor"));
        Assert.Null(Text(doc, xnm, "mimd:thumbnail"));
        Assert.Null(Text(doc, xnm, "mimd:notes"));
        // Unlike the optional text elements, mappable is written even when false.
        Assert.Equal("false", Text(doc, xnm, "mimd:mappable"));
    }

    [Fact]
    public void ReadXmlFillsProperties()
    {
        string xml =
            "<m:Metadata xmlns:m='" + Ns + "'><m:identifier>id-2</m:identifier><m:title>Rivers</m:title>" +
            "<m:description>Main rivers</m:description><m:keyword>water</m:keyword><m:keyword>River</m:keyword>" +
            "<m:category>hydro</m:category><m:filePath>rivers.tab</m:filePath>" +
            "<m:modifiedDateStamp>2024-03-05</m:modifiedDateStamp><m:createdDateStamp>2023-12-31</m:createdDateStamp>" +
            "<m:tableType>ResultSet</m:tableType>" +
            "<m:coordinateSystem><m:code>27700</m:code><m:codeSpace>EPSG</m:codeSpace></m:coordinateSystem>" +
            "<m:boundingBox><m:westBoundLongitude>-8.5</m:westBoundLongitude><m:southBoundLatitude>49.75</m:southBoundLatitude>" +
            "<m:eastBoundLongitude>2</m:eastBoundLongitude><m:northBoundLatitude>61</m:northBoundLatitude></m:boundingBox>" +
            "<m:vendor>Acme</m:vendor><m:mappable>true</m:mappable><m:thumbnail>r.png</m:thumbnail><m:notes>n</m:notes></m:Metadata>";
        XmlDocument doc;
        XmlNamespaceManager xnm = Load(xml, out doc);
        MimdSchema m = new MimdSchema();

        m.ReadXML(doc, xnm);

        Assert.Equal("id-2", m.Identifier);
        Assert.Equal("Rivers", m.Title);
        Assert.Equal("Main rivers", m.Description);
        Assert.Equal(new[] { "water", "River" }, new[] { m.Keywords[0].Value, m.Keywords[1].Value });
        Assert.Equal("hydro", m.Categories[0].Value);
        Assert.Equal("rivers.tab", m.FilePath);
        Assert.Equal(new DateTime(2024, 3, 5), m.ModifiedDateStamp);
        Assert.Equal(new DateTime(2023, 12, 31), m.CreatedDateStamp);
        Assert.Equal("Result Set", m.TableType);
        Assert.Equal("27700", m.CoordinateSystem.Code);
        Assert.Equal("EPSG", m.CoordinateSystem.CodeSpace);
        // ToString lists the corners as "(west, south), (east, north)". The read value 2 prints
        // without a fraction.
        Assert.Equal("(-8.5, 49.75), (2, 61)", m.BoundingBox.ToString());
        Assert.Equal("Acme", m.Vendor);
        Assert.True(m.Mappable);
        Assert.Equal("r.png", m.Thumbnail);
        Assert.Equal("n", m.Notes);
        Assert.True(m.GetIsValid());
    }

    [Fact]
    public void RequiredFieldsRecordTheirMessageUntilSet()
    {
        MimdSchema m = new MimdSchema();
        // Setting empty or null values records one message per property, read back through the
        // indexer by property name.
        m.Title = "";
        m.Description = null;
        m.TableType = "";
        m.FilePath = "";

        Assert.False(m.GetIsValid());
        Assert.Equal("Title is required.", m["Title"]);
        Assert.Equal("Description is required.", m["Description"]);
        Assert.Equal("Table type is required.", m["TableType"]);
        Assert.Equal("File path is required.", m["FilePath"]);

        // Messages clear one property at a time. The object stays invalid until the last one,
        // FilePath, is set, and Error then joins no messages into "".
        m.Title = "x";
        m.Description = "x";
        m.TableType = "Native";
        Assert.Null(m["Title"]);
        Assert.False(m.GetIsValid());
        m.FilePath = "x";
        Assert.True(m.GetIsValid());
        Assert.Equal("", m.Error);
    }

    [Fact]
    public void ChangesMarkDirtyAndRaiseRecordChangedOnceLoaded()
    {
        MimdSchema m = new MimdSchema();
        int changes = 0;
        m.RecordChanged += (s, e) => changes++;
        List<string> names = new List<string>();
        m.PropertyChanged += (s, e) => names.Add(e.PropertyName);

        // Before CompletedLoading is set, changes to child objects and lists raise no
        // RecordChanged.
        m.BoundingBox.WestBoundLongitude = 1;
        m.Keywords.Add(new StringObject("a"));
        Assert.Equal(0, changes);

        m.IsDirty = false;
        m.CompletedLoading = true;
        m.BoundingBox.WestBoundLongitude = 2;
        Assert.Equal(1, changes);
        Assert.True(m.IsDirty);
        m.IsDirty = false;
        Assert.False(m.IsDirty);

        // Four changes follow (child code, list add, item value, Vendor), taking the count from 1
        // to 5. Only "Vendor" reaches PropertyChanged, because child and list changes do not
        // surface as schema property names.
        m.CoordinateSystem.Code = "4326";
        m.Keywords.Add(new StringObject("b"));
        m.Keywords[0].Value = "c";
        m.Vendor = "v";
        Assert.Equal(5, changes);
        Assert.True(m.IsDirty);
        Assert.Equal(new[] { "Vendor" }, names);

        // Assigning the current value again must leave the object clean, matching OnDataChanged,
        // which acts only when the values differ.
        m.IsDirty = false;
        m.Vendor = "v";
        Assert.False(m.IsDirty);

        // After Dispose the RecordChanged handler is still expected to fire, taking the count to
        // 6.
        m.Dispose();
        m.Vendor = "w";
        Assert.Equal(6, changes);
    }

    [Fact]
    public void CancelEditRestoresValuesAndEndEditClearsDirty()
    {
        MimdSchema m = new MimdSchema();
        m.Title = "Old";
        m.Keywords.Add(new StringObject("old"));
        m.CoordinateSystem.Code = "4326";
        // With no edit begun, this CancelEdit must keep "Old", "old" and "4326", since the later
        // cancel is expected to restore exactly these values.
        m.CancelEdit();
        m.BeginEdit();
        m.Title = "New";
        m.Keywords[0].Value = "new";
        m.Keywords.Add(new StringObject("more"));
        m.BoundingBox.WestBoundLongitude = 5;
        m.CoordinateSystem.Code = "27700";

        m.CancelEdit();
        Assert.Equal("Old", m.Title);
        Assert.Equal("old", Assert.Single(m.Keywords).Value);
        // The west bound falls back to its default of -180, as no value was set before BeginEdit.
        Assert.Equal(-180M, m.BoundingBox.WestBoundLongitude);
        Assert.Equal("4326", m.CoordinateSystem.Code);
        // The handler is attached after the cancel. One added category must raise exactly one
        // RecordChanged, so the restored lists are still wired to report changes.
        int changes = 0;
        m.RecordChanged += (s, e) => changes++;
        m.CompletedLoading = true;
        m.Categories.Add(new StringObject("restored lists still report"));
        Assert.Equal(1, changes);

        // EndEdit commits the edit and clears the dirty flag, so the following CancelEdit has
        // nothing to undo.
        m.BeginEdit();
        m.Title = "Kept";
        m.EndEdit();
        m.CancelEdit();
        Assert.Equal("Kept", m.Title);
        Assert.False(m.IsDirty);
    }

    [Fact]
    public void StringObjectsFindCloneTrackAndNotify()
    {
        StringObjects list = new StringObjects();
        int changes = 0;
        list.CollectionChangedEvent += (s, e) => changes++;
        list.Add(new StringObject("Road"));
        list.Add(new StringObject("Rail"));

        // Lookups ignore case: "ROAD" finds "Road". A null key gives null rather than throwing.
        Assert.Same(list[0], list.GetItem("ROAD"));
        Assert.True(list.Exists("rail"));
        Assert.False(list.Exists("river"));
        Assert.Null(list.GetItem(null));
        // ToString returns the value verbatim, braces included.
        Assert.Equal("{Road}", new StringObject("{Road}").ToString());

        // The clone copies the items as well, so changing a copied item leaves the original
        // untouched.
        StringObjects copy = (StringObjects)list.Clone();
        copy[0].Value = "Changed";
        Assert.Equal("Road", list[0].Value);
        Assert.Equal(2, copy.Count);

        list.ClearIsDirty();
        Assert.False(list.GetIsDirty());
        // Changing an item's value marks the list dirty without affecting validity.
        list[1].Value = "Tram";
        Assert.True(list.GetIsDirty());
        Assert.True(list.GetIsValid());
        list.RemoveAt(0);
        // Four collection changes are counted: two adds, one item value change and one removal.
        Assert.Equal(4, changes);
    }

    [Fact]
    public void BoundingBoxTextAndDefaultBounds()
    {
        BoundingBox box = new BoundingBox();
        // Default bounds cover the whole globe: west -180, south -90, east 180, north 90. The
        // constructor takes the same order.
        Assert.Equal(new[] { -180M, -90M, 180M, 90M },
            new[] { box.WestBoundLongitude, box.SouthBoundLatitude, box.EastBoundLongitude, box.NorthBoundLatitude });
        Assert.Equal("(-8.5, 49.75), (2, 61)", new BoundingBox(-8.5M, 49.75M, 2M, 61M).ToString());
    }
}
