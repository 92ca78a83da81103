// Stand-in for the Glass button library (Glass.GlassButton): a plain Windows Forms button with the glow and border colours it is given.
using System.Drawing;
using System.Windows.Forms;

namespace Glass
{
    public class GlassButton : Button
    {
        Color m_outer_border_color = Color.White;

        public Color GlowColor { get; set; } = Color.FromArgb(141, 189, 255);
        public bool FadeOnFocus { get; set; }
        public Color InnerBorderColor { get; set; } = Color.Black;
        public Color OuterBorderColor
        {
            get { return m_outer_border_color; }
            set { m_outer_border_color = value; FlatAppearance.BorderColor = value; }
        }

        protected override void OnMouseEnter(System.EventArgs e) { FlatAppearance.MouseOverBackColor = GlowColor; base.OnMouseEnter(e); }
    }
}
