/*
 * Writes an object to an XML file and reads it back with XmlSerializer. The path, type and object
 * can come from the constructor or be passed to each call. All four methods catch every exception,
 * so writes report failure as false and reads as null, and a missing file, a wrong type and
 * malformed XML all look the same to the caller.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace OBMEVAN.Utils
{
    public class XmlSerializerServer
    {
        
        private Type _type = null;
        private string _url = "";
        private object o = null;
        public XmlSerializerServer()
        {
            
        }

        public XmlSerializerServer(string url,Type type,object classObj)
        {
            _url = url;
            _type = type;
            o = classObj;
        }


            public bool Serialize()
        {
            try
            {
                // With the parameterless constructor the path is empty and the type null, so the
                // serializer cannot be built and this returns false.
                if (File.Exists(_url))
                {
                    File.Delete(_url);
                }
                XmlSerializer xs = new XmlSerializer(_type);
                StreamWriter sw = new StreamWriter(_url);
                xs.Serialize(sw, o);
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public object Deserialize()
        {
            try
            {
                // The type is checked here because the parameterless constructor leaves it null.
                if (!File.Exists(_url) || _type == null)
                {
                    return null;
                }
                XmlSerializer xs = new XmlSerializer(_type);
                using (StreamReader sr = new StreamReader(_url))
                {
                    return xs.Deserialize(sr);
                }
            }
            catch
            {
                return null;
            }
        }

        public bool Serialize(string url, Type type, object classObj)
        {
            try
            {
                if (File.Exists(url))
                {
                    File.Delete(url);
                }
                XmlSerializer xs = new XmlSerializer(type);
                StreamWriter sw = new StreamWriter(url);
                xs.Serialize(sw, classObj);
                sw.Close();
                return true;
            }
            catch
            {
                return false;
            }
        }

        public object Deserialize(string url, Type type)
        {
            try
            {
                // Unlike the instance overload, a null type is not checked up front; the resulting
                // exception is caught and null returned.
                if (!File.Exists(url))
                {
                    return null;
                }
                XmlSerializer xs = new XmlSerializer(type);
                using (StreamReader sr = new StreamReader(url))
                {
                    return xs.Deserialize(sr);
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
