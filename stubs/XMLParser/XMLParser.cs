// Replacement for the lightweight XMLParser script (XMLParser, XMLNode; absent), on System.Xml.
// XMLParser.Parse gives a node that holds the document's top element; a node keeps its child elements
// by tag name (in document order) and its text. XMLNode.GetValue walks a path such as
// "root>0>man>0>single>0>_text": a tag name, then the index among the children of that name, and so on,
// ending in "_text" (the element's text, trimmed). A missing step gives null.
using System.Collections.Generic;
using System.Text;
using System.Xml;

public class XMLNode
{
    readonly Dictionary<string, List<XMLNode>> children = new Dictionary<string, List<XMLNode>>();
    string text = "";

    internal void Add(XmlElement element)
    {
        var node = new XMLNode();
        var sb = new StringBuilder();
        foreach (XmlNode c in element.ChildNodes)
        {
            if (c is XmlElement) node.Add((XmlElement)c);
            else if (c is XmlText || c is XmlCDataSection) sb.Append(c.Value);
        }
        node.text = sb.ToString().Trim();
        List<XMLNode> list;
        if (!children.TryGetValue(element.Name, out list)) children[element.Name] = list = new List<XMLNode>();
        list.Add(node);
    }

    public string GetValue(string path)
    {
        var steps = path.Split('>');
        var node = this;
        for (int i = 0; i < steps.Length; i += 2)
        {
            if (i == steps.Length - 1) return steps[i] == "_text" ? node.text : null;
            List<XMLNode> list;
            int index;
            if (!node.children.TryGetValue(steps[i], out list) || !int.TryParse(steps[i + 1], out index) || index < 0 || index >= list.Count) return null;
            node = list[index];
        }
        return null;
    }
}

public class XMLParser
{
    public static XMLNode Parse(string content)
    {
        var doc = new XmlDocument();
        doc.LoadXml(content.TrimStart('\uFEFF'));
        var root = new XMLNode();
        root.Add(doc.DocumentElement);
        return root;
    }
}
