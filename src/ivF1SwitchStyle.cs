/*
 * Draws a switch for National Instruments UI controls. The switch is a rounded rectangle or an
 * ellipse of configurable size, centred horizontally in the control. Draw picks the brush from the
 * switch value: a vertical white-to-yellow-green gradient when on, solid gray when off. PaintShape
 * fills the chosen shape. The rounded outline comes from GetRoundRect.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using NationalInstruments.UI;

namespace ivF1
{
    public class ivF1SwitchStyle : SwitchStyle
    {
               public ivF1SwitchStyle()
            {
                ButtonColorTop = Color.White;
                ButtonColorBottom = Color.YellowGreen;
                ShapeType = Shape.Rectangle;
                CornerRadius = 5;
                Height = 24;
                Width = 24;
            }

        public Color ButtonColorTop { get; set; }
        public Color ButtonColorBottom { get; set; }
        public Shape ShapeType { get; set; }
        public int CornerRadius { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public enum Shape
        {
            Round, Rectangle
        }

        public override void Draw(object context, SwitchStyleDrawArgs args)
        {
            int x = args.Bounds.X;
            int y = args.Bounds.Y;
            int centerX = args.Bounds.Width / 2;
            int centerY = args.Bounds.Height / 2;

            // Centres horizontally only; y stays at the top of the bounds. For bounds X=0,
            // Width=100 and switch Width 24, x = 0 + 50 - 12 = 38.
            x += centerX - Width/2;

            Rectangle r = new Rectangle(x, y, Width, Height);

            if (args.Value)
            {
                // Gradient runs from ButtonColorTop at the top edge to ButtonColorBottom at the
                // bottom.
                using (LinearGradientBrush lgbr = new LinearGradientBrush(r, ButtonColorTop, ButtonColorBottom, LinearGradientMode.Vertical))
                {
                    PaintShape(args.Graphics, lgbr, r);
                }
            }
            else
            {
                using (SolidBrush sbr = new SolidBrush(Color.Gray))
                {
                    PaintShape(args.Graphics, sbr, r);
                }
            }
        }

        /// <summary>
        /// Virtual so a subclass can paint other shapes with the brush that Draw has already
        /// chosen.
        /// </summary>
        protected virtual void PaintShape(Graphics g, Brush b, RectangleF rectangle)
        {
            if (ShapeType == Shape.Round)
            {
                g.FillEllipse(b, rectangle);
            }
            else
            {
                using (System.Drawing.Drawing2D.GraphicsPath path = GetRoundRect(g, rectangle, CornerRadius))
                {
                    g.FillPath(b, path);
                }
            }
        }

        /// <summary>
        /// Return a round rect path to draw in the target graphics.
        /// </summary>
        public static System.Drawing.Drawing2D.GraphicsPath GetRoundRect(Graphics g, RectangleF rect, float radius)
        {
            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            // Each corner arc spans a square of side twice the radius; with CornerRadius 5 that
            // square is 10 by 10.
            float d = radius * 2.0F;
            // Arcs go clockwise from the top-right corner. CloseFigure and the implicit joins
            // between arcs supply the straight edges.
            path.AddArc(rect.X + rect.Width - d, rect.Y, d, d, 270, 90);
            path.AddArc(rect.X + rect.Width - d, rect.Y + rect.Height - d, d, d, 0, 90);
            path.AddArc(rect.X, rect.Y + rect.Height - d, d, d, 90, 90);
            path.AddArc(rect.X, rect.Y, d, d, 180, 90);
            path.CloseFigure();
            return path;
        }


    }
}
