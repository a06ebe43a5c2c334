// Stand-in for the Grasshopper SDK, the host program that loads WelsaTra.gha inside Rhino.
// It is not the real SDK: it holds only the types and members that src/ and the example host
// call, written from those callers, and does their work on the values given (loading a .gha,
// the solve cycle, data trees, runtime messages, component menus).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Grasshopper.Kernel.Attributes;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper
{
    public static class Instances
    {
        public static Kernel.GH_ComponentServer ComponentServer { get; } = new Kernel.GH_ComponentServer();
    }
}

namespace Grasshopper.Kernel
{
    public enum GH_ParamAccess { item, list, tree }
    public enum GH_RuntimeMessageLevel { Blank, Remark, Warning, Error }
    public enum GH_Exposure { primary = 2, secondary = 4 }
    public enum GH_LoadingInstruction { Proceed, Abort }

    public abstract class GH_AssemblyInfo
    {
        public virtual string Name => "";
        public virtual Bitmap Icon => null;
        public virtual string Description => "";
        public virtual Guid Id => Guid.Empty;
        public virtual string AuthorName => "";
        public virtual string AuthorContact => "";
        /// <summary>The path of the .gha this info was loaded from.</summary>
        public string Location { get; internal set; }
    }

    public abstract class GH_AssemblyPriority
    {
        public abstract GH_LoadingInstruction PriorityLoad();
    }

    /// <summary>
    /// Loads plug-ins and keeps what they register: assembly infos, category icons and symbols,
    /// and one prototype of each component they offer.
    /// </summary>
    public class GH_ComponentServer
    {
        readonly List<GH_AssemblyInfo> assemblies = new List<GH_AssemblyInfo>();
        readonly List<GH_Component> components = new List<GH_Component>();
        readonly Dictionary<string, Image> categoryIcons = new Dictionary<string, Image>();
        readonly Dictionary<string, char> categorySymbols = new Dictionary<string, char>();

        /// <summary>
        /// Here the proxies are full component instances, so callers read Name and Category on them
        /// directly. In Grasshopper, ObjectProxies and FindObjectByName give IGH_ObjectProxy
        /// entries whose names and category sit in Desc.
        /// </summary>
        public IList<GH_Component> ObjectProxies => components.AsReadOnly();

        /// <summary>
        /// Loads a .gha: its own dependencies resolve from its folder, only the types that load are
        /// used, every GH_AssemblyPriority runs first, then the infos are registered and one
        /// instance of each component is made. False when it was loaded before or a priority
        /// aborted.
        /// </summary>
        public bool LoadGHA(string path)
        {
            path = Path.GetFullPath(path);
            string folder = Path.GetDirectoryName(path);
            AppDomain.CurrentDomain.AssemblyResolve += (sender, e) =>
            {
                string file = Path.Combine(folder, new AssemblyName(e.Name).Name + ".dll");
                return File.Exists(file) ? System.Reflection.Assembly.LoadFrom(file) : null;
            };
            string fullName = AssemblyName.GetAssemblyName(path).FullName;
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.FullName == fullName)
                ?? System.Reflection.Assembly.LoadFrom(path);
            if (assemblies.Any(info => info.GetType().Assembly == assembly)) return false;

            Type[] types;
            try { types = assembly.GetTypes(); }
            catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
            var creatable = types.Where(t => !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToList();

            foreach (var type in creatable.Where(typeof(GH_AssemblyPriority).IsAssignableFrom))
            {
                if (((GH_AssemblyPriority)Activator.CreateInstance(type)).PriorityLoad() == GH_LoadingInstruction.Abort) return false;
            }
            foreach (var type in creatable.Where(typeof(GH_AssemblyInfo).IsAssignableFrom))
            {
                var info = (GH_AssemblyInfo)Activator.CreateInstance(type);
                info.Location = path;
                assemblies.Add(info);
            }
            foreach (var type in creatable.Where(typeof(GH_Component).IsAssignableFrom))
            {
                components.Add((GH_Component)Activator.CreateInstance(type));
            }
            return true;
        }

