using System;
using System.IO;
using System.Linq;
using Grasshopper;
using Grasshopper.Kernel;
using Grasshopper.Kernel.Types;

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

        /// <summary>
        /// A new component with the given inputs (by nickname) solved once; an object[][] value
        /// gives one branch per array, an object[] one list.
        /// </summary>
        public static GH_Component Solve(string name, params (string nickname, object value)[] inputs)
        {
            var component = Create(name);
            foreach (var (nickname, value) in inputs)
            {
                var input = component.Params.Input.First(p => p.NickName == nickname);
                if (value is object[][] tree) input.SetPersistentDataTree(tree);
                else if (value is object[] list) input.SetPersistentData(list);
                else input.SetPersistentData(value);
            }
            component.ComputeData();
            return component;
        }

        /// <summary>The numbers of one output branch, by output name and branch number.</summary>
        public static double[] Numbers(GH_Component component, string name, int branch = 0)
        {
            var data = component.Params.Output.Single(p => p.Name == name).VolatileData;
            return data.get_Branch(data.Paths[branch]).Cast<GH_Number>().Select(n => n.Value).ToArray();
        }

        public static double Number(GH_Component component, string name) => Numbers(component, name).Single();

        public static bool NoOutputs(GH_Component component) => component.Params.Output.All(p => p.VolatileData.DataCount == 0);
    }
}
