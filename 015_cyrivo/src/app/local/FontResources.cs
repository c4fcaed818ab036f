/*
 * Holds shared strikeout and bold variants of the DevExpress default appearance font, built once
 * when the class's static fields initialize.
 */
using DevExpress.Utils;
using System.Drawing;

namespace cyrivo.app.local {

    public class FontResources {

        public FontResources() { }

        #region Konstanten

        public static Font StrikeoutFont = new Font( AppearanceObject.DefaultFont, FontStyle.Strikeout );
        public static Font BoldFont = new Font( AppearanceObject.DefaultFont, FontStyle.Bold );

        #endregion
    }
}
