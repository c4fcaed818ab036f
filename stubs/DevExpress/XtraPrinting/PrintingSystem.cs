// Stand-in for DevExpress (not served by any registry): the printing system of a document: which preview commands
// show, the document's pages, and StartPrint when printing begins. Printing spools the document as a file into the
// temp folder's PrintingSystemPrint (no printer here).
using System;
using System.Collections.Generic;
using System.IO;

namespace DevExpress.XtraPrinting
{
    public class PrintingSystem : IDisposable
    {
        readonly Dictionary<PrintingSystemCommand, CommandVisibility> _Visibility = new Dictionary<PrintingSystemCommand, CommandVisibility>();

        public event PrintDocumentEventHandler StartPrint;

        /// <summary> The pages of the document (a report fills them when it creates its document). </summary>
        public List<Page> Pages { get; } = new List<Page>();

        /// <summary> Raised when the pages were made anew. </summary>
        public event EventHandler DocumentChanged;

        internal void pRaiseDocumentChanged()
        {
            DocumentChanged?.Invoke(this, EventArgs.Empty);
        }

        public void SetCommandVisibility(PrintingSystemCommand command, CommandVisibility visibility)
        {
            _Visibility[command] = visibility;
        }

        public CommandVisibility GetCommandVisibility(PrintingSystemCommand command)
        {
            return _Visibility.TryGetValue(command, out CommandVisibility visibility) ? visibility : CommandVisibility.All;
        }

        /// <summary> Raises StartPrint and writes the document into the spool folder; returns the file. </summary>
        public string Print(string document, string extension)
        {
            StartPrint?.Invoke(this, new PrintDocumentEventArgs());
            string spool = Path.Combine(Path.GetTempPath(), "PrintingSystemPrint");
            Directory.CreateDirectory(spool);
            string file = Path.Combine(spool, DateTime.Now.ToString("yyyyMMdd-HHmmss-fffffff") + extension);
            File.WriteAllText(file, document);
            return file;
        }

        public void Dispose()
        {
        }
    }

    public delegate void PrintDocumentEventHandler(object sender, PrintDocumentEventArgs e);

    public class PrintDocumentEventArgs : EventArgs
    {
    }
}
