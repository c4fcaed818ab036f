// Stand-in for DevExpress (not served by any registry): the pages of an XtraTabControl, in header order.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace DevExpress.XtraTab
{
    public class XtraTabPageCollection : IEnumerable<XtraTabPage>
    {
        readonly XtraTabControl _Control;

        internal XtraTabPageCollection(XtraTabControl control)
        {
            _Control = control;
        }

        public int Count
        {
            get { return _Control.pBasePages.Count; }
        }

        public XtraTabPage this[int index]
        {
            get { return (XtraTabPage)_Control.pBasePages[index]; }
        }

        /// <summary>
        /// This stub only takes a ready page and returns nothing. DevExpress also has Add(string),
        /// which creates the page and returns it.
        /// </summary>
        public void Add(XtraTabPage page)
        {
            Insert(Count, page);
        }

        public void AddRange(XtraTabPage[] pages)
        {
            foreach (XtraTabPage page in pages) Add(page);
        }

        public void Insert(int index, XtraTabPage page)
        {
            _Control.pInsert(index, page);
        }

        public void Remove(XtraTabPage page)
        {
            _Control.pRemove(page);
        }

        public int IndexOf(XtraTabPage page)
        {
            return _Control.pBasePages.IndexOf(page);
        }

        public IEnumerator<XtraTabPage> GetEnumerator()
        {
            return _Control.pBasePages.Cast<XtraTabPage>().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
