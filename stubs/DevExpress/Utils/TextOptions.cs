// Stand-in for DevExpress (not served by any registry): text layout options, turned into a StringFormat.
using System.Drawing;

namespace DevExpress.Utils
{
    public class TextOptions
    {
        public TextOptions(HorzAlignment hAlignment, VertAlignment vAlignment, WordWrap wordWrap, Trimming trimming)
        {
            HAlignment = hAlignment;
            VAlignment = vAlignment;
            WordWrap = wordWrap;
            Trimming = trimming;
        }

        public HorzAlignment HAlignment { get; set; }
        public VertAlignment VAlignment { get; set; }
        public WordWrap WordWrap { get; set; }
        public Trimming Trimming { get; set; }

        /// <summary> Centred in both directions, one line, cut with an ellipsis. </summary>
        public static TextOptions DefaultOptionsCenteredWithEllipsis => new TextOptions(HorzAlignment.Center, VertAlignment.Center, WordWrap.NoWrap, Trimming.EllipsisCharacter);

        /// <summary> The format of these options; what they leave at Default comes from the given ones. </summary>
        public StringFormat GetStringFormat(TextOptions defaultOptions)
        {
            return new TextOptions(HAlignment == HorzAlignment.Default ? defaultOptions.HAlignment : HAlignment,
                                   VAlignment == VertAlignment.Default ? defaultOptions.VAlignment : VAlignment,
                                   WordWrap == WordWrap.Default ? defaultOptions.WordWrap : WordWrap,
                                   Trimming == Trimming.Default ? defaultOptions.Trimming : Trimming).GetStringFormat();
        }

        public StringFormat GetStringFormat()
        {
            var format = new StringFormat();
            format.Alignment = pAlignment(HAlignment == HorzAlignment.Center, HAlignment == HorzAlignment.Far);
            format.LineAlignment = pAlignment(VAlignment == VertAlignment.Center, VAlignment == VertAlignment.Bottom);
            if (WordWrap == WordWrap.NoWrap)
                format.FormatFlags |= StringFormatFlags.NoWrap;
            switch (Trimming)
            {
                case Trimming.None: format.Trimming = StringTrimming.None; break;
                case Trimming.Word: format.Trimming = StringTrimming.Word; break;
                case Trimming.EllipsisCharacter: format.Trimming = StringTrimming.EllipsisCharacter; break;
                case Trimming.EllipsisWord: format.Trimming = StringTrimming.EllipsisWord; break;
                case Trimming.EllipsisPath: format.Trimming = StringTrimming.EllipsisPath; break;
                default: format.Trimming = StringTrimming.Character; break;
            }
            return format;
        }

        static StringAlignment pAlignment(bool center, bool far)
        {
            return center ? StringAlignment.Center : far ? StringAlignment.Far : StringAlignment.Near;
        }
    }
}
