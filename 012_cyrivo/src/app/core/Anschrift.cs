/*
 * Defines three address categories on KtgAdresseBase, each with a fixed ShortDescription.
 * Anschrift also returns true for Default, so KtgAdresseList.DefaultKtgAdresse picks it as the
 * standard category.
 */
using DevExpress.Xpo;

namespace cyrivo.app.core
{
    /// <summary>
    /// Die allgemeine Adresse
    /// </summary>
    public sealed class Anschrift : KtgAdresseBase
    {
        /// <summary>
        /// This internal constructor is reachable from KtgAdresseList's Activator.CreateInstance
        /// call only because that call passes nonPublic true.
        /// </summary>
        internal Anschrift() { }

        /// <summary>
        /// AddKtgAdresse throws if a second category with Default true joins the same list.
        /// </summary>
        public override bool Default { get { return true; } }

        public override string ShortDescription
        {
            get { return "Wohnsitz, Firmensitz"; }
        }

    }

    /// <summary>
    /// Die Praxisadresse zum Anwender
    /// </summary>
    public sealed class Praxisadresse2 : Praxisadresse { }

    /// <summary>
    /// Die Praxisadresse zum Anwender
    /// </summary>
    public class Praxisadresse : KtgAdresseBase
    {
        internal Praxisadresse() { }

        public override string ShortDescription
        {
            get { return "Anschrift der Praxis"; }
        }

    }

    /// <summary>
    /// Die Zustellungsadresse
    /// </summary>
    public sealed class Zustelladresse : KtgAdresseBase
    {
        internal Zustelladresse() { }

        public override string ShortDescription
        {
            get { return "Weitere Adresse für Schriftstücke, sofern unterschiedlich zur Anschrift"; }
        }
    }
}
