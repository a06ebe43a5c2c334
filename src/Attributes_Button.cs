/*
 * Adds a clickable strip below a Grasshopper component. Attributes_Button grows the component's
 * bounds during layout, draws a text capsule in the new strip and claims left clicks inside it.
 * Attributes_Export reuses that layout and drawing, and turns the click into a call to its owner's
 * ExportProForma. Layout must run before Render and RespondToMouseDown, because both read
 * ButtonBounds and only Layout sets it.
 */
using System.Drawing;
using System.Windows.Forms;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Attributes;

namespace WelsaTra
{
	public class Attributes_Export : Attributes_Button
	{
		/// <summary>
		/// Hides the base Owner with the concrete owner type so the click handler can call
		/// ExportProForma; the constructor assigns it.
		/// </summary>
		private new ProFormaBase Owner;
		public Attributes_Export(ProFormaBase owner, string buttontext) : base(owner, buttontext)
		{
			ButtonText = buttontext;
			Owner = owner;
		}
		public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
		{
			if (e.Button == MouseButtons.Left && ((RectangleF)ButtonBounds).Contains(e.CanvasLocation))
			{
				Owner.ExportProForma();
				return GH_ObjectResponse.Handled;
			}
			return base.RespondToMouseDown(sender, e);
		}
	}

	public class Attributes_Button : GH_ComponentAttributes
	{
		public string ButtonText = "Button";
		public Attributes_Button(GH_Component owner, string buttontext) : base(owner)
		{
			ButtonText = buttontext;
		}
		protected override void Layout()
		{
			base.Layout();
			Rectangle componentRec = GH_Convert.ToRectangle(Bounds);
			// Example: bounds at Y 100 with height 60 grow to height 82, and the button starts at
			// Y 160. After the 2-pixel inset it spans Y 162 to 180 and is 4 pixels narrower than
			// the component.
			componentRec.Height += 22;
			Rectangle buttonRec = componentRec;
			buttonRec.Y = buttonRec.Bottom - 22;
			buttonRec.Height = 22;
			buttonRec.Inflate(-2, -2);
			Bounds = componentRec;
			ButtonBounds = buttonRec;
		}
		public Rectangle ButtonBounds { get; set; }

		protected override void Render(GH_Canvas canvas, Graphics graphics, GH_CanvasChannel channel)
		{
			base.Render(canvas, graphics, channel);
			if (channel == GH_CanvasChannel.Objects)
			{
				GH_Capsule button = GH_Capsule.CreateTextCapsule(ButtonBounds, ButtonBounds, GH_Palette.Black, ButtonText, 2, 0);
				// A new capsule is built and disposed on every paint, and is drawn in the
				// component's selected and locked state.
				button.Render(graphics, Selected, Owner.Locked, false);
				button.Dispose();
			}
		}
		public override GH_ObjectResponse RespondToMouseDown(GH_Canvas sender, GH_CanvasMouseEvent e)
		{
			// Left clicks on the strip are consumed here without any action, so the base
			// attributes never see them; subclasses override this to act on the click.
			if (e.Button == MouseButtons.Left && ((RectangleF)ButtonBounds).Contains(e.CanvasLocation))
			{
				return GH_ObjectResponse.Handled;
			}
			return base.RespondToMouseDown(sender, e);
		}
	}
}
