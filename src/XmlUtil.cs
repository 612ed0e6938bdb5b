/*
 * Serializes objects to and from XML with XmlSerializer, both as strings and as UTF-8 files. It
 * builds on that round trip to compare objects by their XML text and to deep-copy them. The string
 * helpers and Clone return null or false on failure, while ConvertXml2, Save and Load let
 * exceptions reach the caller.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

/// <summary>
/// Xml
/// </summary>
public static class XmlUtil
{
    static XmlReaderSettings CreateReaderSettings()
    {
        var settings = new XmlReaderSettings();
        // A null resolver keeps the reader from fetching external resources such as external DTDs
        // or entities.
        settings.XmlResolver = null;
        return settings;
    }

    public static string GetXml(System.Object obj)
    {
        string result = null;
        try
        {
            // A null obj throws here and, like any serializer error, results in null.
            var type = obj.GetType();

            XmlSerializer serializer = new XmlSerializer(type);

            using (var sw = new StringWriter())
            {
                serializer.Serialize(sw, obj);
                result = sw.ToString();
            }
        }
        catch (Exception)
        {
            return null;
        }
        return result;
    }

    public static T ConvertXml<T>(string xmlText) where T : class
    {
        T result;
        try
        {
            var type = typeof(T);
            XmlSerializer serializer = new XmlSerializer(type);
            // Null xmlText or malformed XML throws inside the try and becomes null.
            using (StringReader stringReader = new StringReader(xmlText))
            using (XmlReader xmlReader = XmlReader.Create(stringReader, CreateReaderSettings()))
            {
                result = serializer.Deserialize(xmlReader) as T;
            }
        }
        catch (Exception)
        {
            return null;
        }
        return result;
    }

    /// <summary>
    /// Unlike ConvertXml, this accepts value types and throws instead of returning null.
    /// </summary>
    public static T ConvertXml2<T>(string xmlText)
    {

        var type = typeof(T);
        XmlSerializer serializer = new XmlSerializer(type);
        using (StringReader stringReader = new StringReader(xmlText))
        using (XmlReader xmlReader = XmlReader.Create(stringReader, CreateReaderSettings()))
        {
            return (T)serializer.Deserialize(xmlReader);
        }
    }

    public static bool IsEqual<T>(T obj1, T obj2) where T : class
    {
        string xml1 = GetXml(obj1);
        string xml2 = GetXml(obj2);
        // Two nulls, or any object that fails to serialize, compare unequal.
        if (xml1 != null && xml2 != null)
        {
            return (xml1 == xml2);
        }
        return false;
    }

    public static bool IsEqual<T>(T obj1, string xml2) where T : class
    {
        T tobj2 = XmlUtil.ConvertXml<T>(xml2);
        return XmlUtil.IsEqual<T>(obj1, tobj2);
    }

    public static void Save<T>(string filename, T data) where T : class
    {
        var serializer = new XmlSerializer(typeof(T));

        // Overwrites any existing file rather than appending to it.
        using (var sw = new StreamWriter(filename, false, Encoding.UTF8))
        {
            serializer.Serialize(sw, data);
        }
    }

    public static T Load<T>(string filename) where T : class
    {
        T result;
        var serializer = new XmlSerializer(typeof(T));
        using (var stream = new StreamReader(filename, Encoding.UTF8))
        using (XmlReader xmlReader = XmlReader.Create(stream, CreateReaderSettings()))
        {
            // Deserialize
            result = serializer.Deserialize(xmlReader) as T;
        }
        return result;
    }

    /// <summary>
    /// Copies only what XmlSerializer writes, namely public fields and read/write properties, so
    /// any other state is lost in the copy; a failure at any step gives null.
    /// </summary>
    public static T Clone<T>(T d) where T : class
    {
        try
        {
            var xml = GetXml(d);
            return ConvertXml<T>(xml);
        }
        catch (System.SystemException)
        {

        }
        return null;
    }
}
