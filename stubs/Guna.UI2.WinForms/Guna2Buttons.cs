// Stand-in for the Guna UI2 WinForms library, which this machine's registries don't serve:
// the gradient and circle buttons, with only the members Form1 uses.
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Guna.UI2.WinForms
{
    public class Guna2GradientButton : Button
    {
        public Color FillColor { get; set; } = Color.FromArgb(94, 148, 255);

        public Color FillColor2 { get; set; } = Color.FromArgb(94, 148, 255);

        public int BorderRadius { get; set; }

        public DisabledButtonColors DisabledState { get; } = new DisabledButtonColors();

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            base.OnEnabledChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graphics = e.Graphics;
            graphics.Clear(Parent?.BackColor ?? BackColor);
            graphics.SmoothingMode = SmoothingMode.AntiAlias;
            Rectangle bounds = new Rectangle(0, 0, Width - 1, Height - 1);

            using (GraphicsPath shape = CreateShape(bounds))
            using (var brush = new LinearGradientBrush(
                       new Rectangle(0, 0, Width, Height),
                       Enabled ? FillColor : DisabledState.FillColor,
                       Enabled ? FillColor2 : DisabledState.FillColor2,
                       LinearGradientMode.Horizontal))
            {
                graphics.FillPath(brush, shape);
            }

            TextRenderer.DrawText(
                graphics,
                Text,
                Font,
                ClientRectangle,
                Enabled ? ForeColor : DisabledState.ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }

        protected virtual GraphicsPath CreateShape(Rectangle bounds)
        {
            return RoundedShape.Create(bounds, BorderRadius);
        }
    }

    public class Guna2CircleButton : Guna2GradientButton
    {
        public new Color FillColor
        {
            get => base.FillColor;
            set => base.FillColor = base.FillColor2 = value;
        }

        public ShadowDecoration ShadowDecoration { get; } = new ShadowDecoration();

        protected override GraphicsPath CreateShape(Rectangle bounds)
        {
            var path = new GraphicsPath();
            path.AddEllipse(bounds);
            return path;
        }
    }

    /// <summary>The colours a button paints with while it is disabled.</summary>
    public class DisabledButtonColors
    {
        public Color BorderColor { get; set; }

        public Color CustomBorderColor { get; set; }

        public Color FillColor { get; set; } = Color.FromArgb(169, 169, 169);

        public Color FillColor2 { get; set; } = Color.FromArgb(169, 169, 169);

        public Color ForeColor { get; set; } = Color.FromArgb(141, 141, 141);
    }

    public class ShadowDecoration
    {
        public Enums.ShadowMode Mode { get; set; }
    }
}

namespace Guna.UI2.WinForms.Enums
{
    public enum ShadowMode
    {
        Circle
    }
}
