using System;
using System.Windows.Forms;

namespace devx.ctrl
{
    /// <summary>
    /// Führt eine Aktion einmal aus, sobald der UI-Thread wieder frei ist (bzw. nach interval ms), und hält dann an.
    /// Dispose vor dem Ablauf bricht die Aktion ab.
    /// </summary>
    public class OneTickTimer : IDisposable
    {
        private Timer _Timer;
        private Action _Action;

        public OneTickTimer(Action action) : this(1, action)
        {
        }

        public OneTickTimer(int interval, Action action)
        {
            _Action = action;
            _Timer = new Timer { Interval = Math.Max(1, interval) };
            _Timer.Tick += pTick;
            _Timer.Start();
        }

        private void pTick(object sender, EventArgs e)
        {
            Action action = _Action;
            Dispose();
            action?.Invoke();
        }

        public void Dispose()
        {
            if (_Timer == null) return;
            _Timer.Stop();
            _Timer.Tick -= pTick;
            _Timer.Dispose();
            _Timer = null;
            _Action = null;
        }
    }
}
