/*
 * Paints a Panel as a pill-shaped outline. Each paint builds a closed path of four arcs, with a
 * radius of half the height, joined by straight edges. It strokes the path with borderColor at the
 * set alpha and fills it with FillColor. Setting FillColor repaints at once; setting BorderColor
 * only stores the color until the next paint.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Drawing;

namespace peldetra
{
    public class Shape : Panel
    {
        public Shape()
        {
            this.BorderStyle = BorderStyle.None;
        }
        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
            }
        }

        public Color FillColor
        {
            get
            {
                return this.fillColor;
            }
            set
            {
                this.fillColor = value;
                this.Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // A new brush and pen are made for every paint and disposed at the end.
            SolidBrush SolidBrush = new SolidBrush(this.fillColor);
            Pen p = new Pen(Color.FromArgb(this.alpha, this.borderColor), borderWidth);//255代表Alpha通道的值，与Alpha颜色分量联合构成半透明的颜色
            p.DashStyle = DashStyle.Solid;

            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;//设置图像的品质
            using (GraphicsPath path = createGraphicsPath())
            {
                e.Graphics.DrawPath(p, path);//画出边框
                // The fill is drawn after the border, so it covers the inner half of the stroke.
                e.Graphics.FillPath(SolidBrush, path);//做一个填充
            }

            p.Dispose();
            SolidBrush.Dispose();
        }

        GraphicsPath createGraphicsPath()
        {
            //CurvePath                       
            GraphicsPath path = new GraphicsPath();

            // A radius of half the height makes the end arcs meet; for example, Height 30 gives
            // 30x30 arc bounds.
            radius = this.Height / 2;

            path.AddArc(new Rectangle(0,0, radius*2, radius*2), 180, 90);
            path.AddLine(radius, 0, this.Width - radius, 0);

            // Subtracting borderWidth on the right and bottom keeps the stroke inside the client
            // area.
            path.AddArc(new Rectangle(this.Width - borderWidth - radius * 2, 0, radius * 2, radius*2),270,90);
            path.AddLine(this.Width - borderWidth, radius + borderWidth, this.Width - borderWidth, this.Height - radius - borderWidth);

            path.AddArc(new Rectangle(this.Width - borderWidth - radius*2, this.Height - borderWidth -radius*2, radius*2, radius*2), 0, 90);
            path.AddLine(radius, this.Height - borderWidth, this.Width - radius, this.Height - borderWidth);
            
            path.AddArc(new Rectangle(0, this.Height - radius*2, radius * 2, radius * 2 - borderWidth), 90, 90);
            path.AddLine(0, radius, 0, this.Height - radius);


            return path;

        }

        int radius;
        Color borderColor = Color.FromArgb(255, 2, 2, 2);
        Color fillColor = Color.White;
        int alpha = 255;
        int borderWidth = 1;
    }
}
