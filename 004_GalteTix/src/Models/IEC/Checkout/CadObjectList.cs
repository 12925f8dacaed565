/*
 * Reads and writes the content of a cadobjectlist element by hand, because that element can mix
 * plain cadobject children with successlist and failurelist groups. Plain entries go into the list
 * itself and grouped ones into Successlist and Failurelist. One XmlSerializer for CadObject
 * handles each object in both directions. The containing type's serializer writes the
 * cadobjectlist element around WriteXml's output and calls ReadXml positioned on that element.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace GalteTix.Models.IEC.Checkout
{
    /// <summary>
    /// Because the type implements IXmlSerializable, the serializer uses ReadXml and WriteXml
    /// instead of treating it as a plain collection.
    /// </summary>
    [XmlRoot(ElementName = "cadobjectlist")]
    public class CadObjectList : List<CadObject>, IXmlSerializable
    {
        /// <summary>
        /// These stay null until a matching group element is read. A null list means the group was
        /// absent, while an empty list means the group was present but held no cadobject.
        /// </summary>
        public List<CadObject> Successlist { get; set; }
        public List<CadObject> Failurelist { get; set; }

        public virtual XmlSchema GetSchema()
        {
            return null;
        }

        // Deserializing
        public virtual void ReadXml(XmlReader reader)
        {
            // The loop ends only on the closing cadobjectlist tag, so each branch advances the
            // reader; other nodes are skipped.
            XmlSerializer serializer = new XmlSerializer(typeof(CadObject));
            // An empty cadobjectlist has no end tag, so Read consumes it and the lists stay as
            // they were.
            if (reader.IsEmptyElement)
            {
                reader.Read();
                return;
            }
            reader.ReadStartElement();
            while (!(reader.Name == "cadobjectlist" && reader.NodeType == XmlNodeType.EndElement))
            {
                // Captured before the group is read, because after ReadSubtree the reader no
                // longer shows whether the group element was empty.
                bool origIsEmpty = reader.IsEmptyElement;

                if (reader.Name == "cadobject")
                {
                    this.Add((CadObject)serializer.Deserialize(reader));
                }
                else if (reader.Name == "successlist" || reader.Name == "failurelist")
                {
                    bool isSuccessList =  reader.Name == "successlist";

                    if (isSuccessList)
                    {
                        if (Successlist == null)
                        {
                            Successlist = new List<CadObject>();
                        }
                    }
                    else
                    {
                        if (Failurelist == null)
                        {
                            Failurelist = new List<CadObject>();
                        }
                    }

                    // The subtree reader confines descendant search to this group, so cadobjects
                    // outside it are never pulled in. Deserialize leaves the reader after the
                    // cadobject it read, so the next one is found among its siblings.
                    using (var subTree = reader.ReadSubtree())
                    {
                        // On the first pass, ReadToDescendant jumps to the first cadobject and
                        // returns false if there is none. Later passes skip whitespace with
                        // MoveToContent and continue only while the current node is another
                        // cadobject.
                        while (subTree.ReadState == ReadState.Initial ? subTree.ReadToDescendant("cadobject") : subTree.MoveToContent() == XmlNodeType.Element && subTree.Name == "cadobject")
                        {
                            if (isSuccessList)
                            {
                                Successlist.Add((CadObject)serializer.Deserialize(subTree));
                            }
                            else
                            {
                                Failurelist.Add((CadObject)serializer.Deserialize(subTree));
                            }
                        }
                    }

                    // Once the subtree reader is disposed, a non-empty group leaves the main
                    // reader on its end tag, which ReadEndElement consumes. An empty group leaves
                    // the reader on the group element itself, which ReadStartElement steps past.
                    if (origIsEmpty)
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
                    reader.Skip();
                }
            }
            reader.ReadEndElement();
        }

        // Serializing
        public virtual void WriteXml(XmlWriter writer)
        {
            // Mapping an empty prefix to an empty namespace keeps xsi and xsd declarations off
            // every cadobject element written.
            var ns = new XmlSerializerNamespaces();
            ns.Add("", "");

            var serializer = new XmlSerializer(typeof(CadObject));

            // Cadobjects are serialized in 3 parts : WithSuccess, WithFailure, WithoutStatus (simple list)
            if (Successlist != null)
            {
                writer.WriteStartElement("successlist");
                foreach (var entry in Successlist)
                {
                    serializer.Serialize(writer, entry, ns);
                }
                writer.WriteEndElement();
            }

            if (Failurelist != null)
            {
                writer.WriteStartElement("failurelist");
                foreach (var entry in Failurelist)
                {
                    serializer.Serialize(writer, entry, ns);
                }
                writer.WriteEndElement();
            }

            // Plain entries are written after both groups, so input that listed them first comes
            // back in a different order.
            foreach (var entry in this)
            {
                serializer.Serialize(writer, entry, ns);
            }
        }
    }
}
