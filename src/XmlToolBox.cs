/*
 * Helpers that write a Vector3 as x, y and z attributes on the writer's current element and read
 * it back. Two further helpers check the reader's current element name.
 */
using UnityEngine;
using System.Xml;

public static class XmlToolBox {

	public static void WriteVector3ToXml(Vector3 vector, XmlWriter writer) {
		// ToString here and TryParse on reading both use the current culture, so both must run
		// under the same culture settings.
		writer.WriteAttributeString("x", vector.x.ToString());
		writer.WriteAttributeString("y", vector.y.ToString());
		writer.WriteAttributeString("z", vector.z.ToString());
	}

	public static Vector3 ReadVector3FromXml(XmlReader reader) {
		return new Vector3 (StringToFloat(reader.GetAttribute ("x")),StringToFloat(reader.GetAttribute ("y")), StringToFloat(reader.GetAttribute ("z")));
	}

	public static float StringToFloat (string s) {
		float f;
		// A missing or unparsable attribute yields 0, since TryParse sets f to 0 when it fails.
		float.TryParse (s, out f);
		return f;
	}

	public static bool CurrentNodeIs (string name, XmlReader reader) {
		if (reader.NodeType == XmlNodeType.Element && reader.Name == name) {
			return true;
		}
		return false;
	}

	public static string CurrentNode (XmlReader reader) {
		if(reader.NodeType == XmlNodeType.Element) {
			return reader.Name;
		}
		// Non-element nodes such as text or end tags give an empty string.
		return string.Empty;
	}
}
