// Stand-in for the Guna UI2 WinForms library, which this machine's registries don't serve:
// the component that lets a borderless window be dragged by its surface.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Guna.UI2.WinForms
{
    public class Guna2BorderlessForm : Component
    {
        private const double DragOpacity = 0.8;
        private ContainerControl containerControl;
        private Point grabOffset;
        private bool dragging;

        public Guna2BorderlessForm(IContainer container)
        {
            container.Add(this);
        }

        public double DockIndicatorTransparencyValue { get; set; }

        public bool TransparentWhileDrag { get; set; }

        public ContainerControl ContainerControl
        {
            get => containerControl;
            set
            {
                if (containerControl != null)
                {
                    containerControl.MouseDown -= OnMouseDown;
                    containerControl.MouseMove -= OnMouseMove;
                    containerControl.MouseUp -= OnMouseUp;
                }

                containerControl = value;

                if (containerControl != null)
                {
                    containerControl.MouseDown += OnMouseDown;
                    containerControl.MouseMove += OnMouseMove;
                    containerControl.MouseUp += OnMouseUp;
                }
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return;
            }

            Form form = containerControl.FindForm();
            grabOffset = new Point(Cursor.Position.X - form.Left, Cursor.Position.Y - form.Top);
            dragging = true;

            if (TransparentWhileDrag)
            {
                form.Opacity = DragOpacity;
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                // Placed from the screen position, so two components on one window agree.
                containerControl.FindForm().Location =
                    new Point(Cursor.Position.X - grabOffset.X, Cursor.Position.Y - grabOffset.Y);
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            if (dragging)
            {
                dragging = false;
                containerControl.FindForm().Opacity = 1;
            }
        }
    }
}
