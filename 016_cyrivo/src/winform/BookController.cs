/*
 * Hosts WinFormBook controls inside a chosen container control and keeps them in step with a
 * Librarian's book events. Assigning Librarian subscribes to its BookEvent. Each event casts the
 * book to WinFormBook and then adds it (docked to fill), removes, shows or hides it. BookContainer
 * must be set before any event arrives, and before Clear or Count are used, since all of these use
 * it directly. Replacing the Librarian disposes the previous one.
 */
using System;
using System.ComponentModel;
using cyrivo.app.core;
using cyrivo.winform;

namespace cyrivo.winform
{
    public sealed class BookController : Component
    {

        #region CTORs

        public BookController()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Registers with the given container so that this component is disposed together with it.
        /// </summary>
        public BookController(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
        }

        #endregion

        #region Properties

        [Description("Liest/setzt den Container für die WinFormBooks."), Category("Layout")]
        public System.Windows.Forms.ContainerControl BookContainer
        {
            get
            {
                return _BookContainer;
            }
            set
            {
                // Assigning the same container again does nothing, and switching containers leaves
                // existing book controls where they are.
                if (_BookContainer == value)
                {
                    return;
                }
                _BookContainer = value;
            }
        }
        private System.Windows.Forms.ContainerControl _BookContainer;

        [Description("Liest/setzt den Bibliothekar der Bücher."), Category("Layout")]
        public Librarian Librarian
        {
            get
            {
                return _Librarian;
            }
            set
            {
                if (_Librarian == value)
                {
                    return;
                }
                // The outgoing librarian is disposed and unsubscribed, so after a swap only the
                // new one drives this controller.
                if (_Librarian != null)
                {
                    _Librarian.Dispose();
                    _Librarian.BookEvent -= new BookEventHandler(Librarian_BookEvent);
                }
                _Librarian = value;
                if (_Librarian != null)
                {
                    _Librarian.BookEvent += new BookEventHandler(Librarian_BookEvent);
                }
            }
        }
        private Librarian _Librarian;


        private void Librarian_BookEvent(BookEventArgs e)
        {
            // The cast throws InvalidCastException if a librarian raises an event for a book that
            // is not a WinFormBook.
            WinFormBook book = (WinFormBook)e.Book;
            switch (e.Action)
            {
                case BookAction.Add:
                    pAddBook(book);
                    break;
                case BookAction.Remove:
                    pRemoveBook(book);
                    break;
                case BookAction.Show:
                    pShowBook(book);
                    break;
                case BookAction.Hide:
                    pHideBook(book);
                    break;
                // Any action other than the four handled values throws InvalidOperationException.
                default:
                    throw new InvalidOperationException();
            }
        }

        private void pAddBook(WinFormBook book)
        {
            _BookContainer.Controls.Add(book);
            // Every added book fills the whole container, so books overlap each other and
            // visibility comes from the Show and Hide actions.
            book.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        private void pRemoveBook(WinFormBook book)
        {
            _BookContainer.Controls.Remove(book);
        }

        private void pShowBook(WinFormBook book)
        {
            book.Show();
        }

        private void pHideBook(WinFormBook book)
        {
            book.Hide();
        }

        public void Clear()
        {
            // Clears every control in the container, not only those added as books; Count likewise
            // counts all controls.
            _BookContainer.Controls.Clear();
        }

        public int Count
        {
            get
            {
                return _BookContainer.Controls.Count;
            }
        }

        #endregion

        #region IDisposable-Member

        /// <summary>
        /// Disposes only the components container; the assigned Librarian is not touched here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Com

        private IContainer components;

        private void InitializeComponent()
        {
            components = new Container();
        }

        #endregion

    }
}
