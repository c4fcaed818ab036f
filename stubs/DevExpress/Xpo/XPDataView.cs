// Part of the stand-in for DevExpress XPO (not served by any registry): a filtered in-memory view of query results.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo.DB;

namespace DevExpress.Xpo
{
    /// <summary>One row of an XPDataView, read by column index or name.</summary>
    public class DataViewRecord
    {
        readonly XPDataView _View;
        readonly object[] _Values;

        internal DataViewRecord(XPDataView view, object[] values) { _View = view; _Values = values; }

        public object this[int index] { get { return _Values[index]; } }
        public object this[string name] { get { return _Values[_View.IndexOf(name)]; } }
    }

    /// <summary>
    /// Rows of a SelectedData with typed columns (AddProperty, in the order of the query's columns);
    /// Filter/FilterString keep the rows that fit the criteria.
    /// </summary>
    public class XPDataView : IList, ITypedList
    {
        readonly List<KeyValuePair<string, Type>> _Properties = new List<KeyValuePair<string, Type>>();
        readonly List<DataViewRecord> _Records = new List<DataViewRecord>();
        List<DataViewRecord> _View;
        CriteriaOperator _Filter;
        bool _CaseSensitive;

        public event ListChangedEventHandler ListChanged;

        public bool CaseSensitive
        {
            get { return _CaseSensitive; }
            set { _CaseSensitive = value; pReset(); }
        }

        /// <summary>Criteria text; reads back as written by CriteriaOperator.ToString ("" without a filter).</summary>
        public string FilterString
        {
            get { return CriteriaOperator.ToString(_Filter); }
            set { _Filter = CriteriaOperator.Parse(value); pReset(); }
        }

        public void AddProperty(string name, Type valueType)
        {
            _Properties.Add(new KeyValuePair<string, Type>(name, valueType));
        }

        internal int IndexOf(string name)
        {
            int index = _Properties.FindIndex(p => p.Key == name);
            if (index < 0) throw new ArgumentException("The view has no property '" + name + "'.");
            return index;
        }

        public void LoadData(SelectedData data)
        {
            _Records.Clear();
            foreach (SelectStatementResultRow row in data.ResultSet[0].Rows)
                _Records.Add(new DataViewRecord(this, _Properties.Select((p, i) => i < row.Values.Length ? SimpleDataLayer.FromDb(row.Values[i], pNullable(p.Value)) : null).ToArray()));
            pReset();
        }

        static Type pNullable(Type type) { return type.IsValueType && Nullable.GetUnderlyingType(type) == null ? typeof(Nullable<>).MakeGenericType(type) : type; }

        List<DataViewRecord> pRecords
        {
            get
            {
                if (_View == null)
                    _View = _Records.Where(r => ReferenceEquals(_Filter, null) || _Filter.Fit(name => r[name], _CaseSensitive)).ToList();
                return _View;
            }
        }

        void pReset()
        {
            _View = null;
            ListChanged?.Invoke(this, new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public int Count { get { return pRecords.Count; } }
        public IEnumerator GetEnumerator() { return pRecords.GetEnumerator(); }

        #region IList, ITypedList
        object IList.this[int index] { get { return pRecords[index]; } set { throw new NotSupportedException(); } }
        int IList.Add(object value) { throw new NotSupportedException(); }
        void IList.Clear() { throw new NotSupportedException(); }
        bool IList.Contains(object value) { return pRecords.Contains(value as DataViewRecord); }
        int IList.IndexOf(object value) { return pRecords.IndexOf(value as DataViewRecord); }
        void IList.Insert(int index, object value) { throw new NotSupportedException(); }
        void IList.Remove(object value) { throw new NotSupportedException(); }
        void IList.RemoveAt(int index) { throw new NotSupportedException(); }
        bool IList.IsReadOnly { get { return true; } }
        bool IList.IsFixedSize { get { return true; } }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)pRecords).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }

        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            return new PropertyDescriptorCollection(_Properties.Select(p => (PropertyDescriptor)new RecordDescriptor(p.Key, p.Value)).ToArray());
        }

        string ITypedList.GetListName(PropertyDescriptor[] listAccessors) { return string.Empty; }

        class RecordDescriptor : PropertyDescriptor
        {
            readonly Type _Type;
            internal RecordDescriptor(string name, Type type) : base(name, null) { _Type = type; }
            public override Type ComponentType { get { return typeof(DataViewRecord); } }
            public override bool IsReadOnly { get { return true; } }
            public override Type PropertyType { get { return _Type; } }
            public override bool CanResetValue(object component) { return false; }
            public override object GetValue(object component) { return ((DataViewRecord)component)[Name]; }
            public override void ResetValue(object component) { }
            public override void SetValue(object component, object value) { throw new NotSupportedException(); }
            public override bool ShouldSerializeValue(object component) { return false; }
        }
        #endregion
    }
}
