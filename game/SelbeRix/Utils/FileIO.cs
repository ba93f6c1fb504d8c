using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using UnityEngine;

namespace SelbeRix.Utils
{
    /// <summary>
    /// Paths in the app's internal storage, and [Serializable] objects kept in files there. An
    /// object is written as its type's name on the first line and the DataContractSerializer's XML
    /// of its fields after it, which honours [OptionalField] and [OnDeserializing] as the binary
    /// formatter did.
    /// </summary>
    public static class FileIO
    {
        public static string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public static string GetInternalStoragePath()
        {
            return Application.persistentDataPath;
        }

        public static void WriteObject(string path, object obj)
        {
            using (StreamWriter writer = new StreamWriter(path))
            {
                writer.WriteLine(obj.GetType().AssemblyQualifiedName);
                writer.Flush();
                new DataContractSerializer(obj.GetType()).WriteObject(writer.BaseStream, obj);
            }
        }

        public static object ReadObject(string path)
        {
            using (StreamReader reader = new StreamReader(path))
            {
                Type type = Type.GetType(reader.ReadLine());
                return new DataContractSerializer(type).ReadObject(XmlReader.Create(reader));
            }
        }
    }
}