        public GH_AssemblyInfo FindAssembly(Guid id) => assemblies.FirstOrDefault(info => info.Id == id);

        /// <summary>Matches a component's name; fuzzy also accepts its nickname.</summary>
        public GH_Component FindObjectByName(string name, bool ignoreCase, bool fuzzy)
        {
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return components.FirstOrDefault(c => string.Equals(c.Name, name, comparison))
                ?? (fuzzy ? components.FirstOrDefault(c => string.Equals(c.NickName, name, comparison)) : null);
        }

        /// <summary>A new instance of an offered component, as placing it on the canvas makes.</summary>
        public GH_Component EmitObject(Guid componentGuid)
        {
            var prototype = components.FirstOrDefault(c => c.ComponentGuid == componentGuid);
            return prototype == null ? null : (GH_Component)Activator.CreateInstance(prototype.GetType());
        }

        public void AddCategoryIcon(string category, Image icon) => categoryIcons[category] = icon;
        public void AddCategorySymbolName(string category, char symbol) => categorySymbols[category] = symbol;
        public Image GetCategoryIcon(string category) => categoryIcons.TryGetValue(category, out var icon) ? icon : null;
        public char GetCategorySymbolName(string category) => categorySymbols.TryGetValue(category, out var symbol) ? symbol : '\0';
    }

    public abstract class GH_DocumentObject
    {
        protected GH_DocumentObject(string name, string nickname, string description, string category, string subCategory)
        {
            Name = name;
            NickName = nickname;
            Description = description;
            Category = category;
            SubCategory = subCategory;
        }

        public string Name { get; }
        public string NickName { get; }
        public string Description { get; }
        public string Category { get; }
        public string SubCategory { get; }
        public abstract Guid ComponentGuid { get; }
        public virtual GH_Exposure Exposure => GH_Exposure.primary;
        protected virtual Bitmap Icon => null;
        public Bitmap Icon_24x24 => Icon;

        public static ToolStripMenuItem Menu_AppendItem(ToolStripDropDown menu, string text, EventHandler click = null, bool enabled = true, bool @checked = false)
        {
            var item = new ToolStripMenuItem(text) { Enabled = enabled, Checked = @checked };
            if (click != null) item.Click += click;
            menu.Items.Add(item);
            return item;
        }
    }

    public interface IGH_DataAccess
    {
        bool GetData<T>(int index, ref T destination);
        bool GetDataList<T>(int index, List<T> list);
        bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo;
        bool SetData(int index, object data);
        bool SetDataList(int index, IEnumerable data);
        bool SetDataTree(int index, IGH_Structure tree);
    }

    public abstract class GH_Component : GH_DocumentObject
    {
        readonly List<KeyValuePair<GH_RuntimeMessageLevel, string>> messages = new List<KeyValuePair<GH_RuntimeMessageLevel, string>>();
        protected GH_ComponentAttributes m_attributes;

        protected GH_Component(string name, string nickname, string description, string category, string subCategory)
            : base(name, nickname, description, category, subCategory)
        {
            RegisterInputParams(new GH_InputParamManager(this));
            RegisterOutputParams(new GH_OutputParamManager(this));
            CreateAttributes();
        }

        public GH_ComponentParamServer Params { get; } = new GH_ComponentParamServer();
        public GH_ComponentAttributes Attributes => m_attributes;
        public bool Locked { get; set; }

        public virtual void CreateAttributes() { m_attributes = new GH_ComponentAttributes(this); }
        protected abstract void RegisterInputParams(GH_InputParamManager pManager);
        protected abstract void RegisterOutputParams(GH_OutputParamManager pManager);
        protected abstract void SolveInstance(IGH_DataAccess DA);
        protected virtual void AppendAdditionalComponentMenuItems(ToolStripDropDown menu) { }

        /// <summary>The right-click menu: the name, Enabled, then the component's own items.</summary>
        public void AppendMenuItems(ToolStripDropDown menu)
        {
            // This stub's menu holds only the name and Enabled. Grasshopper's component menu also
            // carries items such as Preview, Bake and Help.
            Menu_AppendItem(menu, Name);
            Menu_AppendItem(menu, "Enabled", (sender, e) => Locked = !Locked, true, !Locked);
            AppendAdditionalComponentMenuItems(menu);
        }

