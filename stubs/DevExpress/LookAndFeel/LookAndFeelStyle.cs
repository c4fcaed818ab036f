// Stand-in for DevExpress (not served by any registry): drawing styles.
namespace DevExpress.LookAndFeel
{
    public enum LookAndFeelStyle { Flat, UltraFlat, Style3D, Office2003, Skin }
}
