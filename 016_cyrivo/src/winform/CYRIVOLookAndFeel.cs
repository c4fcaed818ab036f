/*
 * Registers the bonus skins and exposes the application-wide skin name through the DevExpress
 * default look and feel.
 */
using System;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.UserSkins;

namespace cyrivo.winform {
  public static class CYRIVOLookAndFeel {

    public static void Register() {
      BonusSkins.Register();
    }

    public static string SkinName {
      get {
        return UserLookAndFeel.Default.SkinName;
      }

      set {
        UserLookAndFeel userLookAndFeel = UserLookAndFeel.Default;
        userLookAndFeel.UseWindowsXPTheme = false;

        // A null or empty name turns skinning off and falls back to the Office2003 style with
        // unskinned form borders. Any other name selects that skin and skins the forms.
        if (!String.IsNullOrEmpty(value)) {
          userLookAndFeel.Style = LookAndFeelStyle.Skin;
          userLookAndFeel.SkinName = value;
          SkinManager.EnableFormSkins();
        } else {
          userLookAndFeel.Style = LookAndFeelStyle.Office2003;
          SkinManager.DisableFormSkins();
        }

        userLookAndFeel.UseDefaultLookAndFeel = true;

        LookAndFeelHelper.ForceDefaultLookAndFeelChanged();
      }
    }
  }
}
