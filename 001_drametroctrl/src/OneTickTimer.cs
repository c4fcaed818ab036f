namespace drametro.ctrl
{
    using System;

    /// <summary>
    /// Führt eine Aktion einmal aus, sobald der UI-Thread wieder frei ist (bzw. nach interval ms), und hält dann an;
    /// der Timer von devx.ctrl unter dem Namen, den die Kalender-Dateien rufen.
    /// </summary>
    public sealed class OneTickTimer : devx.ctrl.OneTickTimer
    {
        public OneTickTimer(Action action) : base(action)
        {
        }

        public OneTickTimer(int interval, Action action) : base(interval, action)
        {
        }
    }
}
