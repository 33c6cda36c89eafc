/*
 * Draws a slider as a thin horizontal line with a round knob, where Value runs from 0 to maxValue
 * (100). OnSizeChanged derives the line position and length from the control's size. OnPaint fills
 * the completed part, then the rest, then draws the knob. Dragging the knob, or clicking near the
 * line, moves it and raises OnValueChanged with a fraction from 0 to 1. Setting Value from code
 * repaints only the affected strip and raises no event.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace peldetra
{
   public class ProgressCtlBar:Control
    {

        /// <summary>
        /// Brushes are built once from the color fields and released in Dispose, so later changes
        /// to those fields would not reach them.
        /// </summary>
        public ProgressCtlBar()
        {
            normalBrush = new SolidBrush(normalColor);
            completeBrush = new SolidBrush(completeColor);
            blockBrush = new SolidBrush(blockColor);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                normalBrush.Dispose();
                completeBrush.Dispose();
                blockBrush.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 未进度颜色
        /// </summary>
        Color normalColor = Color.FromArgb(200, Color.White);
        /// <summary>
        /// 已进度颜色
        /// </summary>
        Color completeColor = Color.FromArgb(255, 0, 102, 153);

        /// <summary>
        /// 滑块颜色
        /// </summary>
        Color blockColor = Color.FromArgb(255, Color.White);
        /// <summary>
        /// 最大刻度值
        /// </summary>
        int maxValue = 100;
        /// <summary>
        /// 进度条线宽
        /// </summary>
        int lineWidth = 1;
        /// <summary>
        /// 进度条线的长度
        /// </summary>
        int lineLength = 100;
        /// <summary>
        /// 滑块大小
        /// </summary>
        Size blockSize = new Size(11, 11);
        Brush normalBrush;
        Brush completeBrush;
        Brush blockBrush;
        /// <summary>
        /// Value on the 0..maxValue scale, not in pixels.
        /// </summary>
        float value;
        /// <summary>
        /// Knob bounds, where X is the knob's left edge in pixels, kept between 0 and lineLength.
        /// </summary>
        RectangleF blockRect;
        int lineTop;
        public delegate void ValueChangedHandle(object sender, float percent);
        public event ValueChangedHandle OnValueChanged;

        /// <summary>
        /// Example: Width 211 and Height 21 give lineTop (21-1)/2=10 and lineLength 211-11=200.
        /// Value 50 then puts the knob at X=200*50/100=100, Y=(21-11)/2=5.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            lineTop = (Height - lineWidth) / 2;
            lineLength = Width - blockSize.Width;
            blockRect = new RectangleF(lineLength * value / maxValue, (Height - blockSize.Height) / 2,
                blockSize.Width, blockSize.Height);
            Invalidate();
            base.OnSizeChanged(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;

            g.SmoothingMode = SmoothingMode.HighQuality;
            // pos is the knob's right edge. With lineLength 200 and value 50, pos=100+11=111, and
            // the remaining part is 200-111=89 wide.
            float pos = lineLength * value / maxValue + blockRect.Width;
            RectangleF rectComplete = new RectangleF(0, lineTop, pos, lineWidth);

            g.FillRectangle(completeBrush, rectComplete);

            RectangleF rectNormal = new RectangleF(pos, lineTop, lineLength - pos, lineWidth);
            g.FillRectangle(normalBrush, rectNormal);

            g.FillEllipse(blockBrush, blockRect);

        }

        /// <summary>
        /// 赋值
        /// </summary>
        public float Value
        {
            get { return value; }
            set
            {
                // Repaints only a full-height strip spanning the old and new knob positions, plus
                // three knob widths of margin.
                Rectangle rect = new Rectangle();

                if (this.value < value)
                {
                    rect.X = (int)Math.Floor(blockRect.X);
                    rect.Y = 0;
                    // Example: lineLength 200, value 10 to 30, knob width 11. The strip starts at
                    // the old X of 20 and is 200*20/100+33=73 wide.
                    rect.Width = (int)(lineLength * (value - this.value) / maxValue + blockRect.Width * 3);
                    rect.Height = Height;
                }
                else if (this.value > value)
                {
                    // When moving left, the strip starts at the new position.
                    rect.X = (int)Math.Floor(lineLength * value / maxValue);
                    rect.Y = 0;
                    rect.Width = (int)(lineLength * (this.value - value) / maxValue + blockRect.Width * 3);
                    rect.Height = Height;
                }
                else
                {
                    // An equal value changes nothing, so there is no repaint.
                    return;
                }
                this.value = value;
                // Unlike setValue, this path does not raise OnValueChanged.
                blockRect.X = lineLength * value / maxValue;

                Invalidate(rect);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {

            if (isMoveBlock)
            {
                // Moves the knob by the mouse travel since the last event, clamps it to
                // 0..lineLength, and maps X 150 of 200 to value 75.
                blockRect.X += e.X - startX;

                if (blockRect.X < 0)
                {
                    blockRect.X = 0;
                }
                if (blockRect.X > lineLength)
                {
                    blockRect.X = lineLength;
                }
                startX = e.X;
                setValue(maxValue * blockRect.X / lineLength);
            }
        }
        /// <summary>
        /// 向外调用，不验证划过的范围
        /// </summary>
        /// <param name="v"></param>
        private void setValue(float v)
        {
            // Raises OnValueChanged with v/maxValue, so 75 gives 0.75, then repaints the whole
            // control.
            value = v;
            if (OnValueChanged != null)
                OnValueChanged(this, v / maxValue);

            Invalidate();
        }
        bool isMoveBlock;
        int startX;
        bool isClick;
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // A press on the knob starts a drag. A press within 5 pixels above or below the line
            // only marks a pending click.
            if (e.X >= blockRect.X && e.X <= blockRect.X + blockRect.Width &&
                e.Y >= blockRect.Y && e.Y <= blockRect.Y + blockRect.Height)
            {
                isMoveBlock = true;
                startX = e.X;
            }
            else if (e.Y >= lineTop - 5 && e.Y <= lineTop + lineWidth + 5)
            {
                isClick = true;
            }
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            isMoveBlock = false;

            // The click takes effect only if the release is also near the line. The knob's left
            // edge then jumps to the release X.
            if (isClick && e.Y >= lineTop - 5 && e.Y <= lineTop + lineWidth + 5)
            {
                blockRect.X = e.X ;

                if (blockRect.X < 0)
                {
                    blockRect.X = 0;
                }
                if (blockRect.X > lineLength)
                {
                    blockRect.X = lineLength;
                }
                startX = e.X;

                setValue(maxValue * blockRect.X / lineLength);
            }
            isClick = false;
        }
    }
}
