#region Header
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
#endregion Header


/// <summary>
/// Provides functions to assist with de/serializations to memory, XML objects, as well as binary files.
/// </summary>
public static class XMLManager
{
    #region Folder creation

    /// <summary>
    /// Attempts to create a new Saves folder within the given directory.
    /// </summary>
    /// <returns>True if the folder was created.</returns>
    public static bool CreateDirectorySaves(string path)
    {
        // Paths are joined with "/". The method returns false when the folder already exists.
        if(!Directory.Exists(path + "/Saves"))
        {
            Directory.CreateDirectory(path + "/Saves");
            return true;
        }

        return false;
    }


    /// <summary>
    /// Checks for the Saves folder within the given directory; does not remove anything.
    /// </summary>
    public static void DeleteSaves(string path)
    {
        if(Directory.Exists(path + "/Saves"))
        {

        }
    }
    #endregion Folder creation

    #region XML

    /// <summary>
    /// Serializes an object to the given file path as an .xml file.
    /// </summary>
    public static void SerializeToXmlDocument<XmlEntity>(XmlEntity o, string path)
    {
        // The root element is the wrapper, and the object becomes its XmlObject child. Name stays
        // null here, so it is not written as an attribute.
        SerializeWrapper<XmlEntity> theWrapper = new SerializeWrapper<XmlEntity>();
        theWrapper.XmlObject = o;

        XmlSerializer serializer = new XmlSerializer(theWrapper.GetType());
        // An existing file at the path is overwritten, not appended to.
        StreamWriter writer = new StreamWriter(path);
        serializer.Serialize(writer, theWrapper);
        writer.Flush();
        writer.Close();
    }

    /// <summary>
    /// Serializes an object to a file within the specified directory as a .xml file.
    /// </summary>
    public static void SerializeToXmlDocument<XmlEntity>(XmlEntity o, DirectoryInfo dir, string file)
    {
        string path = dir.FullName + "/" + file;

        SerializeWrapper<XmlEntity> theWrapper = new SerializeWrapper<XmlEntity>();
        theWrapper.XmlObject = o;

        XmlSerializer serializer = new XmlSerializer(theWrapper.GetType());
        StreamWriter writer = new StreamWriter(path);
        serializer.Serialize(writer, theWrapper);
        writer.Flush();
        writer.Close();
    }

    #region Deserializing
    /// <summary>
    /// Deserializes a .xml file path into memory.
    /// </summary>
    public static SerializeWrapper<XmlEntity> Deserialize<XmlEntity>(string path)
    {
        // This instance only supplies the type for the serializer, and it is replaced by the
        // deserialized result.
        SerializeWrapper<XmlEntity> theWrapper = new SerializeWrapper<XmlEntity>();

        XmlSerializer serializer = new XmlSerializer(theWrapper.GetType());

        XmlReader reader = XmlReader.Create(path);
        // The file's root must be a SerializeWrapper of the same XmlEntity, otherwise
        // deserializing throws.
        theWrapper = (SerializeWrapper<XmlEntity>)serializer.Deserialize(reader);
        reader.Close();

        return theWrapper;
    }

    /// <summary>
    /// Deserializes a .xml file within the specified directory into memory.
    /// </summary>
    public static SerializeWrapper<XmlEntity> Deserialize<XmlEntity>(DirectoryInfo dir, string file)
    {
        string path = dir.FullName + "/" + file;

        SerializeWrapper<XmlEntity> theWrapper = new SerializeWrapper<XmlEntity>();
        XmlSerializer serializer = new XmlSerializer(theWrapper.GetType());

        XmlReader reader = XmlReader.Create(path);
        theWrapper = (SerializeWrapper<XmlEntity>)serializer.Deserialize(reader);
        reader.Close();

        return theWrapper;
    }

    /// <summary>
    /// Deserializes a UnityEngine.TextAsset string content into memory
    /// </summary>
    public static SerializeWrapper<XmlEntity> Deserialize<XmlEntity>(TextAsset text)
    {
        SerializeWrapper<XmlEntity> theWrapper = new SerializeWrapper<XmlEntity>();
        XmlSerializer serializer = new XmlSerializer(theWrapper.GetType());

        StringReader reader = new StringReader(text.ToString());
        XmlReader xmlReader = XmlReader.Create(reader);
        theWrapper = (SerializeWrapper<XmlEntity>)serializer.Deserialize(xmlReader);
        xmlReader.Close();

        return theWrapper;
    }
    #endregion Deserializing
    #endregion XML

    #region Binary
    /// <summary>
    /// Serializes an object to a byte array label that can be deserialized into a BinaryFormatter object.
    /// </summary>
    public static byte[] SerializeToByteArray(object o)
    {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(ms, o);

        // ToArray copies the whole stream regardless of its current position.
        return ms.ToArray();
    }

    /// <summary>
    /// Deserialies a buffer of bytes to memory.
    /// </summary>
    public static object DeserializeByteArray(byte[] b)
    {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        ms.Write(b, 0, b.Length);
        // Write leaves the position at the end. Without rewinding, Deserialize would start reading
        // past the data.
        ms.Seek(0, SeekOrigin.Begin);

        return bf.Deserialize(ms);
    }

    /// <summary>
    /// Serializes an object into a byte array and submits them onto a .save file.
    /// </summary>
    public static void SerializeToBinary(object o, string path)
    {
        MemoryStream ms = new MemoryStream();
        BinaryFormatter bf = new BinaryFormatter();
        // FileMode.Create truncates any existing file.
        FileStream fs = new FileStream(path, FileMode.Create);
        BinaryWriter bw = new BinaryWriter(fs);

        // The object is serialized to memory first. The file then receives those raw bytes with no
        // length prefix, so reading the file and passing the bytes to DeserializeByteArray
        // restores the object.
        bf.Serialize(ms, o);
        bw.Write(ms.ToArray());
        bw.Flush();
        bw.Close();
    }
    #endregion Binary
}

public class SerializeWrapper<TObject>
{
    /// <summary>
    /// Name is written as an attribute on the root element.
    /// </summary>
    [XmlAttribute]
    public string Name { get; set; }
    public TObject XmlObject { get; set; }
}
