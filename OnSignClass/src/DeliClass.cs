using System;
using System.IO;
using System.Xml;
using OnSignClass.SkTalk2Msg;

namespace OnSignClass
{
    /// <summary>
    /// Reads SK-Talk delivery messages and the XZEP containers they carry.
    /// </summary>
    public static class DeliClass
    {
        private const string XmlDsigNamespace = "http://www.w3.org/2000/09/xmldsig#";

        public static string GetInfoFromDelivery(string deliveryFile)
        {
            XmlNode info = XmlReaderClass.GetNodeFromXmlFile(deliveryFile, XmlReaderClass.BuildXPathFromStrings(new[] { "MessageInfo" }));
            return info == null ? string.Empty : info.OuterXml;
        }

        public static string SaveXZepObjectFromSkTalk(string deliveryFile, string zepFile)
        {
            byte[] data = GetPartData(deliveryFile, ".xzep");
            if (data == null) { return string.Empty; }
            File.WriteAllBytes(zepFile, data);
            return zepFile;
        }

        /// <summary>
        /// The XML form among the container's signed ds:Object elements, chosen by their
        /// MimeType attribute and decoded when their Encoding attribute names Base64.
        /// </summary>
        public static string GetXmlFormFromXZepDelivery(string xzepText)
        {
            var sk = new SkTalk2();
            var doc = new XmlDocument { XmlResolver = null };
            doc.LoadXml(xzepText);
            foreach (XmlElement obj in doc.GetElementsByTagName("Object", XmlDsigNamespace))
            {
                if (sk.GetExtensionForMime(obj.GetAttribute("MimeType")) != ".xml") { continue; }
                if (obj.GetAttribute("Encoding") == XmlDsigNamespace + "base64")
                {
                    return TranfClass.FromBase64(obj.InnerText.Trim());
                }
                return obj.InnerXml;
            }
            return string.Empty;
        }

        /// <summary>
        /// The Base64-decoded data of the message's first part whose MIME type (in its
        /// integrity envelope) maps to the extension, or null when there is none.
        /// </summary>
        internal static byte[] GetPartData(string skTalkFile, string ext)
        {
            var sk = new SkTalk2();
            var doc = new XmlDocument { XmlResolver = null };
            doc.Load(skTalkFile);
            foreach (XmlNode integrity in doc.SelectNodes(sk.BuildXPathFromString("IntegrityEnvelope") + "/*"))
            {
                if (integrity["MIMEType"] == null || integrity["PartId"] == null
                    || sk.GetExtensionForMime(integrity["MIMEType"].InnerText) != ext) { continue; }
                foreach (XmlNode part in doc.SelectNodes(sk.BuildXPathFromString("Parts") + "/*"))
                {
                    if (part["PartId"] != null && part["Data"] != null && part["PartId"].InnerText == integrity["PartId"].InnerText)
                    {
                        return Convert.FromBase64String(part["Data"].InnerText);
                    }
                }
            }
            return null;
        }
    }
}
