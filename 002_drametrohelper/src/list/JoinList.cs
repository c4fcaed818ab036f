using System;
using System.Collections.Generic;
using System.Text;

#if CYRIVO
namespace cyrivo.helper.list
#else
namespace drametro.helper.list
#endif
{
    public class JoinList<T> : List<T>
    {
        #region Constructors
        public JoinList()
        {
        }

        public JoinList(IEnumerable<T> collection) : base(collection) { }
        #endregion

        public void AddIfNotContains(T item)
        {
            // Uses the list's default equality comparer.
            if (!Contains(item))
            {
                Add(item);
            }
        }
        public void AddIfNotEmpty(T item)
        {
            // Added only when its text, trimmed, is not empty.
            if (String.IfNull(item).Trim()!="")
            {
                Add(item);
            }
        }

        public string Join()
        {
            return Join(",");
        }
        /// <summary>
        /// An empty list gives "". [1,2,3] gives "1,2,3". A null item throws when ToString is
        /// called on it.
        /// </summary>
        public string Join(string separator)
        {
            if (Count == 0) return "";
            StringBuilder sb = new StringBuilder();
            for (int vi = 0; vi < Count; vi++)
            {
                if (vi > 0) sb.Append(separator);
                sb.Append(this[vi].ToString());
            }
            return sb.ToString();
        }

        public string[] ToStringArray()
        {
            string[] stringArray = new string[Count];
            for(int vi = 0; vi < Count; vi++){
                stringArray[vi] = this[vi].ToString();  
            }
            return stringArray;
        }

        /// <summary>
        /// Lets the list print as its comma-joined items.
        /// </summary>
        public override string ToString()
        {
            return Join();
        }
    }

    public class JoinListSingleLine<T> : JoinList<T>
    {
        public JoinListSingleLine()
        {
        }

        public JoinListSingleLine(IEnumerable<T> collection) : base(collection) { }

        /// <summary>
        /// One item per line, with no trailing newline.
        /// </summary>
        public override string ToString()
        {
            return Join(Environment.NewLine);
        }
    }
}
