/*
 * A fixed list of five BSARTValue pairs (bsart, gruvu) offered as a list-editor data source, with
 * a name lookup for each pair and a default pair chosen by DVPBLND. The constructor's five pairs
 * are exactly the combinations GetScheinName returns a name for.
 */
using DevExpress.Xpo;
using cyrivo.xpo;
using cyrivo.helper.list;
using System;

namespace cyrivo.app.core
{
    public sealed class BSARTList : JoinList<BSARTValue>, IDevXListEditorDataSource
    {
        public BSARTList()
        {
            Add(new BSARTValue(2, 8));
            Add(new BSARTValue(9, 8));
            Add(new BSARTValue(4, 1));
            Add(new BSARTValue(4, 2));
            Add(new BSARTValue(4, 3));
        }

        /// <summary>
        /// An unknown bsart returns an empty string, but a known bsart with an unmatched gruvu
        /// breaks out of the switch and throws. For example, (7, 1) gives "" while (4, 5) throws
        /// NotImplementedException.
        /// </summary>
        public static string GetScheinName(int bsart, int gruvu)
        {
            switch (bsart)
            {
                case 2:
                    if (gruvu == 8) { return "Überweisung zur Therapie"; }
                    break;
                case 9:
                    if (gruvu == 8) { return "Verordnung zur Therapie"; }
                    break;
                case 4:
                    if (gruvu == 1) { return "Vertretungsschein: Krankheit"; }
                    else if (gruvu == 2) { return "Vertretungsschein: Urlaub"; }
                    else if (gruvu == 3) { return "Vertretungsschein: Fortbildung"; }
                    break;
                default:
                    return "";
            }
            throw new System.NotImplementedException("Unbekannte Scheinart");
        }

        /// <summary>
        /// Oberoesterreich and Vorarlberg get (9, 8); every other value falls back to (2, 8).
        /// </summary>
        public static BSARTValue Default(DVPBLND blnd)
        {
            if (blnd == DVPBLND.Oberoesterreich || blnd == DVPBLND.Vorarlberg) return new BSARTValue(9, 8);
            return Default();
        }

        public static BSARTValue Default()
        {
            return new BSARTValue(2, 8);
        }

        /// <summary>
        /// The list editor shows the "Bezeichnung" member of each BSARTValue.
        /// </summary>
        public string DisplayMember { get { return "Bezeichnung"; } }
    }
}
