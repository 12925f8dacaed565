/*
 * Reads and writes a cadobjectlist element whose cadobject entries may sit directly under it or
 * inside successlist and failurelist wrappers. Because it implements IXmlSerializable,
 * XmlSerializer hands it the reader and writer instead of treating it as a list. Direct entries go
 * into the list itself, wrapped ones into Successlist or Failurelist, and each entry is handled by
 * a nested CadObject serializer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GalteTix.Models.IEC.NotYetTested.XmlBinding;

/*
 * Custom serialization for cadobjectlist,
 * because of the failurelist/cadobject/... and successlist/cadobject namings
 * while in the rest of the app, only normal lists are used for cadobject
 */
[XmlRoot(ElementName="cadobjectlist")]
public class CadObjectList : List<CadObject>, IXmlSerializable
{
    /// <summary>
    /// Null means no successlist was read. An empty wrapper still creates an empty list, and
    /// WriteXml writes the wrapper whenever this is non-null.
    /// </summary>
    public List<CadObject> Successlist { get; set; }
    public List<CadObject> Failurelist { get; set; }
    
    /*
     * Implement default methods according to IXmlSerializable doc
     */
    public XmlSchema GetSchema()
    {
        return null;
    }

    public void ReadXml(XmlReader reader)
    {
        var serializer = new XmlSerializer(typeof(CadObject));
        // An empty cadobjectlist has no end tag, so the code reads past it and returns instead of
        // entering the end-tag loop, leaving all lists as they were.
        if (reader.IsEmptyElement)
        {
            reader.Read();
            return;
        }
        reader.ReadStartElement(); // skip cadobjectlist
        // Stops only at an end tag named cadobjectlist, so the element carrying this type must use
        // that name, as Info does.
        while (!(reader.Name == "cadobjectlist" && reader.NodeType == XmlNodeType.EndElement))
        {
            var isEmptyWrapper = reader.IsEmptyElement; // stored before any read to skip next read call
            if (reader.Name == "cadobject") // it is
            {
                Add((CadObject)serializer.Deserialize(reader));
            }
            else if ((reader.Name == "successlist" || reader.Name == "failurelist"))
            {
                var isSuccessList = reader.Name == "successlist";
                if (isSuccessList)
                {
                    if (Successlist == null)
                    {
                        Successlist = new List<CadObject>();
                    }
                    
                } else if (Failurelist == null)
                {
                    Failurelist = new List<CadObject>();
                }
                // Disposing the subtree reader leaves reader on the wrapper's end tag, or on the
                // wrapper itself when it was empty; isEmptyWrapper picks the matching call below.
                using (var subtreeReader = reader.ReadSubtree())
                {
                    // The first pass moves into the subtree. Deserialize leaves the reader after
                    // the cadobject it read, so later passes look among its siblings.
                    while (subtreeReader.ReadState == ReadState.Initial ? subtreeReader.ReadToDescendant("cadobject") : subtreeReader.MoveToContent() == XmlNodeType.Element && subtreeReader.Name == "cadobject")
                    {
                        if (isSuccessList)
                        {
                            Successlist.Add((CadObject)serializer.Deserialize(subtreeReader));
                        }
                        else
                        {
                            Failurelist.Add((CadObject)serializer.Deserialize(subtreeReader));
                        }
                    }
                }
                
                // skip current incorrectly called tag
                if (isEmptyWrapper)
                {
                    reader.ReadStartElement();
                }
                else
                {
                    reader.ReadEndElement();
                }
            }
            else
            {
                // Any other node, such as an unrecognized element, is skipped whole so the loop
                // keeps advancing.
                reader.Skip();
            }
        }
        reader.ReadEndElement();
    }

    public void WriteXml(XmlWriter writer)
    {
        var namespaces = new XmlSerializerNamespaces();
        // Mapping the empty prefix to the empty namespace keeps the nested serializer from adding
        // xsi and xsd declarations to every cadobject.
        namespaces.Add("", "");
        var serializer = new XmlSerializer(typeof(CadObject));
        if (Successlist != null)
        {
            writer.WriteStartElement("successlist");        
            foreach (var item in Successlist)
            {
                serializer.Serialize(writer, item, namespaces);
            }
            writer.WriteEndElement();
        }
        
        if (Failurelist != null)
        {
            writer.WriteStartElement("failurelist");        
            foreach (var item in Failurelist)
            {
                serializer.Serialize(writer, item, namespaces);
            }
            writer.WriteEndElement();
        }
        
        // Direct entries are written last, so a document read with them first comes back in a
        // different order.
        foreach (var item in this)
        {
            serializer.Serialize(writer, item, namespaces);
        }
    }
}
