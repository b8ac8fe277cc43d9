/*
 * Exposes one COM-visible class whose methods are independent entry points over file paths. Each
 * method either forwards to a helper (SkTalk2, TranfClass, XmlReaderClass, DeliClass,
 * ConvertClass) or re-encodes or rewrites files directly. The class holds no fields, so calls
 * share no state and may come in any order. Most methods return a file path on success and an
 * empty string on failure.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;


namespace OnSignClass
{
    [ComVisibleAttribute(true)]
    public class SgnClass
    {
        /// <summary>
        /// A new SkTalk2 instance is created on every call, and all arguments are passed through
        /// unchanged.
        /// </summary>
        public string ParseSkTalk2(string xmlFile, string outDir, string xsltFile, string dataXPath, string xslXPath, int howToTransform, int convertToAnsi)
        {
            OnSignClass.SkTalk2Msg.SkTalk2 sk = new OnSignClass.SkTalk2Msg.SkTalk2();
            return sk.ParseOrSrXml(xmlFile, outDir, xsltFile, dataXPath, xslXPath, howToTransform, convertToAnsi);
        }

        public string OsetriANSI(string xmlFileName)
        {

            string ret = string.Empty;
            // Any exception is swallowed, and ret stays empty. Callers must therefore treat an
            // empty result as failure. The file may already be partly rewritten at that point.
            try
            {
                OnSignClass.SkTalk2Msg.SkTalk2 sk = new OnSignClass.SkTalk2Msg.SkTalk2();
                // The file is first converted from UTF-8 to the system ANSI code page, read back
                // with that code page and rewritten as UTF-8 by WriteAllText without an encoding,
                // so only characters the code page lacks are lost.
                sk.ConvertFileEncoding(xmlFileName, Encoding.UTF8, Encoding.Default);
                byte[] data = System.IO.File.ReadAllBytes(xmlFileName);
                string strTxt = Encoding.Default.GetString(data);
                System.IO.File.WriteAllText(xmlFileName, strTxt);

                // On success the input path is returned, because the file is rewritten in place.
                ret = xmlFileName;
            }
            catch { }
            return ret;
        }

        public string TransformXml(string xmlFile, string xsltFile, string htmlFile)
        {
            return TranfClass.Transformuj(xmlFile, xsltFile, htmlFile);
        }
        public string Base64StringToFile(string ansi, string fileName)
        {
            return ConvertClass.AnsiBase64ToBinaryFile(ansi, fileName);
        }


        public string GetFileEncoding(string fileName)
        {
            return ConvertClass.GetFileEncoding(fileName);
        }

        public string ConvertAnsiToUtf8(string ansiFile, string utfFile)
        {
            return ConvertClass.ConvertFromAnsiToUtf8(ansiFile, utfFile);
        }

        /// <summary>
        /// The file is read and written with code page 1250, so bytes outside the replaced text
        /// come back out unchanged. string.Replace swaps every occurrence, for example "a;b;c" with
        /// ";" to "," gives "a,b,c". An empty or null toRepl throws, and the file is left
        /// untouched.
        /// </summary>
        public void ReplaceCharsInString1250(string csvFile, string toRepl, string repl)
        {
            string input = System.IO.File.ReadAllText(csvFile, Encoding.GetEncoding(1250));
            input = input.Replace(toRepl, repl);
            System.IO.File.WriteAllText(csvFile, input, Encoding.GetEncoding(1250));
        }

        /// <summary>
        /// Characters that code page 1250 cannot represent are written as the encoder's replacement
        /// character. ansiFile is overwritten if it exists.
        /// </summary>
        public void ConvertUTFFileToAnsi1250(string utfFile, string ansiFile)
        {
            string input = System.IO.File.ReadAllText(utfFile, Encoding.UTF8);
            System.IO.File.WriteAllText(ansiFile, input, Encoding.GetEncoding(1250));
        }

        
        public string FromBase64(string base64)
        {
            return TranfClass.FromBase64(base64); 
        }

        public string GetObject(string saveDir, string xZepFile, string pass)
        {
            return XmlReaderClass.SaveSignObjectToFile(saveDir, xZepFile, pass);
        }

        public string GetCertObject(string saveDir, string xZepFile, string pass)
        {
            return XmlReaderClass.GetCertData(saveDir, xZepFile, pass);
        }
        public int ViewCert(string xZepFile, int hnd, string pass)
        {
            return XmlReaderClass.ViewCertificate(xZepFile, hnd, pass);
        }
        


        public string Encrypt(string inString, string pass)
        {
            return XmlReaderClass.EncryptStringI(inString, pass);
        }

        public string ExtractInfoFromDelivery(string deliveryFile)
        {
            return DeliClass.GetInfoFromDelivery(deliveryFile);
        }

        public string GetUtf8(string skTalkFile, string xsltFile, string htmlFile)
        {
            
            return TranfClass.TransformFormFromSkTalk(skTalkFile, xsltFile, htmlFile);
        }

        

        /// <summary>
        /// Both files are loaded as text, and their contents rather than their paths go to
        /// TransformMsg. ReadAllText honours a byte order mark and otherwise reads UTF-8.
        /// </summary>
        public string GetUtf8F(string xmlFile, string xsltFile, string htmlFile)
        {
            string xmlData = System.IO.File.ReadAllText(xmlFile);
            string xslData = System.IO.File.ReadAllText(xsltFile);


            return TranfClass.TransformMsg(xmlData, xslData, htmlFile);
        }
        


        public string GetZepFromDelivery(string deliName, string zepFile)
        {
            return DeliClass.SaveXZepObjectFromSkTalk(deliName, zepFile);
        }

        /// <summary>
        /// The ZEP file is read whole as text, and only the extracted XML form is written out.
        /// </summary>
        public string GetFormularFromZep(string zepFile, string xmlFile)
        {
            string retMsg = DeliClass.GetXmlFormFromXZepDelivery(System.IO.File.ReadAllText(zepFile));

            // An empty result from DeliClass means no form was found, so no file is created in
            // that case.
            if (retMsg != string.Empty)
            {
                System.IO.File.WriteAllText(xmlFile, retMsg);
                // The existence check confirms the write. xmlFile is saved as UTF-8 without a byte
                // order mark.
                if (System.IO.File.Exists(xmlFile)) return xmlFile; else return string.Empty;
            }
            else
            {
                return string.Empty;
            }
        }

    }
}
