using System;
using System.IO;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;

namespace WelsaTra.Tests
{
    /// <summary>Loads WelsaTra.gha once through the host's component server, as Grasshopper does.</summary>
    static class Host
    {
        public static readonly string GhaPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WelsaTra.gha");

        static Host() { Instances.ComponentServer.LoadGHA(GhaPath); }

        /// <summary>A new component, as dropped on the canvas.</summary>
        public static GH_Component Create(string name)
            => Instances.ComponentServer.EmitObject(Instances.ComponentServer.FindObjectByName(name, false, false).ComponentGuid);

        public static IGH_Param Input(GH_Component component, string nickname) => component.Params.Input.Single(p => p.NickName == nickname);

        public static double Number(GH_Component component, string name)
        {
            var data = component.Params.Output.Single(p => p.Name == name).VolatileData;
            return ((Grasshopper.Kernel.Types.GH_Number)data.get_Branch(data.Paths[0])[0]).Value;
        }
    }
}
