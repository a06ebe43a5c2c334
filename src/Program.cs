/*
 * A Grasshopper component that reads a tree of Rhino object IDs and outputs, per input branch,
 * each found object's layer name and its footprint area. The area comes from the planar face that
 * points most directly downward. SolveInstance resolves each ID in the active Rhino document,
 * GetMassingArea dispatches on geometry type, and CalcBrepBottomArea picks the face. The summed
 * area is checked against the licensing limit before anything is output.
 */
using System;
using System.Linq;
using Grasshopper.Kernel;
using Rhino.Geometry;
using Grasshopper;
using Grasshopper.Kernel.Data;
using Grasshopper.Kernel.Types;
using Rhino.DocObjects;
using Rhino;
using System.Windows.Forms;


namespace WelsaTra
{
	public class Program : GH_Component
	{

		public Program() : base("Program", "Program",
			"Calculate Program", "WelsaTra", "Real Estate")
		{
			
		}
		protected override void AppendAdditionalComponentMenuItems(ToolStripDropDown menu)
		{
			base.AppendAdditionalComponentMenuItems(menu);
			LicenseValidator.AddGetLicenseOption(menu);
		}
		protected override void RegisterInputParams(GH_InputParamManager pManager)
		{
			pManager.AddGenericParameter("Program GUIDs", "ID", "GUIDs that represent Program massings", GH_ParamAccess.tree);
		}



		protected override void RegisterOutputParams(GH_OutputParamManager pManager)
		{
			pManager.AddTextParameter("Program Name", "N", "Program Names", GH_ParamAccess.tree);
			pManager.AddNumberParameter("Program Area", "A", "Program Areas", GH_ParamAccess.tree);

		}

		protected override void SolveInstance(IGH_DataAccess DA)
		{
			// Returns with outputs unset on missing input or an empty tree.
			if (!DA.GetDataTree<IGH_Goo>(0, out GH_Structure<IGH_Goo> ids)) return;
			if (ids.DataCount == 0)
				return;
			var tree_Text = new DataTree<string>();
			var tree_Area = new DataTree<double>();
			// Running total across all branches; the limit applies to the whole input, not to each
			// branch.
			double _getArea = 0;
			for (int p = 0; p < ids.PathCount; p++)
			{
				GH_Path path = ids.Paths[p];
				// Each item is converted to a GUID below, so text ids are read too.
				var branchValues = ids.Branches[p].Cast<IGH_Goo>().ToList();

				for (int b = 0; b < branchValues.Count; b++)
				{
					Guid guid = Guid.Empty;
					GH_Convert.ToGUID_Primary(branchValues[b], ref guid);

					var rhobj = RhinoDoc.ActiveDoc.Objects.Find(guid);
					// A missing object is reported and skipped, as in the estimate.
					if (rhobj == null)
					{
						AddRuntimeMessage(GH_RuntimeMessageLevel.Error, "Guid(s) not found.");
						continue;
					}
					int layerIndex = rhobj.Attributes.LayerIndex;
					string layerName = RhinoDoc.ActiveDoc.Layers.FindIndex(layerIndex).Name;

					double _area = GetMassingArea(rhobj);
					_getArea += _area;
					// Both trees receive items under the input's path in the same order, so the
					// name and area at one index describe the same object; the name is the
					// layer's, not the object's.
					tree_Text.Add(layerName, path);
					tree_Area.Add(_area, path);
				}
			}

			string message = "";
			string licenseMessage = "";
			// Example: branches totalling 600,000 and 500,000 give 1,100,000, which triggers the
			// license check; if it fails, both outputs stay empty and only the warning is shown.
			if (WelsaTraInfo.IsMaxSQFTReached(_getArea, out  licenseMessage) == true)
			{
				message = licenseMessage;
				AddRuntimeMessage(GH_RuntimeMessageLevel.Warning, $"{message}\r\nMaximum square footage exceeded, please right-click component and select 'Get License' to request a license upgrade.");
			}
			else
			{
				DA.SetDataTree(0, tree_Text);
				DA.SetDataTree(1, tree_Area);
			}
		}
		public double GetMassingArea(RhinoObject rhobj)
		{
			double _area = 0;
			// Extrusions are converted to a Brep first; meshes and every other geometry type
			// contribute 0.
			if (rhobj.Geometry is Rhino.Geometry.Extrusion extrusion)
			{
				return CalcBrepBottomArea(extrusion.ToBrep());

			}
			else if (rhobj.Geometry is Rhino.Geometry.Brep brep)
			{
				return CalcBrepBottomArea(brep);

			}
			else if (rhobj.Geometry is Rhino.Geometry.Mesh)
			{
				return _area;
			}
			else
				return _area;
		}



		public double CalcBrepBottomArea(Rhino.Geometry.Brep brep)
		{
			Vector3d ZBottom = new Vector3d(0, 0, -1);
			// Merging coplanar faces first lets a base split into several faces count as one, so
			// its whole area is returned.
			brep.MergeCoplanarFaces(RhinoDoc.ActiveDoc.ModelAbsoluteTolerance, RhinoDoc.ActiveDoc.ModelAngleToleranceRadians);
			var _ang = double.PositiveInfinity;
			var _baseArea = 0.0;
			foreach (var _face in brep.Faces)
			{
				if (!_face.IsPlanar())
					continue;
				var _mp = Rhino.Geometry.AreaMassProperties.Compute(_face);
				_face.ClosestPoint(_mp.Centroid, out double working_U, out double working_V);
				var _faceNormal = _face.NormalAt(working_U, working_V);
				// The angle to -Z runs from 0 to π radians; for a box the bottom gives 0, the
				// sides π/2 and the top π, so the bottom wins. Ties go to the later face because
				// only strictly larger angles are skipped, and with no planar face the result is
				// 0.
				var _faceAngle = Math.Abs(Rhino.Geometry.Vector3d.VectorAngle(_faceNormal, ZBottom));
				if (_faceAngle > _ang)
					continue;
				_baseArea = _mp.Area;
				_ang = _faceAngle;
			}
			return _baseArea;

		}


		public override GH_Exposure Exposure => GH_Exposure.primary;


		protected override System.Drawing.Bitmap Icon => Resource.Program;
		public override Guid ComponentGuid => new Guid("49A97B30-599B-451D-9FE5-232BE78E577D");
	}
}
