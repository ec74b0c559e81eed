/*
 * A menu strip whose first item's text colour flips between red and dark blue every 700 ms while
 * Start's timer runs; Stop halts the timer and leaves the item red, and Dispose frees the timer
 * along with the strip.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Assembly
{
    /// <summary>
    /// The strip that tells of the trial version; Start makes its notice blink.
    /// </summary>
    public class TrialMenu : MenuStrip
    {
        private Timer timer = new Timer();

        public TrialMenu()
        {
            timer.Interval = 700;
            timer.Tick += new EventHandler(timer_Tick);
        }

        public void Start()
        {
            timer.Start();
        }

        public void Stop()
        {
            timer.Stop();
            if (Items.Count > 0) Items[0].ForeColor = Color.Red;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            if (Items.Count > 0)
                Items[0].ForeColor = Items[0].ForeColor == Color.Red ? Color.DarkBlue : Color.Red;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
