using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace SteamCalculator.UI
{
    /// <summary>
    /// Label whose background is a gradient from BackColor to GradientColorTwo, drawn in
    /// GradientMode, inside a Border3DStyle border.
    /// </summary>
    public class LabelGradient : Label
    {
        private Color _gradientColorTwo = Color.White;
        private LinearGradientMode _gradientMode = LinearGradientMode.Horizontal;
        private Border3DStyle _borderStyle = Border3DStyle.Flat;

        [Category("Appearance")]
        public Color GradientColorTwo
        {
            get { return _gradientColorTwo; }
            set { _gradientColorTwo = value; Invalidate(); }
        }

        [Category("Appearance")]
        public LinearGradientMode GradientMode
        {
            get { return _gradientMode; }
            set { _gradientMode = value; Invalidate(); }
        }

        /// <summary>
        /// This hides Label.BorderStyle with new, so code holding the control as a plain Label sets
        /// the base property, not this one.
        /// </summary>
        [Category("Appearance")]
        public new Border3DStyle BorderStyle
        {
            get { return _borderStyle; }
            set { _borderStyle = value; Invalidate(); }
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // LinearGradientBrush rejects an empty rectangle, so a zero-sized label paints
            // nothing.
            if (ClientRectangle.Width == 0 || ClientRectangle.Height == 0) return;
            using (LinearGradientBrush brush = new LinearGradientBrush(ClientRectangle, BackColor, _gradientColorTwo, _gradientMode))
            {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }
            // The border is drawn after the fill so it stays on top of the gradient.
            ControlPaint.DrawBorder3D(e.Graphics, ClientRectangle, _borderStyle);
        }
    }
}
