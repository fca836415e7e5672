/*
 * Converts objects to and from DataContract XML strings, and decodes dash-separated hex into ASCII
 * text.
 */
using UnityEngine;
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;

namespace Zalmera
{
    public class Utils
    {
        /// <summary>
        /// Serialize object to XML string
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static string Serialize(object obj)
        {
            // The serializer uses the object's runtime type. After writing, the stream is rewound
            // so the reader returns the whole XML from the start.
            using (MemoryStream ms = new MemoryStream())
            {
                using (StreamReader sr = new StreamReader(ms))
                {
                    DataContractSerializer ser = new DataContractSerializer(obj.GetType());
                    ser.WriteObject(ms, obj);

                    ms.Position = 0;

                    return sr.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Deserialize XML string to object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="xmlString"></param>
        /// <returns></returns>
        public static T Deserialize<T>(string xmlString)
        {
            // Empty or whitespace-only input returns default(T) without parsing. A null string
            // throws at Trim.
            if (xmlString.Trim().Length == 0)
                return default(T);

            Stream xmlStream = new MemoryStream();

            using (xmlStream)
            {
                // The text is written as UTF-8 bytes and rewound before ReadObject, which reads
                // from the current position.
                Byte[] stringInByte = System.Text.Encoding.UTF8.GetBytes(xmlString);
                xmlStream.Write(stringInByte, 0, stringInByte.Length);
                xmlStream.Position = 0;


                DataContractSerializer serializer = new DataContractSerializer(typeof(T));

                object data = serializer.ReadObject(xmlStream);

                return (T)data;
            }
        }

        /// <summary>
        /// Strips dashes and parses each pair of hex digits as one byte: "41-42" becomes bytes
        /// 0x41, 0x42, which is "AB". With an odd digit count, the last digit is dropped because
        /// Length/2 truncates.
        /// </summary>
        public static string ConvertFromHex(string hex)
        {
            hex = hex.Replace("-", string.Empty);
            byte[] raw = new byte[hex.Length / 2];

            for (int i = 0; i < raw.Length; i++)
            {
                raw[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            string actual = Encoding.ASCII.GetString(raw);
            return actual;
        }
    }
}
