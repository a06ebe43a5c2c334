// Stand-in for RhinoCommon, the SDK of Rhino (the CAD host). It is not the real SDK: a document
// of layers and objects, and geometry as planar polygon faces and meshes, with areas, centroids,
// normals and coplanar-face merging worked out from the points given. Only what src/ and the
// example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Rhino.DocObjects;
using Rhino.DocObjects.Tables;
using Rhino.Geometry;

namespace Rhino
{
    public class RhinoDoc
    {
        public static RhinoDoc ActiveDoc { get; set; }

        public RhinoDoc()
        {
            Objects = new ObjectTable();
            Layers = new LayerTable();
        }

        public ObjectTable Objects { get; }
        public LayerTable Layers { get; }
        public double ModelAbsoluteTolerance { get; set; } = 0.001;
        public double ModelAngleToleranceRadians { get; set; } = Math.PI / 180;
    }
}

namespace Rhino.DocObjects
{
    public class Layer
    {
        public string Name { get; set; }
    }

    public class ObjectAttributes
    {
        public int LayerIndex { get; set; }
    }

    public class RhinoObject
    {
        internal RhinoObject(GeometryBase geometry, ObjectAttributes attributes)
        {
            Geometry = geometry;
            Attributes = attributes;
        }

        public GeometryBase Geometry { get; }
        public ObjectAttributes Attributes { get; }
    }
}

namespace Rhino.DocObjects.Tables
{
    public class ObjectTable
    {
        readonly Dictionary<Guid, RhinoObject> objects = new Dictionary<Guid, RhinoObject>();

        public Guid Add(GeometryBase geometry, ObjectAttributes attributes)
        {
            var id = Guid.NewGuid();
            objects.Add(id, new RhinoObject(geometry, attributes));
            return id;
        }

        /// <summary>Null when no object has this id.</summary>
        public RhinoObject Find(Guid id) => objects.TryGetValue(id, out var found) ? found : null;
    }

    public class LayerTable : IEnumerable<Layer>
    {
        readonly List<Layer> layers = new List<Layer>();

        public int Add(Layer layer)
        {
            layers.Add(layer);
            return layers.Count - 1;
        }

        /// <summary>Null when the index is out of range.</summary>
        public Layer FindIndex(int index) => index >= 0 && index < layers.Count ? layers[index] : null;
        public IEnumerator<Layer> GetEnumerator() => layers.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Rhino.Geometry
{
    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double DistanceTo(Point3d other) => (this - other).Length;
        public static Vector3d operator -(Point3d a, Point3d b) => new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        public static Point3d operator +(Point3d a, Vector3d b) => new Point3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);
        public static Vector3d operator +(Vector3d a, Vector3d b) => new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        public static Vector3d operator *(Vector3d a, double t) => new Vector3d(a.X * t, a.Y * t, a.Z * t);
        public static double operator *(Vector3d a, Vector3d b) => a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        public static Vector3d CrossProduct(Vector3d a, Vector3d b) => new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        /// <summary>The angle between two vectors in radians, from 0 to π.</summary>
        public static double VectorAngle(Vector3d a, Vector3d b)
        {
            double cosine = a * b / (a.Length * b.Length);
            return Math.Acos(Math.Max(-1, Math.Min(1, cosine)));
        }
    }

    public abstract class GeometryBase { }

    /// <summary>
    /// A polygon patch through its corners. Its normal follows the corners' order (right-hand
    /// rule); it is planar when every corner lies in one plane.
    /// </summary>
    public class Surface : GeometryBase
    {
        const double PlanarTolerance = 1e-6;

        public Surface(IEnumerable<Point3d> corners) { Corners = corners.ToList(); }

        internal List<Point3d> Corners { get; }

        internal Point3d Average => new Point3d(Corners.Average(p => p.X), Corners.Average(p => p.Y), Corners.Average(p => p.Z));

