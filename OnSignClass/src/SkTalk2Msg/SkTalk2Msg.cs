/*
 * Turns a message envelope XML into files on disk. It loads the document, reads its
 * EnvelopeVersion and MessageInfo, and builds a folder named after the input file with forms and
 * attachments subfolders. The Body is then tried in order: as a multipart document whose Base64
 * parts are decoded into files, as a text-transform document, and otherwise through one of several
 * XSLT modes chosen by howToTransform. All steps share instance state set by ParseOrSrXml (doc,
 * XmlFile and RESULT), so the private steps only work after it has loaded a file. XSLT runs go
 * through Transformuj, which writes an HTML file named after the message ID and reports failure as
 * an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Xml.Xsl;
using System.IO;

namespace OnSignClass.SkTalk2Msg
{
    /// <summary>
    /// The entry point is ParseOrSrXml. The public helpers for encodings, file names and XPath also
    /// work on their own, except GetAllNodesFromXmlText, which needs a loaded document.
    /// </summary>
    public class SkTalk2
    {
        /// <summary>
        /// Holds the parsed message; every XPath look-up in the class runs against it, and its
        /// resolver is cleared before loading.
        /// </summary>
        private XmlDocument doc = new XmlDocument();

        private XmlElement rootElement;

        private XmlNode versionNode;

        /// <summary>
        /// Collects header values and parts as processing goes; it is filled in place and not
        /// cleared between calls on the same instance.
        /// </summary>
        public TSkTalk2Info RESULT = new TSkTalk2Info();

        /// <summary>
        /// Envelope version times ten (1.0 gives 10, an empty value gives 0); -1 means no
        /// recognised EnvelopeVersion and stops processing.
        /// </summary>
        private int version = -1;

        public SkTalk2()
        {

        }

        /// <summary>
        /// Builds a small standalone HTML error page by filling four markers in a fixed template:
        /// titleWin goes to the title, titlePage to the heading, text to the subheading and textErr
        /// to the paragraph.
        /// </summary>
        public string GetHtmlTextError( string titleWin,string titlePage, string text, string textErr)
        {
            string tmp = "<!DOCTYPE html>\r\n" +
                         "<html lang=\"en\" xmlns=\"http://www.w3.org/1999/xhtml\">\r\n" +
                         "<head> \r\n"+
                         "<meta charset = \"utf-8\" />\r\n" +
                         "<title>###</title>\r\n" +
                         "</head>\r\n" +
                         "<body style=\"background-color:bisque;\" >\r\n" +
                         "<h1 style=\"text-align: center; \" ><strong>!!!</strong></h1>\r\n" +
                         "<h3 style=\"text-align: center; \">$$$</h3>\r\n" +
                         "<p style=\"text-align: center; \" >+++</p>\r\n" +
                         "</body>\r\n" +
                         "</html>";
            // Replacements run in the order ###, !!!, $$$, +++, so a value inserted early that
            // itself contains a later marker gets replaced too; for example a titleWin of "A+++"
            // would also receive textErr.
            string sOut = tmp.Replace("###", titleWin).Replace("!!!", titlePage).Replace("$$$", text).Replace("+++", textErr);
            return sOut;
        }
        
        /// <summary>
        /// Used when the message cannot be parsed: writes an error page with the exception text
        /// next to a copy of the input, and returns the page path so the caller still gets a
        /// non-empty result.
        /// </summary>
        private string SaveExceptionToFile(string xmlFile,string tmpDir,string errMsg)
        {
            string sRet;
            string sTemp;

            sTemp = GetHtmlTextError("Chybová správa", "Chyba", "Pri spracovaní správy došlo k chybe", errMsg);

            // The folder sits under tmpDir and is named after the input file name with its
            // extension cut by Path.ChangeExtension; it is created if missing.
            string pathFull = Path.Combine(tmpDir, Path.ChangeExtension(Path.GetFileName(xmlFile), ""));
            if ( !Directory.Exists(pathFull) )
            {
                Directory.CreateDirectory(pathFull);
            }

            sRet = Path.Combine(pathFull, "Exception.html");
            File.WriteAllText(sRet, sTemp);
            // Overwrite is allowed, so a repeated failure for the same file replaces the earlier
            // copy.
            File.Copy(xmlFile, Path.Combine(pathFull, Path.GetFileName(xmlFile)),true);
            return sRet;
        }

        /// <summary>
        /// Returns the encoding a StreamReader settles on for the file: the one indicated by a byte
        /// order mark, otherwise UTF-8.
        /// </summary>
        public System.Text.Encoding DetectEncoding(string fileName)
        {
            using (StreamReader r = new StreamReader(fileName, true)) //Autodetect => true
            {
                // The whole file is read because CurrentEncoding only reflects byte order mark
                // detection after reading has started.
                r.ReadToEnd();
                return r.CurrentEncoding;
            }
        }

        /// <summary>
        /// Maps a part's MIME type to a file extension by exact, case-sensitive match. The
        /// XML-family types all give .xml, which VytvorSuboryZPartov uses to send a part to the
        /// forms folder rather than to attachments.
        /// </summary>
        internal string GetExtensionForMime(string mime)
        {
            if (mime == "text/xml")
            {
                return ".xml";
            }
            if (mime == "application/vnd.gov.sk.xmldatacontainer+xml")
            {
                return ".xml";
            }
            if (mime == "application/xml")
            {
                return ".xml";
            }
            if (mime == "application/pdf")
            {
                return ".pdf";
            }
            if (mime == "text/plain")
            {
                return ".txt";
            }
            if (mime == "image/png")
            {
                return ".png";
            }
            if (mime == "image/tiff")
            {
                return ".tif";
            }
            if (mime == "application/vnd.etsi.asic-e+zip")
            {
                return ".asice";
            }
            if (mime == "application/x-asic")
            {
                return ".asice";
            }
            if (mime == "application/x-xades_zep")
            {
                return ".xzep";
            }
            if (mime == "application/zepx")
            {
                return ".zepx";
            }
            if (mime == "application/x-xades_zep_data_signatures")
            {
                return ".xzep";
            }
            if (mime == "application/x-zipzepf")
            {
                return ".zep";
            }
            if (mime == "application/zep")
            {
                return ".zep";
            }
            if (mime == "application/vnd.etsi.asic-s+zip")
            {
                return ".asics";
            }

            // Unknown or empty MIME types give an empty extension, so the part is saved without
            // one and lands in attachments.
            return "";
        }

        /// <summary>
        /// Returns outFile itself if no such file exists. Otherwise it appends -1, -2 and so on to
        /// the base name until a free path is found; with report.pdf and report-1.pdf present, the
        /// result is report-2.pdf.
        /// </summary>
        public string GetUniqFileName(string outFile)
        {
            string sRet = outFile;
            int i = 1;

            // The base name is taken once from the original path, so suffixes replace each other
            // instead of piling up as report-1-2.
            string curName = Path.GetFileNameWithoutExtension(outFile);
            while (File.Exists(sRet))
            {
                string sExt = Path.GetExtension(sRet);
                string sDir = Path.GetDirectoryName(sRet);
                string fileN = curName +"-"+ i.ToString();
                sRet = Path.Combine(sDir, fileN + sExt);
                i++;
            }
            return sRet;
        }

        /// <summary>
        /// Re-encodes a text file in place: the content is streamed into a temporary file in
        /// destEncoding, then the source is deleted and the temporary file is moved to its name.
        /// </summary>
        public void ConvertFileEncoding(string sourcePath, Encoding sourceEncoding, Encoding destEncoding)
        {

            // Encoding does not overload ==, so this is a reference comparison; two distinct
            // instances of the same encoding still lead to a full rewrite.
            if (sourceEncoding == destEncoding)
            {
                return;
            }

            // Create backup file path in the system temp folder
            string backupPath = null;

            try
            {
                // Get temp file path
                backupPath = Path.GetTempFileName();

                // Write the converted content to the temp file
                using (StreamReader sr = new StreamReader(sourcePath, sourceEncoding, false))
                {
                    // Start conversion
                    using (StreamWriter sw = new StreamWriter(backupPath, false, destEncoding))
                    {
                        int readLength;

                        // Chars are copied in blocks so a large file is never held in memory as a
                        // whole; ReadBlock returns 0 only at end of file.
                        char[] buffer = new char[131072]; // 128 KB buffer (adjust size as needed)
                        while ((readLength = sr.ReadBlock(buffer, 0, buffer.Length)) > 0)
                        {
                            sw.Write(buffer, 0, readLength);
                        }
                    }
                }

                // The source is replaced only after the writer has been disposed and flushed; an
                // exception before this point leaves the source untouched.
                File.Delete(sourcePath);
                // After a successful move the temporary path no longer exists, and File.Delete on
                // a missing file does nothing, so the cleanup in finally only matters when
                // something failed.
                File.Move(backupPath, sourcePath);
            }
            finally
            {
                // Remove 
                File.Delete(backupPath);
            }

        }

        public string BuildXPathFromStrings(string[] names)
        {
            StringBuilder sb = new StringBuilder();

            foreach (string name in names)
            {
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                sb.Append("//*[local-name()='" + name + "']");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Single-name form of BuildXPathFromStrings; an empty name is not skipped here and yields
        /// a step that matches no element.
        /// </summary>
        public string BuildXPathFromString(string name)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("//*[local-name()='" + name + "']");

            return sb.ToString();
        }

        /// <summary>
        /// Returns list of nodes.
        /// You can build xpath with this rule
        /// xPath = "//*[local-name()='InnerNode']" this select all node named InnerNode on any level in xml document
        /// xPath = "//CURRENT_NODE/*[local-name()='InnerNode']" this select node InneNode only one level bellow your CURRENT_NODE
        /// </summary>
        /// <param name="xPath">XPath expression</param>
        /// <returns>List of Nodes founded</returns>
        public XmlNodeList GetAllNodesFromXmlText(string xPath)
        {
            XmlNodeList found;
            // Runs on doc, so ParseOrSrXml must have loaded the message first; no match gives an
            // empty list, and a malformed expression throws.
            found = doc.SelectNodes(xPath);

            return found;
        }

        /// <summary>
        /// Path of the message being processed; set by ParseOrSrXml and used as the XSLT input by
        /// modes 0 and 2.
        /// </summary>
        public string XmlFile { get; set; }

        /// <summary>
        /// Transform XML to Text/ HTML or....
        /// </summary>
        /// <param name="xml">source XML</param>
        /// <param name="xslt">Transformation</param>
        /// <param name="output">Output file</param>
        /// <param name="xsltFromMessage">The stylesheet was taken from the message, so its include and import are not resolved</param>
        /// <returns>Returns the output file or empty string</returns>
        public string Transformuj(string xml, string xslt, string output, int convertToAnsi = 0, bool xsltFromMessage = false)
        {
            // Any failure while loading the stylesheet, reading the input or transforming is
            // caught and reported as an empty return value. A convertToAnsi of 1 re-encodes the
            // written file from UTF-8 to Encoding.Default.
            bool bOK = true;

            try
            {
                XslCompiledTransform transform = new XslCompiledTransform();

                XmlReaderSettings settings = new XmlReaderSettings
                {
                    DtdProcessing = DtdProcessing.Parse // Specify it here, not on the transform
                };
                // The reader that parses the stylesheet resolves no external resources itself;
                // include and import are handled by the resolver passed to Load.
                settings.XmlResolver = null;

                using (XmlReader reader = XmlReader.Create(xslt, settings))
                {
                    // With xsltFromMessage the Load resolver is null; otherwise an XmlUrlResolver
                    // resolves references relative to the stylesheet's location.
                    try
                    {
                        // Load the XSLT file after setting the DtdProcessing property
                        transform.Load(reader, XsltSettings.Default, xsltFromMessage ? null : new XmlUrlResolver());
                    }
                    catch (Exception ex)
                    {
                        bOK = false;
                    }
                }

                if (!bOK) { return string.Empty; }

                // The input is loaded as an XDocument and fed to the transform through its reader;
                // no XSLT arguments are passed.
                var inputDoc = XDocument.Load(xml);


                var reader2 = inputDoc.CreateReader();

                var sw = new StringWriter();
                // Output is collected as a string and then written with File.WriteAllText, which
                // uses UTF-8 without a byte order mark. This matches the source encoding given to
                // the optional re-encode below.
                transform.Transform(reader2, null, sw);

                // Save the output to a file
                File.WriteAllText(output, sw.ToString());
                if (convertToAnsi == 1)
                {
                    ConvertFileEncoding(output, Encoding.UTF8, Encoding.Default);
                }
            }
            catch (Exception e)
            {
                bOK = false;
            }
            if (!bOK) { return string.Empty; }

            // Returns the output path only when the file is present after writing.
            if (File.Exists(output)) { return output; }
            return string.Empty;
        }

        /// <summary>
        /// Writes every collected part to disk under dir. Each file name is the part's integrity
        /// description cleaned into a plain name, plus an extension from its MIME type; XML parts
        /// go to forms and the rest to attachments. Descriptions should already be unique (see
        /// OsetriNazvySuborovVPartitionsoch), because a file with the same path is overwritten.
        /// </summary>
        private void VytvorSuboryZPartov(string dir, int convertToAnsi = 0)
        {
            string strongDir = Path.Combine(dir, "forms");
            if (!Directory.Exists(strongDir))
            {
                Directory.CreateDirectory(strongDir);
            }

            string weakDir = Path.Combine(dir, "attachments");
            if (!Directory.Exists(weakDir))
            {
                Directory.CreateDirectory(weakDir);
            }

            foreach (var item in RESULT.Partitions)
            {
                string mime = item.Integrity_MimeType;
                string ext = GetExtensionForMime(mime);
                string vsSubor = item.Integrity_Description ?? string.Empty;

                // With convertToAnsi 1, the description is round-tripped through a temporary file
                // converted from UTF-8 to Encoding.Default and read back, and the temporary file
                // is then removed.
                if (convertToAnsi == 1)
                {
                    string tmpWindows1250Text = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString() + ".name");
                    File.WriteAllText(tmpWindows1250Text, vsSubor);

                    ConvertFileEncoding(tmpWindows1250Text, Encoding.UTF8, Encoding.Default);

                    vsSubor = File.ReadAllText(tmpWindows1250Text);

                    File.Delete(tmpWindows1250Text);
                }
                
                //musim pripravit nazov na rozumny subor
                vsSubor = vsSubor.Replace('/', '-');
                // Cleaning example: "Plan/A.v2.pdf" becomes "Plan-A.v2.pdf". ChangeExtension then
                // drops the last extension, leaving "Plan-A.v2.", and removing the dots gives
                // "Plan-Av2".
                if (vsSubor.Contains('.'))
                {
                    vsSubor = Path.ChangeExtension(vsSubor, "");
                }
                vsSubor = vsSubor.Replace(".", "");

                // Every character invalid in a file name or path is removed, one character at a
                // time.
                string strInvalidFileNames = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                for (int ch = 0; ch < strInvalidFileNames.Length; ch++)
                {
                    char c = strInvalidFileNames[ch];
                    vsSubor = vsSubor.Replace(c.ToString(), "");
                }
                //byt URLovka kvoli Native poslanym spravam ktore maju setky znakov
                if (vsSubor.Length < 5)
                {
                    // Names shorter than five characters after cleaning, including empty ones,
                    // fall back to the part's PartId, which is used without cleaning; for example
                    // "a.pdf" cleans to "a" and is replaced.
                    vsSubor = item.PartId;
                }
                vsSubor = vsSubor + ext;
                // XML parts of every mapped MIME type go to forms; everything else, including
                // parts with no extension, goes to attachments.
                if (ext.ToLower() == ".xml")
                {

                    //pre formaty xml (je ich viac typov) ulozim zdroje do formy
                    vsSubor = Path.Combine(strongDir, vsSubor);
                }
                else
                {
                    vsSubor = Path.Combine(weakDir, vsSubor);
                }
                // The final path is stored on the part so later code can find the written file.
                item.OkFileName = vsSubor;


                // Data holds Base64 text. An empty value writes an empty file, and invalid Base64
                // throws FormatException out of this method, leaving earlier parts already
                // written.
                byte[] data = Convert.FromBase64String(item.Data);


                File.WriteAllBytes(item.OkFileName, data);
            }

        }

        /// <summary>
        /// Reads the header from the single MessageInfo element and creates the output folder
        /// outDir/&lt;input name without extension&gt; with forms and attachments subfolders. It
        /// then hands the single Body element to the multipart, text-transform and fallback
        /// handlers, in that order. Returns the folder path, or an empty string when MessageInfo is
        /// missing or appears more than once, in which case nothing is created.
        /// </summary>
        private string GetInfos(string xmlFile, string outDir, string xsltFile, string dataXPath, string xslXPath, int howToTransform, int ansiHtml)
        {
            string sRet = string.Empty;

            string[] rNames = { "MessageInfo" };
            string searchString = BuildXPathFromStrings(rNames);

            XmlNodeList found = GetAllNodesFromXmlText(searchString);
            if (found != null)
            {
                if (found.Count == 1)
                {
                    XmlNode nMessageInfo = found.Item(0);
                    if (nMessageInfo != null)
                    {
                        if (nMessageInfo.LocalName == "MessageInfo")
                        {
                            XmlElement xmlElement = nMessageInfo["Class"];
                            if (xmlElement != null) { RESULT.Class = xmlElement.InnerText; }

                            XmlElement xmlElement2 = nMessageInfo["MessageID"];
                            // Only the last path segment of MessageID is kept, since it is used in
                            // output file names; "a/b/123" becomes "123".
                            if (xmlElement2 != null) { RESULT.MessageID = Path.GetFileName(xmlElement2.InnerText); }

                            XmlElement xmlElement3 = nMessageInfo["CorrelationID"];
                            if (xmlElement3 != null) { RESULT.CorrelationID = xmlElement3.InnerText; }

                            XmlElement xmlElement4 = nMessageInfo["BusinessID"];
                            if (xmlElement4 != null) { RESULT.BusinessID = xmlElement4.InnerText; }
                        }
                    }

                    string xmlName = Path.GetFileNameWithoutExtension(xmlFile);
                    string fullPath = Path.Combine(outDir, xmlName);
                    sRet = fullPath;
                    if (!Directory.Exists(fullPath))
                    {
                        Directory.CreateDirectory(fullPath);
                    }
                    // CreateDirectory returns without error when the folder already exists.
                    Directory.CreateDirectory(Path.Combine(fullPath, "forms"));
                    Directory.CreateDirectory(Path.Combine(fullPath, "attachments"));


                    string[] arguments = { "Body" };
                    string searchMultiPartDoc = BuildXPathFromStrings(arguments);
                    XmlNodeList foundBodyList = GetAllNodesFromXmlText(searchMultiPartDoc);
                    // Both flags are reset before the handlers run; each handler sets its flag
                    // again when it recognises its type.
                    RESULT.IsMutipartMessage = false;
                    RESULT.IsTextTransformDocument = false;
                    if (foundBodyList != null)
                    {
                        // Exactly one Body anywhere in the message is required; otherwise no
                        // handler runs, but the folder path is still returned.
                        if (foundBodyList.Count == 1)
                        {
                            XmlNode nBody = foundBodyList.Item(0);
                            // A multipart message has its part names de-duplicated before the
                            // files are written. In mode 0 the external stylesheet is also applied
                            // to the whole message, and that outcome does not change the return
                            // value.
                            if (SpracujMultiPart(nBody,ansiHtml))
                            {
                                OsetriNazvySuborovVPartitionsoch();
                                VytvorSuboryZPartov(fullPath, ansiHtml);
                                if (howToTransform == 0)
                                {
                                    SpracujInyTypSpravy_0(fullPath, xsltFile, ansiHtml);
                                }
                                return sRet;
                            }

                            // A text-transform document counts as handled even when its
                            // transformation fails. Only messages matching neither type reach the
                            // mode dispatcher, whose result is likewise ignored.
                            if (SpracujTextTransform(nBody, fullPath, xsltFile, howToTransform, ansiHtml))
                            {
                                return sRet;
                            }

                            //ak sa nepodarilo spracovat multipart,tak mozno je to jeden z niekolkych typov
                            SpracujInyTypSpravy(nBody, fullPath, xmlFile, outDir, xsltFile, dataXPath, xslXPath, howToTransform, ansiHtml);
                            return sRet;
                        }
                    }
                }
            }
            return sRet;
        }

        /// <summary>
        /// Dispatches on howToTransform for Bodies that are neither multipart nor text-transform.
        /// Mode 0 applies the external xsltFile to the whole message, 2 applies a stylesheet found
        /// in the message by xslXPath, 3 applies xsltFile to data found by dataXPath, and 4 takes
        /// both data and stylesheet from the message.
        /// </summary>
        private bool SpracujInyTypSpravy(XmlNode nBody,string outDir,string xmlFile,string tmpDir,string xsltFile,string dataXPath,string xslXPath,int howToTransform,int asUtf8)
        {
            if (howToTransform == 0)
            {
                return SpracujInyTypSpravy_0(outDir, xsltFile, asUtf8);
            }
            // Mode 1 has meaning only for text-transform documents, so here it reports nothing
            // done.
            if (howToTransform == 1)
            {
                return false;

            }
            if (howToTransform == 2)
            {
                return SpracujInyTypSpravy_2(outDir, xslXPath, asUtf8);
            }
            if (howToTransform == 3)
            {
                return SpracujInyTypSpravy3(outDir, xsltFile, dataXPath, asUtf8);
            }
            if (howToTransform == 4)
            {
                return SpracujInyTypSpravy4(outDir, xmlFile, dataXPath, xslXPath, asUtf8);
            }

            // Any other mode value does nothing.
            return false;
        }

        //Main method for Transformation Xml ->Txt/Xml/HTML......
        public string ParseOrSrXml(string xmlFile, string outDir,string xsltFile,string dataXPath, string xslXPath,int howToTransform,int convertToAnsi)
        {
            // With convertToAnsi 1, the caller's input file is rewritten in place. It is first
            // re-encoded to Encoding.Default, then those bytes are decoded with Encoding.Default
            // and written back by File.WriteAllText as UTF-8.
            if (convertToAnsi == 1)
            {
                ConvertFileEncoding(xmlFile, Encoding.UTF8, Encoding.Default);
                var isoBytes = File.ReadAllBytes(xmlFile);
                var utfText = Encoding.Default.GetString(isoBytes);
                File.WriteAllText(xmlFile, utfText);
            }

            XmlFile = xmlFile;
            bool isOk = true;
            string errMsg = string.Empty;
            // External resources, such as a DTD referenced by the message, are not fetched while
            // loading.
            doc.XmlResolver = null;
            try
            {
                doc.Load(XmlFile);
            }
            catch (Exception e)
            {
                errMsg = e.Message;
                isOk = false;
            }

            if (!isOk)
            {
                // A parse failure produces the error page, and its path is returned instead of the
                // output folder.
                return SaveExceptionToFile(xmlFile, outDir, errMsg);
            }

            rootElement = doc.DocumentElement;

            // The envelope version must be the root's first child. An empty value, 1.0, 2.0 or 3.0
            // maps to 0, 10, 20 or 30; anything else leaves version at -1.
            versionNode = rootElement.FirstChild;
            if (versionNode.LocalName == "EnvelopeVersion")
            {
                if (versionNode.InnerText.Trim() == string.Empty)
                {
                    version = 0;
                }
                if (versionNode.InnerText.Trim() == "1.0")
                {
                    version = 10;
                }
                if (versionNode.InnerText.Trim() == "2.0")
                {
                    version = 20;
                }
                if (versionNode.InnerText.Trim() == "3.0")
                {
                    version = 30;
                }
            }
            // Unrecognised versions and version 3.0 both stop with an empty result, after loading
            // but before any folder is created.
            if (version == -1)
            {

                return string.Empty;
            }
            if (version == 30)
            {

                return string.Empty;
            }

            

            // The ansi flag is passed as 0 here, so files written below this point are not
            // re-encoded on this path.
            string FullPath = GetInfos(xmlFile, outDir, xsltFile, dataXPath, xslXPath, howToTransform,0);
            // The original message is copied into its output folder as <MessageID>.xml,
            // overwriting an earlier copy; if MessageInfo had no MessageID, the copy is named just
            // .xml.
            if (FullPath != string.Empty) { File.Copy(XmlFile, Path.Combine(FullPath, RESULT.MessageID+".xml"), true); }

            return FullPath;
        }

        /// <summary>
        /// Recognises a Body whose direct child is MultiPartDocument and turns each child of its
        /// Parts element into a Part in RESULT.Partitions, joined to its IntegrityEnvelope entry by
        /// PartId. Returns true as soon as MultiPartDocument is present, even when Parts is missing
        /// or empty.
        /// </summary>
        private bool SpracujMultiPart(XmlNode nBody,int ansiHtml)
        {
            bool sRet = false;
            // The indexer returns the first child element with that exact qualified name, so only
            // a direct, unprefixed child matches.
            XmlNode nMultiPartDoc = nBody["MultiPartDocument"];
            if (nMultiPartDoc != null)
            {
                RESULT.IsMutipartMessage = true;
                sRet = true;
                // These expressions start with //, which searches from the document root rather
                // than below nMultiPartDoc, so the first Parts and IntegrityEnvelope in the whole
                // message are taken.
                XmlNode nPartitions = nMultiPartDoc.SelectSingleNode(BuildXPathFromString("Parts"));
                XmlNode nIntegrityEnvelope = nMultiPartDoc.SelectSingleNode(BuildXPathFromString("IntegrityEnvelope"));
                if (nPartitions == null) { return sRet; }
                foreach (XmlNode nPart in nPartitions.ChildNodes)
                {
                    if (nPart != null)
                    {
                        // Missing child elements leave the matching field as an empty string, and
                        // IsSigned is true only for text that lowercases to "true". A non-element
                        // child such as a comment still produces a Part with all fields empty.
                        Part p = new Part();

                        XmlElement xmlElement = nPart["Class"];
                        if (xmlElement != null) { p.Class = xmlElement.InnerText; }
                        else { p.Class = string.Empty; }

                        XmlElement xmlElementIsSigned = nPart["IsSigned"];
                        if (xmlElementIsSigned != null) { p.IsSigned = xmlElementIsSigned.InnerText.ToLower() == "true"; }
                        else { p.IsSigned = false; }

                        XmlElement xmlElementPartId = nPart["PartId"];
                        if (xmlElementPartId != null) { p.PartId = xmlElementPartId.InnerText; }
                        else { p.PartId = string.Empty; }

                        XmlElement xmlElementReferenceAddress = nPart["ReferenceAddress"];
                        if (xmlElementReferenceAddress != null) { p.ReferenceAddress = xmlElementReferenceAddress.InnerText; }
                        else { p.ReferenceAddress = string.Empty; }

                        XmlElement xmlElementData = nPart["Data"];
                        if (xmlElementData != null) { p.Data = xmlElementData.InnerText; }
                        else { p.Data = string.Empty; }


                        // Every IntegrityEnvelope child with the same PartId overwrites the
                        // integrity fields, so the last match wins; without a match,
                        // Integrity_Description and Integrity_MimeType stay null.
                        if (p.PartId != string.Empty && nIntegrityEnvelope != null)
                        {
                            foreach (XmlNode nIntegrity in nIntegrityEnvelope.ChildNodes)
                            {
                                XmlElement xmlElementPartIdIntegrity = nIntegrity["PartId"];
                                if (xmlElementPartIdIntegrity != null && p.PartId == xmlElementPartIdIntegrity.InnerText)
                                {
                                    p.Integrity_PartId = xmlElementPartIdIntegrity.InnerText;

                                    XmlElement xmlElementDescription = nIntegrity["Description"];
                                    if (xmlElementDescription != null) { p.Integrity_Description = xmlElementDescription.InnerText; }
                                    else { p.Integrity_Description = string.Empty; }

                                    XmlElement xmlElementHashCode = nIntegrity["HashCode"];
                                    if (xmlElementHashCode != null) { p.Integrity_HashCode = xmlElementHashCode.InnerText; }
                                    else { p.Integrity_HashCode = string.Empty; }

                                    XmlElement xmlElementMIMEType = nIntegrity["MIMEType"];
                                    if (xmlElementMIMEType != null) { p.Integrity_MimeType = xmlElementMIMEType.InnerText; }
                                    else { p.Integrity_MimeType = string.Empty; }
                                }
                            }
                        }

                        // Parts are appended, so Partitions keeps document order.
                        RESULT.Partitions.Add(p);
                    }
                }
            }
            return sRet;
        }

        // Subory v partitionoch musia mat unikatne nazvy
        private void OsetriNazvySuborovVPartitionsoch()
        {
            // vytiahnem z partitions tie ktorych nazvy su rovnake
            var duplicates = RESULT.Partitions
            .GroupBy(s => s.Integrity_Description)
            .Where(g => g.Count() > 1)
            .Select(g => g)
            .ToList();

            // Each group of parts sharing a description is numbered 1, 2, and so on in list order,
            // with the number inserted before the last dot. Two "form.xml" parts become
            // "form-1.xml" and "form-2.xml"; two "readme" parts become "readme-1" and "readme-2".
            if (duplicates.Count() > 0)
            {
                foreach (var item in duplicates)
                {
                    var rows = RESULT.Partitions.Where(s => s.Integrity_Description == item.Key).Select(g => g).ToList();
                    int id =0;
                    foreach (var row in rows)
                    {
                        id = id + 1;
                        // A dot at position 0 counts as no extension, so ".cfg" becomes ".cfg-1".
                        // Parts without a description are grouped together too and become "-1",
                        // "-2" and so on, since concatenating null gives an empty string.
                        int dot = row.Integrity_Description == null ? -1 : row.Integrity_Description.LastIndexOf('.');
                        if (dot > 0)
                        {
                            row.Integrity_Description = row.Integrity_Description.Insert(dot, "-" + id.ToString());
                        }
                        else
                        {
                            row.Integrity_Description = row.Integrity_Description + "-" + id.ToString();
                        }
                    } 
                }
            }
}


        /// <summary>
        /// Mode 3 requires a non-empty dataXPath matching exactly one node, plus an existing
        /// xsltFile. The node's inner XML is written to transformTemp/&lt;MessageID&gt;-data.xml
        /// and transformed into &lt;MessageID&gt;.html; the method returns whether that HTML file
        /// exists afterwards.
        /// </summary>
        private bool SpracujInyTypSpravy3(string outDir, string xsltFile, string dataXPath,int asUtf8)
        {
            string sData = string.Empty;


            if (dataXPath != string.Empty)
            {
                XmlNodeList foundBody = GetAllNodesFromXmlText(dataXPath);
                if (foundBody != null)
                {
                    if (foundBody.Count == 1)
                    {
                        XmlNode nBody = foundBody.Item(0);
                        if (nBody != null)
                        {
                            sData = nBody.InnerXml;
                        }
                    }
                    else { return false; }
                }
                else { return false; }

                if (!File.Exists(xsltFile)) { return false; }
            

                var tmpDir = Path.Combine(outDir, "transformTemp");
                Directory.CreateDirectory(tmpDir);

                var fileNameXML = string.Empty;
                var fileNameXSLT = string.Empty;

                // A matched node with empty inner XML writes no data file, so the check below
                // returns false.
                if (sData != string.Empty)
                {
                    fileNameXML = Path.Combine(tmpDir, RESULT.MessageID + "-data.xml");
                    File.WriteAllText(fileNameXML, sData);
                }

                if (!File.Exists(fileNameXML))
                {
                    return false;
                }
                fileNameXSLT = xsltFile;

                if ( File.Exists(fileNameXML) && File.Exists(fileNameXSLT) )
                {
                    string fileNameHTML = Path.Combine(outDir, RESULT.MessageID + ".html");
                    fileNameHTML = Transformuj(fileNameXML, fileNameXSLT, fileNameHTML, asUtf8);
                    return File.Exists(fileNameHTML);
                }

                return false; 
            }
            return false;
        }

        /// <summary>
        /// Mode 4 takes both the data and the stylesheet from the message, each by an XPath that
        /// must match exactly one node. Their inner XML goes to transformTemp as
        /// &lt;MessageID&gt;-data.xml and &lt;MessageID&gt;.xslt.
        /// </summary>
        private bool SpracujInyTypSpravy4(string outDir, string xmlFile, string dataXPath, string xslXPath,int asUtf8)
        {
            string sData = string.Empty;
            string sXSLT = string.Empty;


            if (dataXPath != string.Empty)
            {
                XmlNodeList foundBody = GetAllNodesFromXmlText(dataXPath);
                if (foundBody != null)
                {
                    if (foundBody.Count == 1)
                    {
                        XmlNode nBody = foundBody.Item(0);
                        if (nBody != null)
                        {
                            sData = nBody.InnerXml;
                        }
                        else { return false; }
                    }
                    else { return false;  }
                }
                else { return false; }
            }
            else{ return false; }

            // If xslXPath matches zero or several nodes, no stylesheet file is written and the
            // method ends with false below.
            if (xslXPath != string.Empty)
            {
                XmlNodeList foundBodyXSLT = GetAllNodesFromXmlText(xslXPath);
                if (foundBodyXSLT != null)
                {
                    if (foundBodyXSLT.Count == 1)
                    {
                        XmlNode nBody = foundBodyXSLT.Item(0);
                        if (nBody != null)
                        {
                            sXSLT = nBody.InnerXml;
                        }
                        else { return false; }
                    }
                }
            }
            else { return false; }

            {


                var tmpDir = Path.Combine(outDir, "transformTemp");
                Directory.CreateDirectory(tmpDir);

                var fileNameXML = string.Empty;
                var fileNameXSLT = string.Empty;

                if (sData != string.Empty)
                {
                    fileNameXML = Path.Combine(tmpDir, RESULT.MessageID + "-data.xml");
                    File.WriteAllText(fileNameXML, sData);
                }
                if (sXSLT != string.Empty)
                {
                    fileNameXSLT = Path.Combine(tmpDir, RESULT.MessageID + ".xslt");
                    File.WriteAllText(fileNameXSLT, sXSLT);
                }

                if (File.Exists(fileNameXML) && File.Exists(fileNameXSLT))
                {
                    string fileNameHTML = Path.Combine(outDir, RESULT.MessageID + ".html");
                    // Passing true makes Transformuj load this stylesheet without a resolver;
                    // success is judged by the HTML file existing.
                    fileNameHTML = Transformuj(fileNameXML, fileNameXSLT, fileNameHTML, asUtf8, true);
                    return File.Exists(fileNameHTML);
                }
                return false;
            }
        }

        /// <summary>
        /// Mode 0 applies the external xsltFile to the whole loaded message file, writing
        /// &lt;MessageID&gt;.html in outDir. Returns false only when xsltFile does not exist;
        /// otherwise it returns true whatever the transformation produced.
        /// </summary>
        private bool SpracujInyTypSpravy_0(string outDir, string xsltFile, int asUtf8 = 0)
        {
            if (!File.Exists(xsltFile))
            {
                //nemam trasnformacny subor
                return false;
            }

            string fileNameXML = string.Empty;
            string fileNameXSLT = string.Empty;

            fileNameXML = XmlFile;
            fileNameXSLT = xsltFile;

            if (File.Exists(fileNameXML) && File.Exists(fileNameXSLT))
            {
                string fileNameHTML = Path.Combine(outDir, RESULT.MessageID + ".html");
                fileNameHTML = Transformuj(fileNameXML, fileNameXSLT, fileNameHTML, asUtf8);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Mode 2 takes the stylesheet from the single node matched by xslXPath, writes its inner
        /// XML to transformTemp/&lt;MessageID&gt;.xslt and applies it to the whole message file.
        /// Returns true once both files exist, without checking the transformation result.
        /// </summary>
        private bool SpracujInyTypSpravy_2(string outDir, string xslXPath, int asUtf8 = 0)
        {
            string sXSLT = string.Empty;

            XmlNodeList foundBodyXSLT = GetAllNodesFromXmlText(xslXPath);
            if (foundBodyXSLT != null)
            {
                if (foundBodyXSLT.Count == 1)
                {
                    XmlNode nBody = foundBodyXSLT.Item(0);
                    if (nBody != null)
                    {
                        sXSLT = nBody.InnerXml;
                    }
                    else { return false; }
                }
                else { return false; }
            }
            else { return false; }

            string fileNameXML = string.Empty;
            string fileNameXSLT = string.Empty;

            fileNameXML = XmlFile;

            string tmpDir = Path.Combine(outDir, "transformTemp");
            Directory.CreateDirectory(tmpDir);

            if (sXSLT != string.Empty)
            {
                fileNameXSLT = Path.Combine(tmpDir, RESULT.MessageID + ".xslt");
                File.WriteAllText(fileNameXSLT, sXSLT);
            }

            if (File.Exists(fileNameXML) && File.Exists(fileNameXSLT))
            {
                string fileNameHTML = Path.Combine(outDir, RESULT.MessageID + ".html");
                fileNameHTML = Transformuj(fileNameXML, fileNameXSLT, fileNameHTML, asUtf8, true);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Recognises a Body with a TextTransformDocument child and transforms its Data element
        /// into &lt;MessageID&gt;.html. In mode 0 the stylesheet is the document's own
        /// Transformation element, written to transformTemp; in mode 1 it is the external xsltFile.
        /// Any other mode, or a missing Transformation, leaves the stylesheet path empty, so
        /// Transformuj returns an empty string.
        /// </summary>
        private bool SpracujTextTransform(XmlNode nBody, string outDir, string xsltFile, int howToTransform, int ansiHtml = 0)
        {
            string sData = string.Empty;

            bool sRet = false;

            XmlNode ntextTT = nBody["TextTransformDocument"];
            if (ntextTT == null)
            {
                RESULT.IsTextTransformDocument = false;
                return false;
            }
            RESULT.IsTextTransformDocument = true;

            sRet = true;// true ak som rozpoznal typ spravy - netestujem transformaciu.

            XmlNode nSubject = nBody["Subject"];
            if (nSubject != null)
            {
                string vsSubor = nSubject.InnerText;

                //musim pripravit nazov na rozumny subor
                vsSubor = vsSubor.Replace('/', '-');
                if (vsSubor.Contains('.'))
                {
                    vsSubor = Path.ChangeExtension(vsSubor, "");
                }
                vsSubor = vsSubor.Replace(".", "");

                string strInvalidFileNames = new string(Path.GetInvalidFileNameChars()) + new string(Path.GetInvalidPathChars());
                for (int ch = 0; ch < strInvalidFileNames.Length; ch++)
                {
                    char c = strInvalidFileNames[ch];
                    vsSubor = vsSubor.Replace(c.ToString(), "");
                }
                //byt URLovka kvoli Native poslanym spravam ktore maju setky znakov
                if (vsSubor.Length < 5)
                {
                    vsSubor = Path.GetFileNameWithoutExtension(XmlFile);
                }
            }

            if (ntextTT != null)
            {

                var tmpDir = Path.Combine(outDir, "transformTemp");
                Directory.CreateDirectory(tmpDir);

                // Without a Data element nothing is written, yet the method still reports the
                // document as recognised.
                XmlElement xmlElement = ntextTT["Data"];
                if (xmlElement != null)
                {
                    sData = xmlElement.InnerXml;


                    // Data and stylesheet use the same transformTemp names as the other modes, so
                    // they replace files left by an earlier run with the same message ID.
                    string tt = Path.Combine(tmpDir, RESULT.MessageID + "-data.xml");
                    File.WriteAllText(tt, sData);

                    string tsXSLT = string.Empty;
                    if (howToTransform == 0)
                    {
                        XmlNode xmlElement2 = ntextTT["Transformation"];
                        if (xmlElement2 != null)
                        {
                            sData = xmlElement2.InnerXml;

                            tsXSLT = Path.Combine(tmpDir, RESULT.MessageID + ".xslt");
                            File.WriteAllText(tsXSLT, sData);
                        }
                    }
                    if (howToTransform == 1)
                    {
                        tsXSLT = xsltFile;
                    }
                    var txtFile = Path.Combine(outDir, RESULT.MessageID + ".html");
                    // Only the embedded stylesheet of mode 0 is loaded without a resolver.
                    txtFile = Transformuj(tt, tsXSLT, txtFile, ansiHtml, howToTransform == 0);
                }
            }

            return sRet;
        }
    }

    /// <summary>
    /// One part of a multipart message. Class, PartId, IsSigned, ReferenceAddress and Data (Base64
    /// text) come from the part element, the Integrity_ fields come from its IntegrityEnvelope
    /// entry, and OkFileName is the path the part was written to.
    /// </summary>
    public class Part
    {
        public string Class { get; set; }
        public string PartId { get; set; }
        public string Description { get; set; }

        public bool IsSigned { get; set; }
        public string ReferenceAddress { get; set; }
        public string Data { get; set; }
        public string Integrity_PartId { get; set; }
        public string Integrity_Description { get; set; }
        public string Integrity_HashCode { get; set; }
        public string Integrity_MimeType { get; set; }
        public string OkFileName { get; set; }
    }

    /// <summary>
    /// Result kept on SkTalk2.RESULT: header values from MessageInfo, flags telling which Body type
    /// was recognised, and the parsed parts.
    /// </summary>
    public class TSkTalk2Info
    {
        public string Class;
        public string MessageID;
        public string CorrelationID;
        public string BusinessID;

        public bool IsMutipartMessage;
        public bool IsTextTransformDocument;
        public string HtmlText;
        public List<Part> Partitions;

        public TSkTalk2Info()
        {
            // Partitions is created here so the handlers can append without a null check.
            Partitions = new List<Part>();
        }
    }
}
