using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Rhino;
using Rhino.DocObjects;
using Rhino.Geometry;

namespace WelsaTraHost
{
    /// <summary>
    /// Reads a plain-text model into the active Rhino document, as opening a .3dm would. Lines:
    /// "layer NAME", then objects "KIND LAYER ..." with points written x,y,z:
    /// box LAYER MIN MAX; extrusion LAYER HEIGHT OUTLINE...; surface LAYER CORNERS...;
    /// brep LAYER FACE | FACE ...; mesh LAYER FACE | FACE ... (faces of 3 or 4 points).
    /// Text after # is a comment.
    /// </summary>
    static class Model
    {
        public static List<Guid> Load(string file)
        {
            var doc = RhinoDoc.ActiveDoc;
            var ids = new List<Guid>();
            foreach (var raw in File.ReadAllLines(file))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                var words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (words[0] == "layer")
                {
                    doc.Layers.Add(new Layer { Name = line.Substring(5).Trim() });
                    continue;
                }
                int layer = doc.Layers.ToList().FindIndex(l => l.Name == words[1]);
                if (layer < 0) throw new FormatException($"No layer {words[1]}: {raw}");
                var faces = string.Join(" ", words.Skip(words[0] == "extrusion" ? 3 : 2)).Split('|')
                    .Select(face => face.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Select(Point).ToList()).ToList();
                GeometryBase geometry;
                switch (words[0])
                {
                    case "box": geometry = Box(faces[0][0], faces[0][1]); break;
                    case "extrusion": geometry = new Extrusion(faces[0], double.Parse(words[2], CultureInfo.InvariantCulture)); break;
                    case "surface": geometry = new Surface(faces[0]); break;
                    case "brep": geometry = new Brep(faces); break;
                    case "mesh": geometry = new Mesh(faces); break;
                    default: throw new FormatException("Unknown object: " + raw);
                }
                var id = doc.Objects.Add(geometry, new ObjectAttributes { LayerIndex = layer });
                Console.WriteLine($"#{ids.Count} {id} {words[0]} on {words[1]}");
                ids.Add(id);
            }
            return ids;
        }

        static Point3d Point(string text)
        {
            var xyz = text.Split(',').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(xyz[0], xyz[1], xyz[2]);
        }

        /// <summary>A box is its bottom rectangle extruded up to the top corner.</summary>
        static Brep Box(Point3d min, Point3d max)
        {
            var bottom = new[] { min, new Point3d(max.X, min.Y, min.Z), new Point3d(max.X, max.Y, min.Z), new Point3d(min.X, max.Y, min.Z) };
            return new Extrusion(bottom, max.Z - min.Z).ToBrep();
        }
    }
}
