// Stand-in for DevExpress (not served by any registry): an item of a layout: its place, size, caption and the
// caption's size and position.
using System.ComponentModel;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraLayout
{
    /// <summary>
    /// Holds a layout item's place, size and caption settings as plain properties; BeginInit and
    /// EndInit do nothing here.
    /// </summary>
    public abstract class BaseLayoutItem : ISupportInitialize
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public string CustomizationFormText { get; set; }
        public Point Location { get; set; }
        public Size Size { get; set; }
        public Size MinSize { get; set; }
        public Size MaxSize { get; set; }
        public Size TextSize { get; set; }
        public bool TextVisible { get; set; } = true;
        public Locations TextLocation { get; set; } = Locations.Default;
        public SizeConstraintsType SizeConstraintsType { get; set; }
        public Utils.Padding Padding { get; set; } = new Utils.Padding(2);
        public AppearanceObject AppearanceItemCaption { get; } = new AppearanceObject();

        internal Rectangle pBounds { get { return new Rectangle(Location, Size); } }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }

    public enum SizeConstraintsType { Default, SupportHorzAlignment, Custom }

    public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize }
}
