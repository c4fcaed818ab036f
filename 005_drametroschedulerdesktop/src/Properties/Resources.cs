using System.IO;
using System.Text;
using DevExpress.Utils.Svg;

namespace drametro.scheduler.desktop.Properties
{
    /// <summary>
    /// Ressourcen des Programms. Die Bilder fehlen im Baum: leere Platzhalter (ein graues Quadrat).
    /// Partial, damit jeder Teil des Programms seine Einträge in eigener Datei ergänzen kann.
    /// </summary>
    internal partial class Resources
    {
        private const string PLACEHOLDER_SVG = "<svg xmlns=\"http://www.w3.org/2000/svg\" viewBox=\"0 0 32 32\"><rect x=\"4\" y=\"4\" width=\"24\" height=\"24\" fill=\"#808080\"/></svg>";

        // Einrichtungs-Assistent (FRMWizardInitializeCalendar)
        internal static SvgImage galvefen_banner => pPlaceholder();
        internal static SvgImage msg_exclamation => pPlaceholder();
        internal static SvgImage symbol_eye_on => pPlaceholder();

        private static SvgImage pPlaceholder()
        {
            return new SvgImage(new MemoryStream(Encoding.UTF8.GetBytes(PLACEHOLDER_SVG)));
        }
    }
}
