/*
 * Converts objects to and from XML text with XmlSerializer, reads and writes that text as files,
 * and offers a Base64 wrapper. Serialization and deserialization time themselves with a Stopwatch,
 * log to the console through the nested Logger, and return null instead of throwing.
 * GameDataManager uses hasFile, LoadXML, CreateXML, SerializeObject and DeserializeObject.
 */
using System.Xml;
using System.IO;
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;


public class XmlSaver
{
    /// <summary>
    /// Prefix that code adds and decode cuts off.
    /// </summary>
    private static string Encrypt = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n";
    public bool hasFile(string filePath)
    {
        return File.Exists(filePath);
    }

    /// <summary>
    /// Returns an empty string for a missing file, and logs the entire file content.
    /// </summary>
    public string LoadXML(string filePath)
    {
        if (!File.Exists(filePath))
        {
            return "";
        }
        using (StreamReader reader = new StreamReader(filePath))
        {
            string xml = reader.ReadToEnd();
            Logger.Debug(xml);
            return xml;
        }
    }

    /// <summary>
    /// Replaces any existing file; WriteLine adds a trailing newline after the XML, and
    /// File.CreateText writes UTF-8.
    /// </summary>
    public void CreateXML(string filePath, string xml)
    {
        if (File.Exists(filePath))
        {
            File.Delete(filePath);
        }
        using (StreamWriter sw = File.CreateText(filePath))
        {
            sw.WriteLine(xml);
        }
    }


    internal class Logger
    {
        public static void Debug(string msg)
        {
            Console.WriteLine(msg);
        }
        public static void Debug(string format, params object[] args)
        {
            Debug(string.Format(format, args));
        }
    }

    private static string UTF8ByteArrayToString(Byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    private static Byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }


    // 序列化对象
    public string SerializeObject(object pObject, Type type)
    {
        Logger.Debug("序列化对象");
        try
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();
            string XmlizedString = null;
            XmlSerializer xs = new XmlSerializer(type);
            MemoryStream memoryStream = new MemoryStream();
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xs.Serialize(xmlTextWriter, pObject);
            // The writer's BaseStream is the same MemoryStream, and its bytes are decoded as UTF-8
            // to form the result.
            memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
            XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());

            sw.Stop();
            Logger.Debug("序列化对象完成,耗时:{0}", sw.Elapsed);
            return XmlizedString;
        }
        catch (Exception e)
        {
            Logger.Debug(e.Message);
            return null;
        }
    }


    public object DeserializeObject(string pXmlizedString, Type type)
    {
        Logger.Debug("反序列化对象");
        try
        {
            System.Diagnostics.Stopwatch sw = new System.Diagnostics.Stopwatch();
            sw.Start();

            XmlSerializer xs = new XmlSerializer(type);
            // The string is re-encoded as UTF-8 bytes and deserialized from that stream. A
            // malformed or mismatched document is caught and returns null, which
            // GameDataManager.Load checks.
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            object ret = xs.Deserialize(memoryStream);
            sw.Stop();
            Logger.Debug("反序列化对象完成,耗时:{0}", sw.Elapsed);
            return ret;
        }
        catch (Exception e)
        {
            Logger.Debug(e.Message);
            return null;
        }
    }

 
    public string code(string xml)
    {
        // Encodes the UTF-8 bytes of the XML declaration followed by xml as Base64.
        byte[] src = Encoding.UTF8.GetBytes(Encrypt + xml);
        return Convert.ToBase64String(src);
    }

    public string decode(string result)
    {
        byte[] bytes=  Convert.FromBase64String(result);
        string xml = Encoding.UTF8.GetString(bytes);
        // Drops as many characters as the prefix contains without comparing them with it; text
        // shorter than the prefix makes Substring throw, as does invalid Base64 in
        // FromBase64String.
        return xml.Substring(Encrypt.Length);
    }

}
