// Stand-in for the third-party ProgressControls.ProgressIndicator (a circular busy indicator), which
// is not served here: a plain control that turns a ring of dots while started and draws the
// percentage and/or text in the middle.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProgressControls
{
    public enum TextDisplayModes { None, Percentage, Text, Both }

    public class ProgressIndicator : Control
    {
        private const int Dots = 8;
        private readonly Timer timer = new Timer();
        private int step;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            CircleColor = Color.SkyBlue;
            TextDisplay = TextDisplayModes.Both;
            timer.Interval = 100;
            timer.Tick += delegate { step = (step + 1) % Dots; Invalidate(); };
        }

        public Color CircleColor { get; set; }
        public float Percentage { get; set; }
        public bool ShowPercentage { get; set; }
        public bool ShowText { get; set; }
        public TextDisplayModes TextDisplay { get; set; }

        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public void Start() { timer.Start(); }
        public void Stop() { timer.Stop(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            int d = Math.Min(Width, Height) / 8, r = Math.Min(Width, Height) / 2 - d;
            for (int i = 0; i < Dots; i++)
            {
                double a = 2 * Math.PI * i / Dots;
                int alpha = 255 * (1 + (i - step + Dots) % Dots) / Dots;
                using (Brush b = new SolidBrush(Color.FromArgb(alpha, CircleColor)))
                    e.Graphics.FillEllipse(b, Width / 2 + (int)(r * Math.Cos(a)) - d / 2, Height / 2 + (int)(r * Math.Sin(a)) - d / 2, d, d);
            }
            string s = "";
            if (ShowPercentage && (TextDisplay == TextDisplayModes.Percentage || TextDisplay == TextDisplayModes.Both)) s = Percentage.ToString("0") + "%";
            if (ShowText && (TextDisplay == TextDisplayModes.Text || TextDisplay == TextDisplayModes.Both) && !String.IsNullOrEmpty(Text)) s += (s.Length > 0 ? "\n" : "") + Text;
            using (StringFormat f = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            using (Brush b = new SolidBrush(ForeColor))
                e.Graphics.DrawString(s, Font, b, ClientRectangle, f);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
