/*
 * A control that draws the current date, time or both as seven-segment digits, repainting once a
 * second from its own Timer after Start is called. OnPaint formats DateTime.Now according to the
 * style and gives each character an equal-width cell. It then fills one rectangle for each segment
 * whose bit is set in that character's mask from Digits. Colons become two dots and spaces stay
 * empty. Setting the colour, style or shadow flag invalidates the control, so the change shows
 * without waiting for the next tick.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Com.ValriLor.FortunesTimer
{
    /// <summary>
    /// 七段数码管时钟
    /// </summary>
    public class SevenSegmentClock : Control
    {
        // 数字 0-9 点亮的段 (bit 0-6: a b c d e f g)
        static readonly int[] Digits = { 0x3F, 0x06, 0x5B, 0x4F, 0x66, 0x6D, 0x7D, 0x07, 0x7F, 0x6F };
        private Color clockColor = Color.Red;
        private bool isDrawShadow;
        private SevenSegmentClockStyle style = SevenSegmentClockStyle.TimeOnly;

        /// <summary>
        /// 每秒重画一次
        /// </summary>
        public readonly Timer Timer = new Timer { Interval = 1000 };

        public SevenSegmentClock()
        {
            // Double buffering keeps the full repaint every second from flickering.
            DoubleBuffered = true;
            Timer.Tick += (s, e) => Invalidate();
        }

        /// <summary>
        /// 是否画出未点亮的段
        /// </summary>
        public bool IsDrawShadow
        {
            get { return isDrawShadow; }
            set { isDrawShadow = value; Invalidate(); }
        }

        public Color ClockColor
        {
            get { return clockColor; }
            set { clockColor = value; Invalidate(); }
        }

        public SevenSegmentClockStyle SevenSegmentClockStyle
        {
            get { return style; }
            set { style = value; Invalidate(); }
        }

        // 开始
        public void Start()
        {
            Timer.Start();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            string format = style == SevenSegmentClockStyle.DateOnly ? "yyyy-MM-dd"
                : style == SevenSegmentClockStyle.TimeOnly ? "HH:mm:ss" : "yyyy-MM-dd HH:mm:ss";
            string text = DateTime.Now.ToString(format);
            // Each character gets a cell w wide, and the segment thickness t is an eighth of the
            // cell's smaller side. For example, 390×100 showing HH:mm:ss (8 characters) gives w =
            // 48.75 and t ≈ 6.09.
            float w = (float)Width / text.Length, t = Math.Min(w, Height) / 8;
            // cw and ch are the digit's size inside a margin of t on every side. With the numbers
            // above, cw ≈ 36.6 and ch ≈ 87.8.
            float cw = w - 2 * t, ch = Height - 2 * t;
            // Unlit segments use the same colour at alpha 40 of 255, and are only filled when
            // IsDrawShadow is set.
            using (Brush on = new SolidBrush(clockColor), off = new SolidBrush(Color.FromArgb(40, clockColor)))
            {
                for (int i = 0; i < text.Length; i++)
                {
                    float x = i * w + t, y = t;
                    if (text[i] == ':')
                    {
                        // A colon is two t-by-t squares, centred across the cell, at one third and
                        // two thirds of the digit height.
                        e.Graphics.FillRectangle(on, x + (cw - t) / 2, y + ch / 3 - t / 2, t, t);
                        e.Graphics.FillRectangle(on, x + (cw - t) / 2, y + ch * 2 / 3 - t / 2, t, t);
                        continue;
                    }
                    if (text[i] == ' ') continue;
                    // A hyphen lights only segment g, bit 6. Any other character is used as an
                    // index into Digits by its distance from '0'.
                    int mask = text[i] == '-' ? 0x40 : Digits[text[i] - '0'];
                    // b/c and e/f each take half the height and g is centred vertically. a, d and
                    // g span the full width and overlap the upright segments at the corners.
                    RectangleF[] segments =
                    {
                        new RectangleF(x, y, cw, t),                    // a
                        new RectangleF(x + cw - t, y, t, ch / 2),       // b
                        new RectangleF(x + cw - t, y + ch / 2, t, ch / 2), // c
                        new RectangleF(x, y + ch - t, cw, t),           // d
                        new RectangleF(x, y + ch / 2, t, ch / 2),       // e
                        new RectangleF(x, y, t, ch / 2),                // f
                        new RectangleF(x, y + (ch - t) / 2, cw, t),     // g
                    };
                    for (int s = 0; s < 7; s++)
                    {
                        // Bit s of the mask lights segment s in a–g order. For example, 2 is 0x5B
                        // = 1011011, which lights a, b, d, e and g.
                        if ((mask >> s & 1) == 1) e.Graphics.FillRectangle(on, segments[s]);
                        else if (isDrawShadow) e.Graphics.FillRectangle(off, segments[s]);
                    }
                }
            }
        }
    }
}