        public void AddRuntimeMessage(GH_RuntimeMessageLevel level, string text) => messages.Add(new KeyValuePair<GH_RuntimeMessageLevel, string>(level, text));
        public IList<string> RuntimeMessages(GH_RuntimeMessageLevel level) => messages.Where(m => m.Key == level).Select(m => m.Value).ToList();

        /// <summary>
        /// One solution: each input collects its data, the outputs and messages are cleared and
        /// SolveInstance runs once. An exception becomes an error message, as on the canvas.
        /// </summary>
        public void ComputeData()
        {
            messages.Clear();
            // Optional is never read here, so a required input left empty still lets SolveInstance
            // run. Grasshopper instead warns that the input failed to collect data and skips the
            // solve.
            foreach (var param in Params.Input) param.CollectData();
            foreach (var param in Params.Output) param.ClearData();
            if (Locked) return;
            // SolveInstance runs exactly once in this stub, reading only the first item of an item
            // input. Grasshopper runs it once per iteration over the inputs' data, so an item
            // input holding three items gives three solutions.
            try { SolveInstance(new GH_DataAccess(this)); }
            catch (Exception e) { AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Solution exception: " + e.Message); }
        }

        public class GH_InputParamManager
        {
            readonly GH_Component owner;
            internal GH_InputParamManager(GH_Component owner) { this.owner = owner; }
            public IGH_Param this[int index] => owner.Params.Input[index];

            int Add<T>(GH_PersistentParam<T> param, string name, string nickname, string description, GH_ParamAccess access, object[] defaults) where T : class, IGH_Goo
            {
                param.Name = name;
                param.NickName = nickname;
                param.Description = description;
                param.Access = access;
                param.SetPersistentData(defaults);
                owner.Params.Input.Add(param);
                return owner.Params.Input.Count - 1;
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_Number(), name, nickname, description, access, new object[0]);
            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access, double @default) => Add(new Param_Number(), name, nickname, description, access, new object[] { @default });
            public int AddIntegerParameter(string name, string nickname, string description, GH_ParamAccess access, int @default) => Add(new Param_Integer(), name, nickname, description, access, new object[] { @default });
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_String(), name, nickname, description, access, new object[0]);
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access, string @default) => Add(new Param_String(), name, nickname, description, access, new object[] { @default });
            public int AddGenericParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_GenericObject(), name, nickname, description, access, new object[0]);
        }

        public class GH_OutputParamManager
        {
            readonly GH_Component owner;
            internal GH_OutputParamManager(GH_Component owner) { this.owner = owner; }

            int Add(IGH_Param param)
            {
                owner.Params.Output.Add(param);
                return owner.Params.Output.Count - 1;
            }

            public int AddNumberParameter(string name, string nickname, string description, GH_ParamAccess access = GH_ParamAccess.item) => Add(new Param_Number { Name = name, NickName = nickname, Description = description, Access = access });
            public int AddTextParameter(string name, string nickname, string description, GH_ParamAccess access) => Add(new Param_String { Name = name, NickName = nickname, Description = description, Access = access });
        }
    }

    public class GH_ComponentParamServer
    {
        public List<IGH_Param> Input { get; } = new List<IGH_Param>();
        public List<IGH_Param> Output { get; } = new List<IGH_Param>();
    }

    public interface IGH_Param
    {
        string Name { get; }
        string NickName { get; }
        string Description { get; }
        GH_ParamAccess Access { get; }
        bool Optional { get; set; }
        IGH_Structure VolatileData { get; }
        void CollectData();
        void ClearData();
        void AddVolatileData(GH_Path path, int index, object data);
        /// <summary>Replaces the persistent data; each item is cast to the parameter's type.</summary>
        void SetPersistentData(params object[] values);
        /// <summary>Replaces the persistent data; branch i goes to path {i}.</summary>
        void SetPersistentDataTree(IEnumerable<IEnumerable<object>> branches);
    }

    /// <summary>
    /// A parameter of one goo type. With no wire into it, an input solves with its persistent data
    /// (the registered default, or what the host set).
    /// </summary>
    public class GH_PersistentParam<T> : IGH_Param where T : class, IGH_Goo
    {
        public string Name { get; set; }
        public string NickName { get; set; }
        public string Description { get; set; }
        public GH_ParamAccess Access { get; set; }
        public bool Optional { get; set; }
        public GH_Structure<T> PersistentData { get; } = new GH_Structure<T>();
        public GH_Structure<T> VolatileData { get; private set; } = new GH_Structure<T>();
        IGH_Structure IGH_Param.VolatileData => VolatileData;

        public void CollectData() => VolatileData = PersistentData.Duplicate();
        public void ClearData() => VolatileData = new GH_Structure<T>();
        public void AddVolatileData(GH_Path path, int index, object data) => VolatileData.Insert(Cast(data), path, index);
        public void SetPersistentData(params object[] values) => SetPersistentDataTree(new[] { values });

        public void SetPersistentDataTree(IEnumerable<IEnumerable<object>> branches)
        {
            PersistentData.ClearData();
            int index = 0;
            foreach (var branch in branches)
            {
                var path = new GH_Path(index++);
                foreach (var value in branch)
                {
                    var goo = Cast(value) ?? throw new FormatException($"{Name}: '{value}' is not a {typeof(T).Name}.");
                    PersistentData.Append(goo, path);
                }
            }
        }

        /// <summary>The value as this parameter's goo type, or null when it does not convert.</summary>
        static T Cast(object data)
        {
            if (data == null || data is T) return data as T;
            if (typeof(T) == typeof(IGH_Goo)) return (T)GH_Convert.ToGoo(data);
            var goo = (T)Activator.CreateInstance(typeof(T));
            return goo.CastFrom(data) ? goo : null;
        }
    }

    public class Param_Number : GH_PersistentParam<GH_Number> { }
    public class Param_Integer : GH_PersistentParam<GH_Integer> { }
    public class Param_String : GH_PersistentParam<GH_String> { }
    public class Param_GenericObject : GH_PersistentParam<IGH_Goo> { }

    /// <summary>
    /// What SolveInstance reads and writes. The solve runs once, so an item input gives its first
    /// item and a list input gives every item it holds.
    /// </summary>
    class GH_DataAccess : IGH_DataAccess
    {
        readonly GH_Component owner;
        public GH_DataAccess(GH_Component owner) { this.owner = owner; }

        IEnumerable<IGH_Goo> Items(int index)
        {
            var data = owner.Params.Input[index].VolatileData;
            return data.Paths.SelectMany(path => data.get_Branch(path).Cast<IGH_Goo>()).Where(item => item != null);
        }

        bool Convert<T>(IGH_Goo item, out T value)
        {
            if (item is T same) { value = same; return true; }
            if (item.CastTo(out value)) return true;
            owner.AddRuntimeMessage(GH_RuntimeMessageLevel.Error, $"Data conversion failed from {item.GetType().Name} to {typeof(T).Name}");
            return false;
        }

        public bool GetData<T>(int index, ref T destination)
        {
            var item = Items(index).FirstOrDefault();
            if (item == null || !Convert(item, out T value)) return false;
            destination = value;
            return true;
        }

        public bool GetDataList<T>(int index, List<T> list)
        {
            int count = list.Count;
            foreach (var item in Items(index))
            {
                if (Convert(item, out T value)) list.Add(value);
            }
            return list.Count > count;
        }

        public bool GetDataTree<T>(int index, out GH_Structure<T> tree) where T : IGH_Goo
        {
            var data = owner.Params.Input[index].VolatileData;
            tree = new GH_Structure<T>();
            foreach (var path in data.Paths)
            {
                tree.AppendRange(data.get_Branch(path).OfType<T>(), path);
            }
            return tree.DataCount > 0;
        }

        public bool SetData(int index, object data)
        {
            var param = owner.Params.Output[index];
            param.ClearData();
            if (data != null) param.AddVolatileData(new GH_Path(0), 0, data);
            return true;
        }

        public bool SetDataList(int index, IEnumerable data)
        {
            var param = owner.Params.Output[index];
            param.ClearData();
            int i = 0;
            foreach (var item in data) param.AddVolatileData(new GH_Path(0), i++, item);
            return true;
        }

        public bool SetDataTree(int index, IGH_Structure tree)
        {
            var param = owner.Params.Output[index];
            param.ClearData();
            foreach (var path in tree.Paths)
            {
                int i = 0;
                foreach (var item in tree.get_Branch(path)) param.AddVolatileData(path, i++, item);
            }
            return true;
        }
    }

    public static class GH_Convert
    {
        public static Rectangle ToRectangle(RectangleF rectangle) => Rectangle.Round(rectangle);

        public static bool ToGUID_Primary(object data, ref Guid destination)
        {
            if (data is IGH_Goo goo) data = goo.ScriptVariable();
            if (data is Guid id) { destination = id; return true; }
            return data is string text && Guid.TryParse(text, out destination);
        }

        public static bool ToGHNumber_Primary(object data, ref GH_Number destination)
        {
            var number = new GH_Number();
            if (!number.CastFrom(data)) return false;
            destination = number;
            return true;
        }

        /// <summary>Wraps a plain value in the goo type that holds it.</summary>
        public static IGH_Goo ToGoo(object data)
        {
            switch (data)
            {
                case IGH_Goo goo: return goo;
                case double number: return new GH_Number(number);
                case int integer: return new GH_Integer(integer);
                case Guid id: return new GH_Guid(id);
                default: return new GH_String(System.Convert.ToString(data, CultureInfo.InvariantCulture));
            }
        }
    }
}

