using System;
using System.Xml;
using MimdSchemaProvider;

/// <summary>
/// Reads a MIMD file, reports whether it is valid, shows its bounding box and writes it back as XML.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.Error.WriteLine("usage: MimdExample.exe <mimd-file.xml>");
            // A nonzero exit code signals wrong usage.
            return 1;
        }

        XmlDocument doc = new XmlDocument();
        doc.Load(args[0]);
        XmlNamespaceManager xnm = new XmlNamespaceManager(doc.NameTable);
        // The prefix is bound to whatever namespace the root element declares, so mimd: queries
        // resolve for any namespace URI in the file.
        xnm.AddNamespace("mimd", doc.DocumentElement.NamespaceURI);

        MimdSchema metadata = new MimdSchema();
        metadata.ReadXML(doc, xnm);

        Console.WriteLine("Valid: " + metadata.GetIsValid());
        if (!metadata.GetIsValid())
        {
            Console.WriteLine(metadata.Error);
        }
        Console.WriteLine("Bounding box: " + metadata.BoundingBox);
        Console.WriteLine(metadata.WriteXML());
        return 0;
    }
}
