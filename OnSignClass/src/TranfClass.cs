/*
 * Runs XSLT transformations through SkTalk2 from file paths, from XML and XSLT text, or from the
 * XML part of another file; text goes through temporary files that are removed afterwards.
 */
using System;
using System.IO;
using System.Text;
using OnSignClass.SkTalk2Msg;

namespace OnSignClass
{
    /// <summary>
    /// XSLT transformations for the COM client; each returns the written output file, or an
    /// empty string when the transformation fails.
    /// </summary>
    public static class TranfClass
    {
        public static string Transformuj(string xmlFile, string xsltFile, string outFile)
        {
            return new SkTalk2().Transformuj(xmlFile, xsltFile, outFile);
        }

        public static string TransformMsg(string xmlText, string xslText, string outFile)
        {
            // A GUID name keeps concurrent calls from sharing temporary files, and the XSLT copy
            // differs only in its extension.
            string xmlFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".xml");
            string xslFile = Path.ChangeExtension(xmlFile, ".xslt");
            try
            {
                File.WriteAllText(xmlFile, xmlText, Encoding.UTF8);
                File.WriteAllText(xslFile, xslText, Encoding.UTF8);
                return Transformuj(xmlFile, xslFile, outFile);
            }
            finally
            {
                // Runs even when writing or transforming throws; File.Delete does nothing for a
                // file that was never created.
                File.Delete(xmlFile);
                File.Delete(xslFile);
            }
        }

        public static string TransformFormFromSkTalk(string skTalkFile, string xsltFile, string outFile)
        {
            try
            {
                byte[] form = DeliClass.GetPartData(skTalkFile, ".xml");
                // No matching part gives the same empty string as a failure.
                if (form == null) { return string.Empty; }
                return TransformMsg(Encoding.UTF8.GetString(form), File.ReadAllText(xsltFile), outFile);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public static string FromBase64(string base64)
        {
            // Invalid Base64 throws FormatException here, and nothing catches it.
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
