namespace cyrivo.app.core
{
    /// <summary>
    /// in Methoden IWinFormBook.OpenXOForm etc wird BookStartArgs von Internes übergeben
    /// </summary>
    public class BookStartArgs
    {
        /// <summary>
        /// Set once here; StartWithRegister is read-only afterwards.
        /// </summary>
        public BookStartArgs(string startWithRegister)
        {
            StartWithRegister = startWithRegister;
        }

        public string StartWithRegister { get; private set; }


    }
}
