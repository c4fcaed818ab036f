/*
 * Defines the contact categories on KtgKontaktBase, each with a fixed ShortDescription and, for
 * some, a Hint and a KontaktCommandType that names a sender type. Members a class does not
 * override keep the base class behaviour. Telefon is the only class here that overrides Default.
 */
using System;

using DevExpress.Xpo;

using cyrivo.xpo;

namespace cyrivo.app.core
{
    public sealed class Telefon:KtgKontaktBase
    {
        /// <summary>
        /// The constructors are internal. KtgKontaktList calls them directly in
        /// DefaultKtgKontaktList and reaches them by reflection with nonPublic true in KtgKontakts.
        /// </summary>
        internal Telefon( ) {}

        /// <summary>
        /// KtgKontaktList.AddKtgKontakt throws if another category that also returns true is added
        /// to the same list.
        /// </summary>
        public override bool Default { get { return true; } }

        public override string ShortDescription
        {
            get {return "Rufnummer eines Festnetz- oder Handykontaktes";}
        }

        /// <summary>
        /// Telefon returns SMSSender as its command type but overrides no Hint, so its Hint comes
        /// from KtgKontaktBase.
        /// </summary>
        public override Type KontaktCommandType { get { return typeof(SMSSender); } }
    }

    public sealed class Fax:KtgKontaktBase
    {
        internal Fax( ) {}

        public override string ShortDescription
        {
            get {return "Die Nummer eines Faxanschlusses";}
        }

        public override string Hint { get { return "Startet eine Faxnachricht"; } }

        public override Type KontaktCommandType { get { return typeof(FaxSender);} }
    }

    public sealed class Email:KtgKontaktBase
    {
        internal Email( ) {}

        public override string ShortDescription
        {
            get {return "Die Adresse eines E-Mail-Postfaches";}
        }

        public override string Hint { get { return "Startet eine E-Mail-Nachricht"; } }

        public override Type KontaktCommandType { get { return typeof(EmailSender);} }
    }
    /// <summary>
    /// Webseite and Skype override Hint but not KontaktCommandType, so their command type comes
    /// from the base class.
    /// </summary>
    public sealed class Webseite : KtgKontaktBase
    {
        internal Webseite() { }

        public override string ShortDescription
        {
            get { return "Eine Adresse im World Wide Web"; }
        }

        public override string Hint { get { return "Öffnet die Webseite im Browser"; } }

    }

    public sealed class Skype : KtgKontaktBase
    {
        internal Skype() { }
        public override string ShortDescription { get { return "Name eines Skype-Accounts oder Rufnummer"; } }

        public override string Hint { get { return "Anruf an den angegebenen Skype-Namen oder Rufnummer"; } }
    }

    /// <summary>
    /// Facebook, Xing and GooglePlus override only ShortDescription.
    /// </summary>
    public sealed class Facebook : KtgKontaktBase
    {
        internal Facebook() { }

        public override string ShortDescription { get { return "Der Name eines Facebook-Accounts"; } }
    }

    public sealed class Xing : KtgKontaktBase
    {
        internal Xing() { }

        public override string ShortDescription { get { return "Der Name eines Xing-Accounts"; } }
    }

    public sealed class GooglePlus : KtgKontaktBase
    {
        internal GooglePlus() { }

        public override string ShortDescription { get { return "Der Name eines Accounts bei Google+"; } }
    }
}
