using System.Xml;

/// <summary>Null-safe checks on XML nodes.</summary>
public static class SystemXMLExtensions
{
	/// <summary>True when the element exists and carries at least one attribute.</summary>
	public static bool HasAttributes(this XmlElement element)
	{
		return element != null && element.Attributes != null && element.Attributes.Count > 0;
	}
}
