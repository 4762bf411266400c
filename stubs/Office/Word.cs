// Stand-in for Word's object model, which the host provides and which is not rebuilt: a selection
// whose range holds text, InsertFile putting a file's content into a range, and Documents.Open
// recording the documents opened.
using System.Collections.Generic;
using System.IO;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        public Application(string name = "Microsoft Word")
        {
            Name = name;
            Selection = new Selection { Range = new Range(this) };
        }

        public string Name { get; }
        public Selection Selection { get; }
        public Documents Documents { get; } = new Documents();
    }

    public class Selection
    {
        public Range Range { get; internal set; }
    }

    public class Range
    {
        private readonly Application mApplication;

        internal Range(Application application)
        {
            mApplication = application;
        }

        public string Text { get; set; } = "";

        public void Select()
        {
            mApplication.Selection.Range = this;
        }

        /// <summary>
        /// Replaces the range's text with the file's content.
        /// </summary>
        public void InsertFile(string FileName, object Range = null, object ConfirmConversions = null)
        {
            Text = File.ReadAllText(FileName);
        }
    }

    public class Document
    {
        public string FullName { get; set; }
    }

    public class Documents : List<Document>
    {
        public Document Open(string FileName)
        {
            var document = new Document { FullName = FileName };
            Add(document);
            return document;
        }
    }
}