        /// <summary>Newell's normal: its length is the polygon's area when planar.</summary>
        internal Vector3d AreaVector
        {
            get
            {
                var sum = new Vector3d();
                for (int i = 0; i < Corners.Count; i++)
                {
                    var origin = new Point3d();
                    sum += Vector3d.CrossProduct(Corners[i] - origin, Corners[(i + 1) % Corners.Count] - origin) * 0.5;
                }
                return sum;
            }
        }

        internal Vector3d UnitNormal => AreaVector * (1 / AreaVector.Length);

        public bool IsPlanar()
        {
            var center = Average;
            var normal = UnitNormal;
            return Corners.All(p => Math.Abs((p - center) * normal) <= PlanarTolerance);
        }

        /// <summary>u and v are the point's coordinates along the first edge and across it.</summary>
        public bool ClosestPoint(Point3d testPoint, out double u, out double v)
        {
            var xAxis = Corners[1] - Corners[0];
            xAxis *= 1 / xAxis.Length;
            var yAxis = Vector3d.CrossProduct(UnitNormal, xAxis);
            u = (testPoint - Corners[0]) * xAxis;
            v = (testPoint - Corners[0]) * yAxis;
            return true;
        }

        public Vector3d NormalAt(double u, double v) => UnitNormal;

        public Brep ToBrep() => new Brep(new[] { Corners });

