/*
 * Defines the XML shape of the localized strings: a stringresources root whose strings array holds
 * string elements. Each element has an id attribute and one child element for each language field.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRootAttribute("stringresources")]
public class XMLLocalizedStringContainer
{
    public XMLLocalizedStringContainer()
    {
    }

    [XmlArray("strings")]
    [XmlArrayItem("string")]
    public List<XMLLocalizedStringNode> xmlLocalizedStringNodes = new List<XMLLocalizedStringNode>();
}

public class XMLLocalizedStringNode
{
    [XmlAttribute("id")]
    public string id;
    public string en;
    public string sk;

    public string es;

    public string pt;
    public string it;
    public string de;
    public string fr;

    public string chn;
    public string chns;

    public string arb;
}
