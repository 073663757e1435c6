/*
 * Static helpers for the Round controls, with no shared state: FixupUrl builds absolute URLs from
 * the current request's server variables, FileFromUrl extracts a bare file name, and the rest move
 * objects to and from XML text or URL-encoded Base64 of BinaryFormatter bytes. getParamTrasport
 * chains FromBase64 and DeSerializeBinary, and RestrictedBinder decides which types the formatter
 * may create during that read. FixupUrl needs an active HttpContext.
 */
using System;
using System.Web;
using System.IO;
using System.Drawing;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenvaLin.Round
{
    class Common
    {
        public static string FixupUrl(string Url)
        {
            // Ports 80 and 443, and a missing port, add nothing to the URL; any other port, such
            // as 8080, becomes ":8080".
            string sPort = HttpContext.Current.Request.ServerVariables["SERVER_PORT"];
            string SSL;

            if (sPort != null && sPort != "80" && sPort != "443")
                sPort = ":" + sPort;
            else
                sPort = "";

            SSL = HttpContext.Current.Request.ServerVariables["SERVER_PORT_SECURE"];

            // A missing or "0" SERVER_PORT_SECURE means http; any other value means https.
            if (SSL != null && SSL != "0")
                SSL = "https://";
            else
                SSL = "http://";

            if (Url.StartsWith("/"))
            {
                return SSL + HttpContext.Current.Request.ServerVariables["SERVER_NAME"]
                    + sPort + Url.Replace("//", "/");
            }
            else if (Url.StartsWith("~"))
            {
                // The "~" is replaced by the application path. With ApplicationPath "/",
                // "~/img.png" first becomes "//img.png" and the Replace turns it into "/img.png",
                // while "/app" gives "/app/img.png".
                return SSL + HttpContext.Current.Request.ServerVariables["SERVER_NAME"]
                    + sPort + (HttpContext.Current.Request.ApplicationPath + Url.Substring(1)).Replace("//", "/");
            }
            else
                return Url;
        }
        public static string FileFromUrl(string Url)
        {
            // With no "/" in the URL, LastIndexOf returns -1 and the whole string is kept.
            // "/img/a.b.png" gives "a.b", and "readme" gives "readme".
            string fileName = Url.Substring(Url.LastIndexOf("/") + 1);
            int dot = fileName.LastIndexOf(".");
            return dot < 0 ? fileName : fileName.Substring(0, dot);
        }

        /// <summary>
        /// Any failure is swallowed: bad Base64, a type the binder rejects, or a result of another
        /// type. In each case the default ParamTrasport created first is returned, so the result is
        /// never null. The string must be plain Base64, because the "%" escapes in ToBase64's
        /// URL-encoded output are not Base64 characters.
        /// </summary>
        internal static ParamTrasport getParamTrasport(String paramT)
        {

            ParamTrasport pt = new ParamTrasport();
            try
            {
                MemoryStream memStream = FromBase64(paramT);
                pt = (ParamTrasport)DeSerializeBinary(memStream);

            }
            catch (Exception)
            {
            }
            return pt;
        }

        public static object FromXML(string s, Type t)
        {
            System.IO.StringReader sr = new System.IO.StringReader(s);
            try
            {
                XmlSerializer ser = new XmlSerializer(t);
                return ser.Deserialize(sr);
            }
            catch
            {
                throw;
            }
            finally
            {
                sr.Close();
            }

        }

        public static string ToXml(object obj)
        {
            StringWriter writer = new StringWriter();

            try
            {
                XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                // Mapping the empty prefix to the empty namespace keeps the serializer from adding
                // xmlns:xsi and xmlns:xsd to the root element.
                ns.Add("", "");

                XmlSerializer xs = new XmlSerializer(obj.GetType());

                xs.Serialize(writer, obj, ns);

                return writer.ToString();
            }
            catch
            {
                throw;
            }
            finally
            {
                writer.Close();
            }
        }

        public static MemoryStream SerializeBinary(object request)
        {
            BinaryFormatter serializer = new BinaryFormatter();
            MemoryStream memStream = new MemoryStream();
            serializer.Serialize(memStream, request);
            return memStream;
        }

        public static object DeSerializeBinary(MemoryStream memStream)
        {
            // Rewinding lets a stream straight from SerializeBinary, which is left at its end, be
            // read. After a successful read the stream is closed and cannot be reused.
            memStream.Position = 0;
            BinaryFormatter deserializer = new BinaryFormatter();
            deserializer.Binder = new RestrictedBinder();
            object newobj = deserializer.Deserialize(memStream);
            memStream.Close();
            return newobj;
        }

        public static string ToBase64(MemoryStream m)
        {
            String s = Convert.ToBase64String(m.ToArray(), Base64FormattingOptions.None);
            return HttpUtility.UrlEncode(s);
            

        }

        public static MemoryStream FromBase64(string s)
        {
            byte[] bytes = Convert.FromBase64String(s);
            return new MemoryStream(bytes);
        }

        // only lets the formatter create types of this library and simple value types
        private sealed class RestrictedBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                // An unresolvable name yields null rather than an exception. Both that and a
                // disallowed type end in a SerializationException, which aborts the whole
                // deserialization.
                Type type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type != null && IsAllowed(type))
                    return type;
                throw new SerializationException("Type is not allowed: " + typeName);
            }

            private static bool IsAllowed(Type type)
            {
                // Arrays, arrays of arrays included, are judged by their innermost element type.
                while (type.IsArray)
                    type = type.GetElementType();

                if (type.Assembly == typeof(Common).Assembly)
                    return true;
                if (type == typeof(Color) || type == typeof(KnownColor))
                    return true;

                return type.IsPrimitive || type.IsEnum || type == typeof(string)
                    || type == typeof(decimal) || type == typeof(DateTime);
            }
        }

    }
}
