// Stand-in for the Grasshopper canvas (part of the host's SDK; see Kernel.cs): component
// attributes with their bounds, drawing and mouse handling, as the canvas uses them.
using System;
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;

namespace Grasshopper.GUI.Canvas
{
    public enum GH_CanvasChannel { Wires, Objects, Overlay }
    public enum GH_ObjectResponse { Ignore, Handled }
    public enum GH_Palette { Normal, Black }

    /// <summary>The canvas a component is drawn on and clicked in.</summary>
    public class GH_Canvas { }

    /// <summary>A rounded box with centred text, drawn with System.Drawing.</summary>
    public class GH_Capsule : IDisposable
    {
        Rectangle box;
        Rectangle textBox;
        GH_Palette palette;
        string text;

        public static GH_Capsule CreateTextCapsule(Rectangle box, Rectangle textbox, GH_Palette palette, string text, int radius, int highlight)
            => new GH_Capsule { box = box, textBox = textbox, palette = palette, text = text };

        public void Render(Graphics graphics, bool selected, bool locked, bool hidden)
        {
            if (hidden) return;
            var fill = locked ? Color.Gray : palette == GH_Palette.Black ? Color.Black : Color.WhiteSmoke;
            using (var brush = new SolidBrush(fill))
            using (var pen = new Pen(selected ? Color.Green : Color.DimGray))
            using (var textBrush = new SolidBrush(palette == GH_Palette.Black ? Color.White : Color.Black))
            using (var format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
            {
                graphics.FillRectangle(brush, box);
                graphics.DrawRectangle(pen, box);
                graphics.DrawString(text, SystemFonts.DefaultFont, textBrush, textBox, format);
            }
        }

        public void Dispose() { }
    }
}

namespace Grasshopper.GUI
{
    public class GH_CanvasMouseEvent
    {
        public GH_CanvasMouseEvent(MouseButtons button, PointF canvasLocation)
        {
            Button = button;
            CanvasLocation = canvasLocation;
        }

        public MouseButtons Button { get; }
        public PointF CanvasLocation { get; }
    }
}

namespace Grasshopper.Kernel.Attributes
{
    /// <summary>
    /// A component's place on the canvas: a box 120 wide with 20 per parameter row, whose top left
    /// corner is the pivot.
    /// </summary>
    public class GH_ComponentAttributes
    {
        public GH_ComponentAttributes(GH_Component owner) { Owner = owner; }

        public GH_Component Owner { get; }
        public PointF Pivot { get; set; }
        public RectangleF Bounds { get; set; }
        public bool Selected { get; set; }

        /// <summary>The canvas lays a component out before it is drawn or clicked.</summary>
        public void ExpireLayout() => Layout();

        protected virtual void Layout()
        {
            int rows = Math.Max(1, Math.Max(Owner.Params.Input.Count, Owner.Params.Output.Count));
            Bounds = new RectangleF(Pivot.X, Pivot.Y, 120, 20 * rows);
        }

        protected virtual void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
        {
            if (channel != GH_CanvasChannel.Objects) return;
            var box = GH_Convert.ToRectangle(Bounds);
            using (var capsule = GH_Capsule.CreateTextCapsule(box, box, GH_Palette.Normal, Owner.NickName, 3, 0))
            {
                capsule.Render(graphics, Selected, Owner.Locked, false);
            }
        }

        public virtual GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e) => GH_ObjectResponse.Ignore;
    }
}
