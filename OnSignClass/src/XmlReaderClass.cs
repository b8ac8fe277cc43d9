/*
 * Reads signature container XML files and pulls out the signer certificate and the signed object.
 * Element and attribute names are stored as encrypted strings. Each method decrypts them with the
 * caller's pass through DecryptStringI, joins them into a namespace-ignoring XPath with
 * BuildXPathFromStrings, and loads the file again with GetNodeFromXmlFile. No state is shared
 * between calls. GetSignedData is the entry point for the signed object: it checks the format
 * version first and only then reads data, MIME type and encoding, which SaveSignObjectToFile turns
 * into a file.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using Ude;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace OnSignClass
{
    public static class XmlReaderClass
    {
        /// <summary>
        /// Returns 0 when the certificate dialog was shown, 2 when the dialog call threw, and 1
        /// when the located node is missing or empty. The base64 text is decoded into an
        /// X509Certificate2 outside the try, so only the dialog call is covered by the catch. hnd
        /// is wrapped as an IntPtr and passed to the dialog as its owner window.
        /// </summary>
        public static int ViewCertificate(string xZepFile, int hnd, string pass)
        {
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass), DecryptStringI("AiGWGbGuGYOj2SKV395s6g==", pass) };
            IntPtr hw = new IntPtr(hnd);
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);

            //Process OnSignObject data
            var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
            string data = string.Empty;
            if (xmlNode != null)
            {
                data = xmlNode.InnerText;
            }
            else
            { //nespracoval sa
                data = string.Empty;
            }

            X509Certificate2 certificate;
            if (data != string.Empty)
            {
                certificate = new X509Certificate2(Convert.FromBase64String(data));
                try
                {
                    X509Certificate2UI.DisplayCertificate(certificate, hw);
                    return 0;
                }
                catch
                {
                    return 2;
                }
            }
            return 1;
        }

        /// <summary>
        /// Writes the base64 certificate found at the three-level path to a .cer file named after
        /// the container. Returns the written path, or empty when no data was found or the file is
        /// absent after writing.
        /// </summary>
        public static string GetCertData(string saveDir, string xZepFile, string pass)
        {
            string outPathDir = string.Empty;
           
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass), DecryptStringI("AiGWGbGuGYOj2SKV395s6g==", pass) };
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);

            //Process OnSignObject data
            var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
            string data = string.Empty;
            if (xmlNode != null)
            {
                data = xmlNode.InnerText;
            }
            else
            { //nespracoval sa
                data = string.Empty;
            }
            if (data == string.Empty) { return string.Empty; }
            // Only the file name of the container is kept, with its extension replaced, so the
            // output lands in outPathDir and not next to the source.
            string xmlExt = Path.ChangeExtension(Path.GetFileName(xZepFile), ".cer");

            // Both an empty saveDir and the literal "TEMP" mean the user temp folder. "ROOMING"
            // means the ApplicationData special folder. Any other value is used as a directory
            // path unchanged.
            if (saveDir == string.Empty) { outPathDir = Path.GetTempPath(); }
            else
            {
                if (saveDir == "TEMP")
                {
                    outPathDir = Path.GetTempPath();
                }
                else
                {
                    if (saveDir == "ROOMING")
                    {
                        outPathDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    }
                    else
                    {
                        outPathDir = saveDir;
                    }
                }
            }
            string outFilePath = Path.Combine(outPathDir, xmlExt);
            // An existing file is never overwritten: a numbered variant is chosen instead.
            outFilePath = GetUniqueFilename(outFilePath);
            // The text is trimmed first, so leading or trailing whitespace in the element does not
            // reach the base64 decoder.
            File.WriteAllBytes(outFilePath, Convert.FromBase64String(data.Trim()));
            if (File.Exists(outFilePath))
            {
                return outFilePath;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Extracts the signed object into a file whose extension follows the MIME code from
        /// GetMimeType. An empty xzepFile in the returned info marks an unrecognised container, and
        /// then nothing is written.
        /// </summary>
        public static string SaveSignObjectToFile(string saveDir, string xZepFile, string pass)
        {
            string outPathDir = string.Empty;

            SignedDataInfo sdi = GetSignedData(xZepFile,   pass);
            if (sdi.xzepFile == string.Empty) { return string.Empty; }
            string ext = string.Empty;
            // Only the four codes produced by GetMimeType get an extension. For anything else ext
            // stays empty.
            switch (sdi.mimeType)
            { 
                case "PDF":
                    ext = ".pdf";
                    break;
                case "XML":
                    ext = ".xml";
                    break;
                case "TXT":
                    ext = ".txt";
                    break;
                case "PNG":
                    ext = ".png";
                    break;
                default:
                    break;
            }
            string xmlExt = Path.ChangeExtension(Path.GetFileName(xZepFile), ext);

            if (saveDir == string.Empty) { outPathDir = Path.GetTempPath(); }
            else
            {
                if (saveDir == "TEMP")
                {
                    outPathDir = Path.GetTempPath();
                }
                else
                {
                    if (saveDir == "ROOMING")
                    {
                        outPathDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    }
                    else
                    {
                        outPathDir = saveDir;
                    }
                }
            }
            string outFilePath = Path.Combine(outPathDir, xmlExt);
            outFilePath = GetUniqueFilename(outFilePath);
            // GetEncoding upper-cases its result, so "BASE64" here also covers a lower-case value
            // in the file. Any other encoding is written as UTF-8 text exactly as read.
            if (sdi.enccoding == "BASE64")
            {
                File.WriteAllBytes(outFilePath, Convert.FromBase64String(sdi.signedData.Trim()));
            }
            else
            {
                File.WriteAllText(outFilePath, sdi.signedData, Encoding.UTF8);
            }
            if (File.Exists(outFilePath))
            {
                return outFilePath;
            }
            else
            {
                return string.Empty; 
            }

        }

        public static string ShellExecSignObject(string execDirectory, string xZepFile)
        {
            return string.Empty;    
        }

        /// <summary>
        /// Fills a SignedDataInfo step by step. A version of 0 clears xzepFile, and that empty
        /// value tells both this method and SaveSignObjectToFile to skip reading. Each of the three
        /// later getters loads and parses the file on its own.
        /// </summary>
        public static SignedDataInfo GetSignedData(string xZepFile, string pass)
        {
            
            SignedDataInfo info = new SignedDataInfo();
            
            info.xzepFile = xZepFile;

            info.xzepVersion = GetXZepVersion(xZepFile, pass);
            switch (info.xzepVersion)
            { 
                case 0:
                    info.xzepFile = string.Empty;
                    break;
                default:
                    break;
            }
            

            if (info.xzepFile != string.Empty)
            {
                info.signedData = GetSignedObjectData(xZepFile, pass);
                info.mimeType = GetMimeType(info.xzepFile, pass);
                info.enccoding = GetEncoding(info.xzepFile, pass);
            }
            
            return info;
        }

        /// <summary>
        /// Uses the same first two names as the certificate path, without the third, and returns
        /// the InnerText of the first match in document order. Returns empty when nothing matches.
        /// </summary>
        public static string GetSignedObjectData(string xZepFile, string pass)
        {

            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass)};
          
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);

            //Process OnSignObject data
            var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
            if (xmlNode != null)
            {
                return xmlNode.InnerText;
            }
            else
            { //nespracoval sa
                return string.Empty;
            }
        }

        /// <summary>
        /// Maps the node text to a short code only on an exact, case-sensitive match. For example,
        /// "application/pdf" gives "PDF", while "Application/PDF" or any other type gives an empty
        /// string.
        /// </summary>
        public static string GetMimeType(string xZepFile, string pass)
        {
            
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass), DecryptStringI("AiGWGbGuGYOj2SKV395s6g==", pass) };
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);

            // Failed decryptions become empty names, which BuildXPathFromStrings drops. If all
            // names fail, the path is empty, and this check stops it from reaching
            // SelectSingleNode.
            if (string.IsNullOrEmpty(sXPath) == false)
            {
                //Process OnSignObject data
                var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
                if (xmlNode != null)
                {
                    string data = xmlNode.InnerText;
                    string outMimeType = string.Empty;
                    switch (data)
                    {
                        case "application/xml":
                            outMimeType = "XML";
                            break;
                        case "application/pdf":
                            outMimeType = "PDF";
                            break;
                        case "text/plain":
                            outMimeType = "TXT";
                            break;
                        case "image/png":
                            outMimeType = "PNG";
                            break;
                        default:
                            break;
                    }
                    return outMimeType;
                }
                else
                { //nespracoval sa
                    return string.Empty;
                }
            }
            else
            { //nespracoval sa
                return string.Empty;
            }
        }

        public static string GetEncoding(string xZepFile, string pass)
        {
            // The third slot is null and is skipped by BuildXPathFromStrings. The second slot is
            // then replaced, so the final path has two levels.
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass), null };
            sProcessOnSignObjectData[1] = DecryptStringI("e92IKli9HBAaUFpCa8CRxA==", pass);
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);
            // enc is the decrypted value that the file uses to mean base64. It is mapped to the
            // fixed code "BASE64". Any other value is returned upper-cased, so "base64" in the
            // file also becomes "BASE64".
            string enc = DecryptStringI("9pw5or3lLRx2rJXkFUqINA==", pass);

            if (string.IsNullOrEmpty(sXPath) == false)
            {
                //Process OnSignObject data
                var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
                if (xmlNode != null)
                {
                    string data = xmlNode.InnerText;
                    if (data == enc)
                    {
                        return "BASE64".ToUpper();
                    }
                    else
                    {
                        return data.ToUpper();
                    }
                }
                else
                { //nespracoval sa
                    return string.Empty;
                }
            }
            else
            { //nespracoval sa
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the node itself rather than its text, using the same two-level path as
        /// GetSignedObjectData. Returns null when the path is empty or nothing matches.
        /// </summary>
        public static XmlNode GetFirstObjectFromXZep(string xZepFile, string pass)
        {
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass), DecryptStringI("8Qjk7wQ+kko2TcLFeNZjOhXBit/lUsJ0", pass) };

            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);

            if (string.IsNullOrEmpty(sXPath) == false)
            {
                //Process OnSignObject data
                var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);

                if (xmlNode != null)
                {
                    return xmlNode;
                }
                else
                { //nespracoval sa
                    return null;
                }
            }
            else
            { //nespracoval sa
                return null;
            }
        }

        /// <summary>
        /// Reads a decrypted attribute name from the first element that matches a single decrypted
        /// name. It maps the three known format identifiers for versions 1.0, 1.1 and 2.0 to 10, 11
        /// and 20. A missing node, a missing attribute or any other value gives 0.
        /// </summary>
        public static int GetXZepVersion(string xZepFile, string pass)
        {
            string[] sProcessOnSignObjectData = { DecryptStringI("-1Tt8LSFT1iWXMqlXglz1g==", pass) };
            var sXPath = BuildXPathFromStrings(sProcessOnSignObjectData);
            var xmlNode = GetNodeFromXmlFile(xZepFile, sXPath);
            string attr = DecryptStringI("Gy/b5UiaorCEJyUxRL+v5OkrUJAU39/p", pass);
            string data;
            if (xmlNode != null && xmlNode.Attributes != null && xmlNode.Attributes[attr] != null)
            {
                data = xmlNode.Attributes[attr].Value;
            }
            else
            {
                data = string.Empty;
            }

            if(data == "http://www.ditec.sk/ep/signature_formats/xades_zep/v1.0") { return 10; }
            if (data == "http://www.ditec.sk/ep/signature_formats/xades_zep/v1.1") { return 11; }
            if (data == "http://www.ditec.sk/ep/signature_formats/xades_zep/v2.0") { return 20; }
            return 0;
        }

        /// <summary>
        /// Parses the whole file on every call and returns the first node in document order, or
        /// null. Setting XmlResolver to null stops the document from fetching external DTDs or
        /// entities during Load. Parse errors are not caught and reach the caller.
        /// </summary>
        public static XmlNode GetNodeFromXmlFile(string xmlFile, string xPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlFile);
            return doc.SelectSingleNode(xPath);
        }

        /// <summary>
        /// Same as GetNodeFromXmlFile, but parses markup held in a string instead of a file.
        /// </summary>
        public static XmlNode GetNodeFromXmlText(string xmlText, string xPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlText);
            return doc.SelectSingleNode(xPath);
        }

        public static XmlNodeList GetAllNodesFromXmlFile(string xmlFile, string xPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlFile);
            return doc.SelectNodes(xPath);
        }

        /// <summary>
        /// The xmlFile argument holds XML markup, which is passed to LoadXml, not a file path.
        /// </summary>
        public static XmlNodeList GetAllNodesFromXmlText(string xmlFile, string xPath)
        {
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlFile);
            return doc.SelectNodes(xPath);
        }

        public static string BuildXPathFromStrings(string[] names)
        {
            var sb = new StringBuilder();
            foreach (string s in names)
            {
                if (!String.IsNullOrEmpty(s))
                {
                    sb.Append("//*[local-name()='" + s + "']");
                }
            }
            return sb.ToString();
        }

        public static string GetUniqueFilename(string fullPath)
        {           
            // A relative path is resolved against the current directory first, so the returned
            // path is always absolute.
            if (!Path.IsPathRooted(fullPath))
                fullPath = Path.GetFullPath(fullPath);
            if (File.Exists(fullPath))
            {
                var filename = Path.GetFileName(fullPath);
                var path = fullPath.Substring(0, fullPath.Length - filename.Length);
                var filenameWithoutExtension = Path.GetFileNameWithoutExtension(fullPath);
                var extension = Path.GetExtension(fullPath);
                // Numbering starts at 1 on every call and goes up until a free name is found. For
                // example, if C:\t\x.cer and C:\t\x (1).cer both exist, the result is C:\t\x
                // (2).cer.
                int n = 1;
                do
                {
                    fullPath = Path.Combine(path, String.Format("{0} ({1}){2}", filenameWithoutExtension, n++, extension));
                }
                while (File.Exists(fullPath));
            }

            return fullPath;
        }

        /// <summary>
        /// Inverse of DecryptStringI. Any exception makes the method return an empty string.
        /// </summary>
        public static string EncryptStringI(string inString, string pass)
        {
            try
            {

                TripleDESCryptoServiceProvider pTdsCryptoProvider = new TripleDESCryptoServiceProvider();
                var pMd5Provider = new MD5CryptoServiceProvider();

                byte[] pwdHash;

                string str = pass;

                // The 16-byte MD5 digest of the ASCII bytes of pass becomes the TripleDES key. The
                // same pass must therefore be used to decrypt, and non-ASCII characters in pass
                // become '?' before hashing.
                pwdHash = pMd5Provider.ComputeHash(System.Text.ASCIIEncoding.ASCII.GetBytes(str));

                //Set the secret key for the tripleDES algorithm
                pTdsCryptoProvider.Key = pwdHash;

                //Mode of operation. there are other 4 modes. 
                //We choose ECB(Electronic code Book)
                pTdsCryptoProvider.Mode = System.Security.Cryptography.CipherMode.ECB;

                //Convert data (param) to a byte array
                var buffer = ASCIIEncoding.ASCII.GetBytes(inString);
                //Return a base64 string of the encrypted value

                return Convert.ToBase64String(pTdsCryptoProvider.CreateEncryptor().TransformFinalBlock(buffer, 0, buffer.Length));
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Uses the same MD5-derived key and ECB mode as EncryptStringI. Invalid base64, a key that
        /// does not match, or a padding failure all make it return an empty string. Callers treat
        /// that empty string as a missing name.
        /// </summary>
        public static string DecryptStringI(string inString, string pass)
        {
            try
            {
                //Create the crypto provider object. NOTE: the implementation of this class is solely 
                //up to the .net security guys. We just know we are going to get a .net library implementation
                //of tripleDES algorithm.
                TripleDESCryptoServiceProvider pTdsCryptoProvider = new TripleDESCryptoServiceProvider();
                //'Create the MD5 (Message Digest) provider

                var pMd5Provider = new MD5CryptoServiceProvider();

                byte[] pwdHash;

                string str = pass;

                pwdHash = pMd5Provider.ComputeHash(System.Text.ASCIIEncoding.ASCII.GetBytes(str));

                //Set the secret key for the tripleDES algorithm
                pTdsCryptoProvider.Key = pwdHash;

                //Mode of operation. there are other 4 modes. 
                //We choose ECB(Electronic code Book)
                pTdsCryptoProvider.Mode = System.Security.Cryptography.CipherMode.ECB;

                //Convert data (param) to a byte array
                var buffer = Convert.FromBase64String(inString);

                //Return the decrypted string
                string retVal = ASCIIEncoding.ASCII.GetString(pTdsCryptoProvider.CreateDecryptor().TransformFinalBlock(buffer, 0, buffer.Length));
                pTdsCryptoProvider = null;
                return retVal;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
