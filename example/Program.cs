/*
 * Runs one WelsaTra component from the command line instead of inside Rhino. With no arguments it
 * lists every loaded component by tab and panel. Otherwise args[0] picks the component, and the
 * remaining arguments are split into options and NAME=VALUE inputs, which become the component's
 * persistent data. After a single ComputeData it prints each output branch, then optionally clicks
 * the button strip or a menu item, and lists the runtime messages last. Exit code 0 means it ran,
 * including the listing; 1 means no such component or input.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Grasshopper;
using Grasshopper.GUI;
using Grasshopper.GUI.Canvas;
using Grasshopper.Kernel;

namespace WelsaTraHost
{
    /// <summary>
    /// Does the host's part for one component: loads WelsaTra.gha from this folder, places the
    /// named component, sets NAME=VALUE inputs, solves once and prints the outputs and messages.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms objects such as the ToolStripDropDown built for --menu expect a
        /// single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            var server = Instances.ComponentServer;
            // The .gha is looked for beside the executable, not in the working directory, so the
            // host can be started from any folder.
            server.LoadGHA(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelsaTra.gha"));
            if (args.Length == 0)
            {
                // Grouping is by the (Category, SubCategory) pair, so a panel name used under two
                // tabs is listed once per tab.
                foreach (var group in server.ObjectProxies.GroupBy(c => (c.Category, c.SubCategory)))
                {
                    Console.WriteLine($"Tab {group.Key.Category}, panel {group.Key.SubCategory}:");
                    foreach (var offered in group.OrderBy(c => c.Name)) Console.WriteLine($"  {offered.Name} ({offered.NickName}): {offered.Description}");
                }
                return 0;
            }

            // The name match ignores case, and when no name matches a nickname match is accepted.
            var prototype = server.FindObjectByName(args[0], true, true);
            if (prototype == null)
            {
                Console.Error.WriteLine($"No component named {args[0]}.");
                return 1;
            }
            // A new instance of the prototype's type, so the inputs set below never touch the
            // object the server keeps.
            var component = server.EmitObject(prototype.ComponentGuid);
            // The document is set before any solve because Assembly checks its layer input against
            // Rhino.RhinoDoc.ActiveDoc.
            Rhino.RhinoDoc.ActiveDoc = new Rhino.RhinoDoc();
            var ids = new List<Guid>();
            var inputs = new List<string>();
            bool click = false;
            string menuItem = null;
            // Options may appear anywhere after the component name; --model and --menu consume the
            // next argument, and anything else is taken as an input assignment.
            for (int i = 1; i < args.Length; i++)
            {
                if (args[i] == "--model") ids = Model.Load(args[++i]);
                else if (args[i] == "--click") click = true;
                else if (args[i] == "--menu") menuItem = args[++i];
                else inputs.Add(args[i]);
            }

            foreach (var arg in inputs)
            {
                int split = arg.IndexOf('=');
                // With "N=FLOOR" split is 1, giving name "N" and value "FLOOR"; without '=' split
                // is -1, so the name is empty and the value is the whole argument.
                string name = arg.Substring(0, Math.Max(split, 0));
                // Full names are tried before nicknames, both compared exactly, so "Materials" and
                // "M" reach the same input.
                var input = component.Params.Input.FirstOrDefault(p => p.Name == name) ?? component.Params.Input.FirstOrDefault(p => p.NickName == name);
                if (input == null)
                {
                    Console.Error.WriteLine($"{component.Name} has no input named {name}.");
                    return 1;
                }
                string value = arg.Substring(split + 1);
                // '|' separates branches and ';' separates items, so "a;b|c" gives {0} = a, b and
                // {1} = c. An empty value gives no branches, which clears the persistent data,
                // including a registered default.
                input.SetPersistentDataTree(value.Length == 0 ? new List<object>[0] : value.Split('|').Select(branch => branch.Split(';').Select(item => Parse(item, ids))));
            }

            // The solve comes before the click and menu options, so those act on a component that
            // has already run once.
            component.ComputeData();
            Print(component);
            if (click) Click(component);
            if (menuItem != null) ClickMenuItem(component, menuItem);
            // Messages are listed after the click and menu item, so any that are added while those
            // run appear along with the solve's.
            PrintMessages(component);
            return 0;
        }

        /// <summary>#N is object N of the model, a GUID text is that id, "" is empty text.</summary>
        static object Parse(string item, List<Guid> ids)
        {
            // "#2" gives ids[2], the third id read by --model; "#x" fails the integer parse and
            // falls through to the checks below.
            if (item.StartsWith("#") && int.TryParse(item.Substring(1), out int index)) return ids[index];
            if (Guid.TryParse(item, out Guid id)) return id;
            // The text "" (two quote marks) is the only way to pass an empty string as an item,
            // since an empty value clears the whole input.
            return item == "\"\"" ? "" : item;
        }

        /// <summary>
        /// Lays the component out and sends a left mouse-down at the centre of the strip under its
        /// body, where the Update and Export buttons are drawn (the bottom 22 px of its bounds).
        /// </summary>
        static void Click(GH_Component component)
        {
            var attributes = component.Attributes;
            attributes.ExpireLayout();
            var bounds = attributes.Bounds;
            // For bounds with X 100, width 80 and bottom 200 the point is (140, 189): horizontally
            // centred and 11 px above the bottom, the middle of the 22 px strip.
            var centre = new PointF(bounds.X + bounds.Width / 2, bounds.Bottom - 11);
            try
            {
                var response = attributes.RespondToMouseDown(new GH_Canvas(), new GH_CanvasMouseEvent(MouseButtons.Left, centre));
                Console.WriteLine($"Left click at {centre.X},{centre.Y}: {response}");
            }
            catch (Exception e)
            {
                Console.WriteLine($"Left click at {centre.X},{centre.Y} failed: {e.GetType().Name}: {e.Message}");
            }
        }

        /// <summary>
        /// Builds the right-click menu, lists it and clicks the item; an exception from its
        /// handler is shown as Grasshopper shows it, and the program goes on.
        /// </summary>
        static void ClickMenuItem(GH_Component component, string text)
        {
            var menu = new ToolStripDropDown();
            component.AppendMenuItems(menu);
            var items = menu.Items.Cast<ToolStripItem>().ToList();
            // The whole menu is printed before the search, so a mistyped item still shows the
            // texts that exist.
            Console.WriteLine("Menu: " + string.Join(" | ", items.Select(item => item.Text)));
            // The match is exact and case-sensitive against each item's Text, and the first match
            // wins.
            var chosen = items.FirstOrDefault(item => item.Text == text);
            if (chosen == null)
            {
                Console.WriteLine($"No menu item {text}.");
                return;
            }
            try
            {
                chosen.PerformClick();
                Console.WriteLine($"Clicked {text}.");
            }
            catch (Exception e)
            {
                Console.WriteLine($"{text} failed: {e.GetType().Name}: {e.Message}");
            }
        }

        static void Print(GH_Component component)
        {
            Console.WriteLine($"{component.Name} ({component.NickName})");
            foreach (var output in component.Params.Output)
            {
                Console.WriteLine($"  {output.Name} ({output.NickName})");
                foreach (var path in output.VolatileData.Paths)
                {
                    // Items are joined with "; " using their ToString, so an output with no data
                    // prints only its name line.
                    Console.WriteLine($"    {path}: {string.Join("; ", output.VolatileData.get_Branch(path).Cast<object>())}");
                }
            }
        }

        static void PrintMessages(GH_Component component)
        {
            // Messages come out grouped by level in the enum's declared order.
            foreach (GH_RuntimeMessageLevel level in Enum.GetValues(typeof(GH_RuntimeMessageLevel)))
            {
                foreach (var message in component.RuntimeMessages(level)) Console.WriteLine($"{level}: {message.Replace("\r\n", "\n")}");
            }
        }
    }
}
