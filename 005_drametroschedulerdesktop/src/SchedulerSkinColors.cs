/*
 * Reads ruler and hour-line colours from the scheduler's current DevExpress skin, giving fixed
 * fallback colours when a skin element or image is missing. The skin lookups are cached in fields
 * and filled lazily by pInitialize on the first property access while _Skin is null. A global
 * style change clears the cache, so the next access reads the new skin.
 */
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Drawing;
using System.Drawing;

namespace drametro.scheduler.desktop
{
    class SchedulerSkinColors
    {
        private SchedulerControl _Scheduler;

        public SchedulerSkinColors(SchedulerControl scheduler)
        {
            this._Scheduler = scheduler;

            /**
             * Event, um bei geändertem Skin den Cache neu zu initialisieren
             * */
            DevExpress.LookAndFeel.UserLookAndFeel.Default.StyleChanged += (s, e) => {
                _Skin = null;
                _SkinRuler = null;
                _SkinBitmap = null;
                _SkinRulerHourLine = null;
                _SkinHourLineBitmap = null;
            };
        }
        private Skin _Skin = null;
        private SkinElement _SkinRuler = null;
        private Bitmap _SkinBitmap = null;
        private SkinElement _SkinRulerHourLine = null;
        private Bitmap _SkinHourLineBitmap = null;


        /// <summary>
        /// Only _Skin is checked before lookup. The other fields are re-read whenever this runs. If
        /// GetSkin returns null, every later property access retries.
        /// </summary>
        private void pInitialize()
        {
            if (_Skin == null)
                _Skin = SchedulerSkins.GetSkin(_Scheduler.LookAndFeel);
            if (_Skin != null)
                _SkinRuler = _Skin[SchedulerSkins.SkinRuler];
            if (_SkinRuler != null)
            {
                if (_SkinRuler.Image != null)
                    _SkinBitmap = _SkinRuler.Image.Image as Bitmap;
            }
            if (_Skin != null)
                _SkinRulerHourLine = _Skin[SchedulerSkins.SkinRulerHourLine];
            if (_SkinRulerHourLine != null)
            {
                if (_SkinRulerHourLine.Image != null)
                    _SkinHourLineBitmap = _SkinRulerHourLine.Image.Image as Bitmap;
            }
        }

        public System.Drawing.Color ForeColorRuler
        {
            get
            {
                if (_Skin == null)
                    pInitialize();
                if ((_Skin != null) && (_SkinRuler != null) && (_SkinRuler.Color != null))
                    return _SkinRuler.Color.ForeColor;
                return System.Drawing.Color.Black;
            }
        }
        public System.Drawing.Color BackColorRuler
        {
            get
            {
                if (_Skin == null)
                    pInitialize();
                if (_SkinBitmap != null)
                    return _SkinBitmap.GetPixel(_SkinBitmap.Width - 5, _SkinBitmap.Height - 2);  
                return System.Drawing.Color.White;
            }
        }

        public System.Drawing.Color HourLineColor
        {
            get
            {
                if (_Skin == null)
                    pInitialize();
                if (_SkinHourLineBitmap != null)
                    return _SkinHourLineBitmap.GetPixel(_SkinHourLineBitmap.Width / 2, _SkinHourLineBitmap.Height / 2);   
                return System.Drawing.Color.Gainsboro;
            }
        }
    }
}
