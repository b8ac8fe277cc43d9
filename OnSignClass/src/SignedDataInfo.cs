/*
 * Plain value type grouping a signed data item with its version, MIME type and encoding fields.
 */
using System.Security.Cryptography.Xml;
using System.Security.Cryptography.X509Certificates;

using Ude;

namespace OnSignClass
{
    public struct SignedDataInfo
    {
        public string xzepFile;
        public int xzepVersion;
        public string signedData;
        public string mimeType;
        public string enccoding;
    }
}
