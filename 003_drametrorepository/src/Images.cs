using System.Drawing;
using System.Reflection;
using DevExpress.Utils;
using DevExpress.XtraEditors.DXErrorProvider;

namespace drametro.repository
{
    /// <summary> Flucht-Image für Leisten-Controls </summary>
    public static class EscapeImage
    {

        /// <summary>
        /// Loaded on first access and kept for the process lifetime; callers share one instance and
        /// must not dispose it.
        /// </summary>
        private static Image _EscapeImage;

        /// <summary> Flucht-Image 48x24 für Leisten-Controls </summary>
        public static Image EscapeImage_48x24 { get { if (_EscapeImage == null) _EscapeImage = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Escape_48x24.png", typeof(Repository).Assembly); return _EscapeImage; } }

    }

    /// <summary> ErrorImages unseres errorprovider's - wird 1x beim Start aufgerufen </summary>
    public static class ErrorIcons
    {

        /// <summary>
        /// Guards against subscribing the handler twice, which would run it once per subscription
        /// on each icon request.
        /// </summary>
        private static bool _RegisterDone = false;
        private static Image _ExclamationIcon;
        private static Image _AsterixIcon;
        private static Image _ErrorIcon;
        private static Image _InformationIcon;
        private static Image _AddNewIcon;

        /// <summary> Registriert das CustomEvent in den Standard-Errorprovider von DE 
        /// <para> wird 1x beim Start aufgerufen </para>
        /// </summary>
        public static void Register()
        {
            // Repeated calls after the first do nothing.
            if (_RegisterDone) return;
            // The event is static, so this one handler applies to every DXErrorProvider in the
            // application.
            DXErrorProvider.GetErrorIcon += pGetDXErrorIcon;
            _RegisterDone = true;
        }

        /// <summary> im Bedarfsfall entsprechendes eigenes Image zuweisen </summary>
        private static void pGetDXErrorIcon(GetErrorIconEventArgs e)
        {
            // Only User1 and User2 are replaced; for all other error types the provider keeps its
            // default icon.
            if (e.ErrorType == ErrorType.User1) e.ErrorIcon = ExclamationIcon;
            else if (e.ErrorType == ErrorType.User2) e.ErrorIcon = AsterixIcon;
        }

        /// <summary> ! wird im Kontext von error im Textfeld verwendet </summary>
        public static Image ExclamationIcon { get { if (_ExclamationIcon == null) _ExclamationIcon = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Exclamation_12x12.png", typeof(Repository).Assembly); return _ExclamationIcon; } }
        /// <summary> * wird im Kontext von error im Textfeld verwendet </summary>
        public static Image AsterixIcon { get { if (_AsterixIcon == null) _AsterixIcon = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Asterix_12x12.png", typeof(Repository).Assembly); return _AsterixIcon; } }
        /// <summary> Blitz wird im Kontext von Error im Text-Feld verwendet </summary>
        public static Image ErrorIcon { get { if (_ErrorIcon == null) _ErrorIcon = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Error_12x12.png", typeof(Repository).Assembly); return _ErrorIcon; } }
        /// <summary> Blitz wird im Kontext von Hinweis im Text-Feld verwendet </summary>
        public static Image InformationIcon { get { if (_InformationIcon == null) _InformationIcon = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Information_12x12.png", typeof(Repository).Assembly); return _InformationIcon; } }
        /// <summary> Add wird im Kontext von Hinweis im Text-Feld verwendet </summary>
        public static Image AddNewIcon { get { if (_AddNewIcon == null) _AddNewIcon = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.Add_12x12.png", typeof(Repository).Assembly); return _AddNewIcon; } }

    }


    /// <summary> Buttonbilder </summary>
    public static class ButtonImages
    {

        private static Image _NavigationButton_10x10;

        /// <summary> Größe 10x10 für Buttons im Report </summary>
        public static Image NavigationButton_10x10 { get { if (_NavigationButton_10x10 == null) _NavigationButton_10x10 = ResourceImageHelperCore.CreateImageFromResourcesEx("drametro.repository.SharedImage.NavigationButton_10x10.png", typeof(Repository).Assembly); return _NavigationButton_10x10; } }

    }
}
