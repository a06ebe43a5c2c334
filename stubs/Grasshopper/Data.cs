// Stand-in for Grasshopper's data trees (part of the host's SDK; see Kernel.cs): branches of
// items under paths such as {0} or {0;1}, kept in the order they were first added.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;

namespace Grasshopper.Kernel.Data
{
    public class GH_Path : IEquatable<GH_Path>
    {
        readonly int[] indices;
        public GH_Path(params int[] indices) { this.indices = (int[])indices.Clone(); }

        public bool Equals(GH_Path other) => other != null && indices.SequenceEqual(other.indices);
        public override bool Equals(object obj) => Equals(obj as GH_Path);
        public override int GetHashCode() => indices.Aggregate(17, (hash, index) => hash * 31 + index);
        public override string ToString() => "{" + string.Join(";", indices) + "}";
    }

    /// <summary>What any tree offers to the parameters and the host: its paths and branches.</summary>
    public interface IGH_Structure
    {
        IList<GH_Path> Paths { get; }
        IList get_Branch(GH_Path path);
        int DataCount { get; }
    }

    public class GH_Structure<T> : IGH_Structure where T : IGH_Goo
    {
        readonly List<GH_Path> paths = new List<GH_Path>();

        public IList<GH_Path> Paths => paths.AsReadOnly();
        public List<List<T>> Branches { get; } = new List<List<T>>();
        public int PathCount => paths.Count;
        public int DataCount => Branches.Sum(branch => branch.Count);

        public GH_Path get_Path(int index) => paths[index];
        public IList get_Branch(int index) => Branches[index];
        public IList get_Branch(GH_Path path) => Find(path);
        public List<T> get_DataList(GH_Path path) => Find(path);

        List<T> Find(GH_Path path)
        {
            int index = paths.IndexOf(path);
            return index < 0 ? null : Branches[index];
        }

        List<T> EnsurePath(GH_Path path)
        {
            var branch = Find(path);
            if (branch != null) return branch;
            paths.Add(path);
            Branches.Add(new List<T>());
            return Branches[Branches.Count - 1];
        }

        public void Append(T data) => Append(data, paths.Count == 0 ? new GH_Path(0) : paths[paths.Count - 1]);
        public void Append(T data, GH_Path path) => EnsurePath(path).Add(data);
        public void AppendRange(IEnumerable<T> data, GH_Path path) => EnsurePath(path).AddRange(data);

        /// <summary>Puts data at index in the branch, padding the branch with nulls if it is shorter.</summary>
        public void Insert(T data, GH_Path path, int index)
        {
            var branch = EnsurePath(path);
            while (branch.Count <= index) branch.Add(default);
            branch[index] = data;
        }

        public void ClearData()
        {
            paths.Clear();
            Branches.Clear();
        }

        public GH_Structure<T> Duplicate()
        {
            // In this stub the copy shares the item objects, since AppendRange adds the same
            // references. Grasshopper's Duplicate copies each item, and its ShallowDuplicate is
            // the one that shares them.
            var copy = new GH_Structure<T>();
            for (int i = 0; i < paths.Count; i++) copy.AppendRange(Branches[i], paths[i]);
            return copy;
        }
    }
}

namespace Grasshopper
{
    public class DataTree<T> : IGH_Structure
    {
        readonly List<GH_Path> paths = new List<GH_Path>();
        readonly List<List<T>> branches = new List<List<T>>();

        public IList<GH_Path> Paths => paths.AsReadOnly();
        public int DataCount => branches.Sum(branch => branch.Count);

        public List<T> Branch(GH_Path path)
        {
            int index = paths.IndexOf(path);
            return index < 0 ? null : branches[index];
        }

        IList IGH_Structure.get_Branch(GH_Path path) => Branch(path);

        public void Add(T data, GH_Path path)
        {
            var branch = Branch(path);
            if (branch == null)
            {
                paths.Add(path);
                branches.Add(branch = new List<T>());
            }
            branch.Add(data);
        }
    }
}
