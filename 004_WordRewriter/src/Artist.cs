/*
 * Implements the IPPTArtist insertion callbacks against the active Word selection. Plain text
 * replaces the selection, HTML is inserted through a temporary file, and OpenWord opens a file
 * through the application's Documents collection. Every implemented member reaches Word through
 * Globals.ThisAddIn, so that must be assigned before any call.
 */
using SYRERIX.Core;
using System.IO;
using System.Windows.Forms;

namespace WordRewriter
{
    public class Artist :IPPTArtist
    {
        public bool InsertAudio(string localFile)
        {
            throw new System.NotImplementedException();
        }

        public bool InsertImage(string localFile, ObjectFit fit)
        {
            throw new System.NotImplementedException();
        }

        public bool InsertText(string content)
        {
            // Setting Text replaces whatever the selection covered, and selecting the range
            // afterwards moves the selection onto it.
            var range = Globals.ThisAddIn.Application.Selection.Range;
            range.Text = content;
            range.Select();
            return true;
        }

        public bool InsertHtml(string content)
        {
            var range = Globals.ThisAddIn.Application.Selection.Range;
            // The markup goes through a temp file because InsertFile reads from disk. For example,
            // "<p>Hi</p>" is written as the template with {0} replaced by it, and the meta charset
            // matches the UTF-8 that File.WriteAllText writes by default.
            string filePath = Path.GetTempFileName();
            string text = "<html xmlns='http://www.w3.org/1999/xhtml'><head><meta charset='utf-8'/></head>{0}</html>";
            File.WriteAllText(filePath, string.Format(text, content));
           
            // Missing as the range inserts the whole file, and false skips the conversion
            // confirmation. The temp file is deleted only after the insert returns.
            range.InsertFile(filePath, System.Type.Missing,false);
            File.Delete(filePath);
            return true;
        }

        public bool InsertVideo(string url, string title, int id)
        {
            throw new System.NotImplementedException();
        }

        public bool OpenPPT(string file)
        {
            throw new System.NotImplementedException();
        }
        public bool OpenWord(string file)
        {
            var docs = Globals.ThisAddIn.Application.Documents;
            docs.Open(file);
            return true;
        }
    }  
}
