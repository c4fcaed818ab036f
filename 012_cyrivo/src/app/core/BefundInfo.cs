/*
 * Represents one grid row as an XPO object. For a fixed row index Order, it exposes the ItemValue
 * at that index from each Befund in a sorted list as string members Col0, Col1 and so on, which
 * are created at runtime on the class info. NewBefundInfo must add the columns and create the
 * object before Initialize binds the list, copies the values in and subscribes to
 * SortedListChanged, so columns are added and reloaded when the list changes. Edits to a ColN
 * member flow back into the matching Befund through OnChanged, while Refresh pushes a changed
 * Befund's value into its column. Dispose unsubscribes from the list.
 */
using System;

using DevExpress.Xpo;
using DevExpress.Data.Filtering;

using cyrivo.fso;
using cyrivo.helper;
using cyrivo.helper.list;
using cyrivo.repository;

namespace cyrivo.app.core
{
    public sealed class BefundInfo : XPLiteObject, IDisposable
    {
        internal BefundInfo(Session session) : base(session) { }
        internal BefundInfo(Session session, DevExpress.Xpo.Metadata.XPClassInfo classInfo) : base(session, classInfo) { }

        public int Order { get; private set; }
        public string Bezeichnung
        {
            get
            {
                // The row label comes from the first Befund's item at Order, or null when the list
                // is empty or that item is missing.
                if (_SortedBefunde.Count == 0 || _SortedBefunde[0][Order] == null) return null;
                else return _SortedBefunde[0][Order].Bezeichnung + ":";
            }
        }
        public IAssmItemValueRange ValueRange
        {
            get
            {
                // Reads from the first Befund and returns null only when the list is empty.
                if (_SortedBefunde.Count == 0) return null;
                else return _SortedBefunde[0][Order].ValueRange;
            }
        }

        private ISortedBefundList _SortedBefunde;
        private bool _IsInitializing;
        private bool _IsRefreshing;
        private IKtgAssmItem _KtgAssmItem;

        #region Instantiate BefundInfo
        internal void Initialize(int order, ISortedBefundList sortedBefunde)
        {
            Order = order;
            _SortedBefunde = sortedBefunde;
            // Requires a non-empty list whose first Befund has an item at Order.
            _KtgAssmItem = _SortedBefunde[0][Order].AssessmentItem.AssessmentItemKtg;
            pInitializeColProperties();

            _SortedBefunde.SortedListChanged += pSortedBefundeChanged;
        }
        private void pSortedBefundeChanged(EventArgs e)
        {
            // Members are only ever added, because existing names are skipped. If the list grows
            // from 2 to 3, Col2 is added. If it shrinks, the extra members stay, but only Col0
            // through Count-1 are refilled.
            pCreateColumnMembers(ClassInfo, _SortedBefunde.Count);
            pInitializeColProperties();
        }
        internal static BefundInfo NewBefundInfo(Session session, int colCount)
        {
            var classBI = session.GetClassInfo(typeof(BefundInfo));
            // The members must exist on the class info before CreateNewObject runs so the new
            // object carries them. They are added to the class info itself, so later objects built
            // from it see them too.
            pCreateColumnMembers(classBI, colCount);
            return (BefundInfo)classBI.CreateNewObject(session);
        }
        private static void pCreateColumnMembers(DevExpress.Xpo.Metadata.XPClassInfo classBI, int colCount) 
        {
            for (int i = 0; i < colCount; i++)
            {
                if (classBI.FindMember("Col" + i) == null) classBI.CreateMember("Col" + i, typeof(string));
            }
        }

        public void Dispose()
        {            
            if (_SortedBefunde != null)
            {
                _SortedBefunde.SortedListChanged -= pSortedBefundeChanged;
                _SortedBefunde = null;
            }
            _KtgAssmItem = null;
        }
        #endregion

        #region Column Members control : Column name and index handling
        private void pInitializeColProperties()
        {
            try
            {
                // Keeps OnChanged from writing the copied values straight back into the Befunde.
                // The finally block clears the flag even if SetMemberValue throws.
                _IsInitializing = true;
                for (int i = 0; i < _SortedBefunde.Count; i++)
                    SetMemberValue("Col" + i, _SortedBefunde[i][Order].ItemValue);
            }
            finally { _IsInitializing = false; }
        }

        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            base.OnChanged(propertyName, oldValue, newValue);

