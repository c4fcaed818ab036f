// Stand-in for DevExpress (not served by any registry): the texts of the bar and ribbon elements; Active can be replaced by a localizer of one's own.
namespace DevExpress.XtraBars.Localization
{
    public enum BarString { SkinGallery, SkinPage, FormStateDockStatusDocking }

    public class BarLocalizer
    {
        public static BarLocalizer Active { get; set; } = new BarLocalizer();

        /// <summary>
        /// The English default; the skin gallery lists its skins between '|'.
        /// </summary>
        public virtual string GetLocalizedString(BarString id)
        {
            switch (id)
            {
                case BarString.SkinGallery: return "|DevExpress Style|DevExpress Dark Style|Visual Studio 2010|Xmas (Blue)|Springtime|Summer|Pumpkin|Valentine|";
                case BarString.SkinPage: return "Skins";
                case BarString.FormStateDockStatusDocking: return "Docking";
                default: return id.ToString();
            }
        }
    }
}
