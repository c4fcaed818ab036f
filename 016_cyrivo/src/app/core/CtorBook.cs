using cyrivo.helper;

namespace cyrivo.app.core
{
    /// <summary>
    /// Используется для запуска конструктора книг
    /// </summary>
    public class CtorBook
    {
        public readonly string BookName;
        public readonly int OID;

        /// <summary>
        /// Используется для запуска конструктора книг
        /// </summary>
        /// <param name="bookName">Название запускаемой книги</param>
        /// <param name="oID">OID запускаемой книги</param>
        public CtorBook(string bookName, int oID)
        {
            BookName = bookName;
            OID = oID;
        }

        /// <summary>
        /// Используется для запуска конструктора книг
        /// </summary>
        /// <param name="bookName">Название запускаемой книги</param>
        /// <param name="oID">OID запускаемой книги</param>
        /// <param name="startArgs">Параметры открытия книги</param>
        public CtorBook(string bookName, int oID, BookStartArgs startArgs)
         : this(bookName, oID)
        {
            StartArgs = startArgs;
        }

        /// <summary>
        /// Left null when the two-argument constructor is used. It is not part of equality or the
        /// hash code, so entries that differ only in start options count as equal.
        /// </summary>
        public BookStartArgs StartArgs { get; private set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as CtorBook);
        }

        public bool Equals(CtorBook obj)
        {
            // Never matches an entry whose name is null.
            if (obj == null || obj.BookName == null)
                return false;

            if (!obj.BookName.Equals(BookName))
                return false;

            return obj.OID == this.OID;
        }

        public override int GetHashCode()
        {
            // With a null name only the id is mixed in, e.g. OID 5 gives 17 * 29 + 5 = 498.
            int hash = 17;
            hash = hash * 29 + OID.GetHashCode();
            if (BookName != null)
                hash = hash * 29 + BookName.GetHashCode();
            
            return hash;
        }

        public override string ToString()
        {
            return string.Format("{0}:{1}", String.IfNull(BookName), OID);
        }
    }
}
