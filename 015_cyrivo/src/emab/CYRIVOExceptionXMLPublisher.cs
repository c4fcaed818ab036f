/*
 * Appends published exception details to the XML error log named by
 * CYRIVOExceptions.Logger.ErrorFile, falling back to a text file beside it. Publish loads the
 * whole log, imports each child of the exception document's root under the log's root and saves
 * over the original. Any failure, including a missing or malformed log, goes to DumpErrorTextFile.
 */
using System;
using System.Collections.Specialized;
using System.Xml;
using cyrivo.fso;
namespace cyrivo.emab {
  internal class CYRIVOExceptionXMLPublisher : IExceptionXmlPublisher {

    protected File ErrorFile => app.CYRIVOExceptions.Logger.ErrorFile;

    public virtual void Publish( XmlDocument exceptionInfo, NameValueCollection configSettings ) {
      try {
        // read the file    
        XmlDocument ErrorLogDocument = new XmlDocument();
        ErrorLogDocument.Load(ErrorFile.FullPath);

        // append the info to the file
        foreach (XmlNode infoNode in exceptionInfo.DocumentElement.ChildNodes) {
          ErrorLogDocument.DocumentElement.AppendChild(ErrorLogDocument.ImportNode(infoNode, true));
        }

        // OverWrite File
        ErrorLogDocument.Save(ErrorFile.FullPath);

      } catch (Exception ex2) {
        DumpErrorTextFile(exceptionInfo, ex2);
      }
    }

    protected void DumpErrorTextFile( XmlDocument exceptionInfo, Exception ex ) {
      try {
        // Copies the log path, switches its extension to txt and appends a separated block with
        // the failure and the raw XML; errors here are swallowed.
        File txt = new File(ErrorFile.FullPath);
        txt.ChangeExtension("txt", true);
        string txtcontent = String.Concat("= = = = =", System.Environment.NewLine, ex.ToString(), System.Environment.NewLine, "- - - - -", System.Environment.NewLine, exceptionInfo.OuterXml);
        txt.AppendText(txtcontent);
      } catch {
        // letzte Chance, weitermachen!
      }
    }
  }
}
