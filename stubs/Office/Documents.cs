// Stand-in for Word's and Excel's application and document objects: one document, kept as the
// bytes of its file; exporting writes a small PDF that names the document (no rendering).
using System;
using System.IO;
using System.Text;

namespace Office
{
    public class OfficeDocument
    {
        private byte[] content;

        /// <param name="file">An existing file, or null for a new document never saved.</param>
        public OfficeDocument(string file, string newName)
        {
            FullName = file == null ? newName : System.IO.Path.GetFullPath(file);
            content = file == null ? new byte[0] : File.ReadAllBytes(file);
        }

        public string FullName { get; private set; }

        /// <summary>
        /// Empty while the document has never been saved.
        /// </summary>
        public string Path
        {
            get { return System.IO.Path.IsPathRooted(FullName) ? System.IO.Path.GetDirectoryName(FullName) : ""; }
        }

        public void SaveAs(object fileName)
        {
            if (fileName is string && (string)fileName != "") FullName = System.IO.Path.GetFullPath((string)fileName);
            if (Path == "") throw new InvalidOperationException("The document has no file name yet.");
            File.WriteAllBytes(FullName, content);
        }

        public void Export(string pdfFile)
        {
            string text = "(" + System.IO.Path.GetFileName(FullName).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj";
            string stream = "BT /F1 18 Tf 72 720 Td " + text + " ET";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 612 792] /Contents 4 0 R /Resources << /Font << /F1 5 0 R >> >> >>",
                "<< /Length " + stream.Length + " >>\nstream\n" + stream + "\nendstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>"
            };
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new int[objects.Length];
            for (int i = 0; i < objects.Length; i++)
            {
                offsets[i] = pdf.Length;
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets) pdf.Append(offset.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            File.WriteAllText(pdfFile, pdf.ToString(), Encoding.ASCII);
        }
    }

    public class WordDocument : OfficeDocument
    {
        public WordDocument(string file) : base(file, "Document1") { }

        public void SaveAs2(object fileName)
        {
            SaveAs(fileName);
        }

        public void ExportAsFixedFormat(object outputFileName)
        {
            // Only the output file name is used; the format, range and other arguments Word
            // honours are dropped.
            Export((string)outputFileName);
        }
    }

    public class Workbook : OfficeDocument
    {
        public Workbook(string file) : base(file, "Book1") { }

        public void Save()
        {
            // A workbook never saved throws here, since SaveAs(null) keeps the folderless name
            // Book1; Excel instead saves it under its name in the current folder.
            SaveAs(null);
        }

        public void ExportAsFixedFormat(object type, object fileName)
        {
            // The type argument is ignored, so a PDF is written even where Excel would write XPS.
            Export((string)fileName);
        }
    }

    /// <summary>
    /// Word's application object for one document.
    /// </summary>
    public class WordApplication
    {
        public WordApplication(string file)
        {
            Document = new WordDocument(file);
            ActiveDocument = Interop.Implement("Microsoft.Office.Interop.Word.Document", Document);
        }

        public WordDocument Document { get; }
        public object ActiveDocument { get; }
    }

    /// <summary>
    /// Excel's application object for one workbook.
    /// </summary>
    public class ExcelApplication
    {
        public ExcelApplication(string file)
        {
            Document = new Workbook(file);
            ActiveWorkbook = Interop.Implement("Microsoft.Office.Interop.Excel.Workbook", Document);
        }

        public Workbook Document { get; }
        public object ActiveWorkbook { get; }

        public string _Default
        {
            get { return "Microsoft Excel"; }
        }
    }
}