        /// <summary>
        /// Fans triangles from the corners' average: signed along the normal for a planar polygon,
        /// so a concave outline is measured right; unsigned for a warped one.
        /// </summary>
        internal void Measure(out double area, out Point3d centroid)
        {
            var center = Average;
            var normal = UnitNormal;
            bool planar = IsPlanar();
            area = 0;
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < Corners.Count; i++)
            {
                Point3d a = Corners[i], b = Corners[(i + 1) % Corners.Count];
                var cross = Vector3d.CrossProduct(a - center, b - center);
                double part = (planar ? cross * normal : cross.Length) / 2;
                area += part;
                x += part * (center.X + a.X + b.X) / 3;
                y += part * (center.Y + a.Y + b.Y) / 3;
                z += part * (center.Z + a.Z + b.Z) / 3;
            }
            centroid = area == 0 ? center : new Point3d(x / area, y / area, z / area);
        }
    }

    public class BrepFace : Surface
    {
        internal BrepFace(IEnumerable<Point3d> corners) : base(corners) { }
    }

    /// <summary>A boundary made of polygon faces.</summary>
    public class Brep : GeometryBase
    {
        public Brep(IEnumerable<IEnumerable<Point3d>> faces) { Faces = faces.Select(face => new BrepFace(face)).ToList(); }

        public List<BrepFace> Faces { get; }

        public double GetArea() => Faces.Sum(face => AreaMassProperties.Compute(face).Area);

        /// <summary>
        /// Joins, until none are left, any two planar faces that lie in one plane (normals within
        /// angleTolerance, points within tolerance) and share an edge. True when any were joined.
        /// </summary>
        public bool MergeCoplanarFaces(double tolerance, double angleTolerance)
        {
            bool merged = false;
            for (bool again = true; again;)
            {
                again = false;
                for (int i = 0; i < Faces.Count && !again; i++)
                {
                    for (int j = i + 1; j < Faces.Count && !again; j++)
                    {
                        var joined = Join(Faces[i], Faces[j], tolerance, angleTolerance);
                        if (joined == null) continue;
                        Faces[i] = joined;
                        Faces.RemoveAt(j);
                        merged = again = true;
                    }
                }
            }
            return merged;
        }

        static BrepFace Join(BrepFace a, BrepFace b, double tolerance, double angleTolerance)
        {
            if (!a.IsPlanar() || !b.IsPlanar()) return null;
            if (Vector3d.VectorAngle(a.UnitNormal, b.UnitNormal) > angleTolerance) return null;
            if (Math.Abs((b.Average - a.Average) * a.UnitNormal) > tolerance) return null;
            List<Point3d> p = a.Corners, q = b.Corners;
            for (int k = 0; k < p.Count; k++)
            {
                for (int m = 0; m < q.Count; m++)
                {
                    // The same edge, run the other way round in the neighbouring face.
                    if (p[k].DistanceTo(q[(m + 1) % q.Count]) > tolerance || p[(k + 1) % p.Count].DistanceTo(q[m]) > tolerance) continue;
                    var loop = Enumerable.Range(1, p.Count).Select(n => p[(k + n) % p.Count])
                        .Concat(Enumerable.Range(2, q.Count - 2).Select(n => q[(m + n) % q.Count]));
                    return new BrepFace(Simplify(loop.ToList(), tolerance));
                }
            }
            return null;
        }

        /// <summary>Drops repeated points and points in line with their neighbours.</summary>
        static List<Point3d> Simplify(List<Point3d> loop, double tolerance)
        {
            for (int i = 0; loop.Count > 3 && i < loop.Count;)
            {
                Point3d before = loop[(i + loop.Count - 1) % loop.Count], point = loop[i], after = loop[(i + 1) % loop.Count];
                var cross = Vector3d.CrossProduct(point - before, after - point);
                if (point.DistanceTo(before) <= tolerance || cross.Length <= tolerance * (after - before).Length)
                {
                    loop.RemoveAt(i);
                    i = 0;
                }
                else i++;
            }
            return loop;
        }
    }

    /// <summary>A closed planar outline moved along its normal by a height.</summary>
    public class Extrusion : GeometryBase
    {
        readonly List<Point3d> outline;
        readonly double height;

        public Extrusion(IEnumerable<Point3d> outline, double height)
        {
            this.outline = outline.ToList();
            this.height = height;
        }

        /// <summary>The sides, the bottom cap facing back and the top cap facing forward.</summary>
        public Brep ToBrep()
        {
            var offset = new Surface(outline).UnitNormal * height;
            var top = outline.Select(p => p + offset).ToList();
            var faces = new List<IEnumerable<Point3d>> { Enumerable.Reverse(outline), top };
            for (int i = 0; i < outline.Count; i++)
            {
                int next = (i + 1) % outline.Count;
                faces.Add(new[] { outline[i], outline[next], top[next], top[i] });
            }
            return new Brep(faces);
        }
    }

    /// <summary>A mesh of triangles and quads, each given by its corners.</summary>
    public class Mesh : GeometryBase
    {
        public Mesh(IEnumerable<IEnumerable<Point3d>> faces) { Faces = faces.Select(face => face.ToList()).ToList(); }

        internal List<List<Point3d>> Faces { get; }
    }

    public class AreaMassProperties
    {
        AreaMassProperties(double area, Point3d centroid)
        {
            Area = area;
            Centroid = centroid;
        }

        public double Area { get; }
        public Point3d Centroid { get; }

        public static AreaMassProperties Compute(Surface surface)
        {
            surface.Measure(out double area, out Point3d centroid);
            return new AreaMassProperties(area, centroid);
        }

        /// <summary>Each quad counts as two triangles.</summary>
        public static AreaMassProperties Compute(Mesh mesh)
        {
            double area = 0, x = 0, y = 0, z = 0;
            foreach (var face in mesh.Faces)
            {
                for (int i = 1; i + 1 < face.Count; i++)
                {
                    double part = Vector3d.CrossProduct(face[i] - face[0], face[i + 1] - face[0]).Length / 2;
                    area += part;
                    x += part * (face[0].X + face[i].X + face[i + 1].X) / 3;
                    y += part * (face[0].Y + face[i].Y + face[i + 1].Y) / 3;
                    z += part * (face[0].Z + face[i].Z + face[i + 1].Z) / 3;
                }
            }
            return new AreaMassProperties(area, area == 0 ? new Point3d() : new Point3d(x / area, y / area, z / area));
        }
    }
}
