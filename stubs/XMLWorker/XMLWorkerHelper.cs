// Stand-in for iTextSharp.tool.xml.XMLWorkerHelper (itextsharp.xmlworker, not served for the iText port).
// Written from the project's one call: XMLWorkerHelper.GetInstance().ParseXHtml(PdfWriter, Document, TextReader)
// (ContingentLiability.cs). It hands the HTML to the port's own HtmlWorker and adds each element it
// yields to the document; HtmlWorker supports less CSS than XMLWorker did.
using System.IO;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;

namespace iTextSharp.tool.xml
{
    public class XMLWorkerHelper
    {
        private static readonly XMLWorkerHelper Instance = new XMLWorkerHelper();

        public static XMLWorkerHelper GetInstance()
        {
            return Instance;
        }

        public void ParseXHtml(PdfWriter writer, Document doc, TextReader inp)
        {
            foreach (IElement element in HtmlWorker.ParseToList(inp, new StyleSheet()))
            {
                doc.Add(element);
            }
        }
    }
}