            // During initialization, refresh or XPO loading, the value came from the Befund, so
            // there is nothing to write back.
            if (_IsInitializing || _IsRefreshing || IsLoading) return; //this will nust prevent Loop

            int column = pGetColFromPropertyName(propertyName);
            // Property changes that are not columns are ignored.
            if (column < 0) return;

            // The column number picks the Befund and Order picks its item. For example, setting
            // Col2 to "x" sets _SortedBefunde[2][Order].ItemValue to "x".
            _SortedBefunde[column][Order].ItemValue = (string)newValue;
        }

        private int pGetColFromPropertyName(string propertyName)
        {
            if (!propertyName.StartsWith("Col")) return -1;

            // Example: "Col12" becomes Substring(3, 2), which is "12" and parses to 12. Any name
            // starting with Col must continue with digits, otherwise int.Parse throws.
            return int.Parse(propertyName.Substring(3,propertyName.Length-3)); //works because all columns of the same as the cursor-ticket are created!
        }
        #endregion

        #region Methods
        /// <summary>
        /// The names match those created by pCreateColumnMembers, in the same order as the list.
        /// </summary>
        public string[] GetColumnName() //for columnNames to SelectProperties
        {
            string[] properties = new string[_SortedBefunde.Count];
            for (int i = 0; i<properties.Length;i++)
            {
                properties[i] = "Col" + i;
            }
            return properties;
        }
        public string[] GetColumnCaption() //for column captions in the UI
        {
            string[] captions = new string[_SortedBefunde.Count];
            for (int i = 0; i < captions.Length; i++)
            {
                captions[i] = _SortedBefunde[i].Beschriftung;
            }
            return captions;
        }
        public int[] GetColumnEntities()
        {
            int[] oids = new int[_SortedBefunde.Count];
            for (int i = 0; i < oids.Length; i++)
            {
                oids[i] = _SortedBefunde[i].Oid;
            }
            return oids;
        }
        public Befund GetBefund(int index)
        {
            return _SortedBefunde[index];
        }

        internal void Refresh(Befund befund)
        {
            try
            {
                _IsRefreshing = true;
                for (int i = 0; i < GetBefundCount(); i++)
                {
                    // Only columns whose Befund has the same Oid and whose shown value differs
                    // from that Befund's current item value are updated.
                    if (befund.Oid == GetBefund(i).Oid && !pHasActualValue(i))
                    {
                        //both to refresh the view & set properly
                        SetMemberValue("Col" + i, _SortedBefunde[i][Order].ItemValue);
                        // Notifies bound views. _IsRefreshing stops OnChanged from writing the
                        // value back.
                        RaisePropertyChangedEvent("Col" + i);
                    }
                }
            }
            finally { _IsRefreshing = false; }
        }

        private bool pHasActualValue(int index)
        {
            // Both sides pass through String.IfNull, so a null member and a null item are compared
            // by the same rule.
            return GetItemValue(index) == cyrivo.helper.String.IfNull(_SortedBefunde[index][Order].ItemValue);
        }

        public string GetItemValue(int index)
        {
            return cyrivo.helper.String.IfNull(GetMemberValue("Col" + index));
        }

        public int GetBefundCount()
        {
            return _SortedBefunde.Count;
        }
        public Assessment GetAssessment()
        {
            return _SortedBefunde[0].Assessment;
        }
        public IKtgAssmItem GetKtgAssmItem()
        {
            return _KtgAssmItem;
        }
        #endregion

        #region Obsolete
        /// <summary>
        /// These empty overrides mean the base class edit handling never runs for this object.
        /// </summary>
        protected override void BeginEdit() { }
        protected override void EndEdit() { }
        protected override void CancelEdit() { }
        #endregion

        #region Object overrides with Equals, GetHashCode
        public override string ToString()
        {
            return Bezeichnung;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as BefundInfo);
        }
        /// <summary>
        /// Equality looks only at Order, matching GetHashCode, so any two rows with the same Order
        /// compare equal even if they are bound to different lists.
        /// </summary>
        public bool Equals(BefundInfo obj)
        {
            if (obj == null) return false;
            return obj.Order == Order;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                return 17 * 29 + Order.GetHashCode();
            }
        }
        #endregion
    }
}