namespace Grasshopper.Kernel.Types
{
    public interface IGH_Goo
    {
        bool CastFrom(object source);
        bool CastTo<Q>(out Q target);
        object ScriptVariable();
    }

    public abstract class GH_Goo<T> : IGH_Goo
    {
        public T Value { get; set; }

        public abstract bool CastFrom(object source);

        public bool CastTo<Q>(out Q target)
        {
            try
            {
                target = Value is Q same ? same : (Q)Convert.ChangeType(Value, typeof(Q), CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                target = default;
                return false;
            }
        }

        public object ScriptVariable() => Value;

        protected bool Set(T value)
        {
            Value = value;
            return true;
        }

        /// <summary>The plain value of a goo, or the object itself.</summary>
        protected static object Unwrap(object source) => source is IGH_Goo goo ? goo.ScriptVariable() : source;

        public override string ToString() => Convert.ToString(Value, CultureInfo.InvariantCulture);
    }

    public class GH_Number : GH_Goo<double>
    {
        public GH_Number() { }
        public GH_Number(double value) { Value = value; }

        public override bool CastFrom(object source)
        {
            source = Unwrap(source);
            if (source is string text) return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var parsed) && Set(parsed);
            return source is IConvertible && !(source is bool) && Set(Convert.ToDouble(source, CultureInfo.InvariantCulture));
        }
    }

    public class GH_Integer : GH_Goo<int>
    {
        public GH_Integer() { }
        public GH_Integer(int value) { Value = value; }

        public override bool CastFrom(object source)
        {
            source = Unwrap(source);
            if (source is string text) return int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed) && Set(parsed);
            return (source is int || source is double) && Set(Convert.ToInt32(source, CultureInfo.InvariantCulture));
        }
    }

    public class GH_String : GH_Goo<string>
    {
        public GH_String() { }
        public GH_String(string value) { Value = value; }

        public override bool CastFrom(object source)
        {
            source = Unwrap(source);
            Value = Convert.ToString(source, CultureInfo.InvariantCulture);
            return source != null;
        }
    }

    public class GH_Guid : GH_Goo<Guid>
    {
        public GH_Guid() { }
        public GH_Guid(Guid value) { Value = value; }

        public override bool CastFrom(object source)
        {
            var id = Guid.Empty;
            return GH_Convert.ToGUID_Primary(Unwrap(source), ref id) && Set(id);
        }
    }
}
