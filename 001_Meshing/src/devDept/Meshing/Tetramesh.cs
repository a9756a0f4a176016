/*
 * Holds the inputs, outputs and statistics of a 3D tetrahedral mesher, and runs it. data_type
 * takes point coordinates and connectivity matrices in and gets the mesh, diagnostics and timings
 * back. It can also print itself, save itself as a sectioned text file and load that file again.
 * settings_type holds the tuning options. A Tetramesh can only be constructed with a token whose
 * hash matches a stored value. Its Run method resets the data's outputs, builds a mesh kernel and
 * generator from the settings, launches the kernel on the data, and then sets total time and
 * speed.
 */
using System;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;
using System.IO;

namespace devDept.Meshing
{
	public partial class Tetramesh
	{
		#region Public data structures and data types

		#region data_type

		public partial class data_type<T, V> where T : new() where V : new()
		{
			#region Enums

			/// <summary>
			/// Error codes are all negative, in the -100 range, plus -199 and -200, so they never
			/// collide with the warning codes below. error_raised treats any nonzero value as an
			/// error.
			/// </summary>
			public enum error_type
			{
				CM2_NO_ERROR = 0,
				CM2_LICENSE_ERROR = -100,
				CM2_MODE_ERROR = -101,
				CM2_DATA_ERROR = -102,
				CM2_NODES_LIMIT_ERROR = -103,
				CM2_NODE_ERROR = -104,
				CM2_EDGE_ERROR = -105,
				CM2_FACE_ERROR = -106,
				CM2_BOUNDARY_ERROR = -107,
				CM2_DEGENERATED_ELEMENT = -108,
				CM2_BACKGROUND_MESH_ERROR = -109,
				CM2_SYSTEM_MEMORY_ERROR = -199,
				CM2_INTERNAL_ERROR = -200
			}

			/// <summary>
			/// Warning codes run from -10 to -16 and zero means none. __print_info reports a
			/// warning only when error_code is zero.
			/// </summary>
			public enum warning_type
			{
				CM2_NO_WARNING = 0,
				CM2_INTERRUPTION = -10,
				CM2_NODES_LIMIT_WARNING = -11,
				CM2_NODE_DISCARDED = -12,
				CM2_EDGE_DISCARDED = -13,
				CM2_FACE_DISCARDED = -14,
				CM2_BOUNDARY_WARNING = -15,
				CM2_SHAPE_QUALITY_WARNING = -16
			}

			#endregion //Enums

			#region Public fields

			//-- required input --
			public dense2D<T> pos = new dense2D<T>();
			/// <summary>
			/// Each column holds one element's node indices. get_elements_on_boundaries keeps only
			/// the first 3 rows of connectB, as triangles, and the first 4 rows of connectM, as
			/// tetrahedra.
			/// </summary>
			public dense2D<V> connectB = new dense2D<V>();
			public dense2D<V> connectE = new dense2D<V>();

			//-- optional --
			public dense1D<V> isolated_nodes = new dense1D<V>();
			public dense1D<V> repulsive_points = new dense1D<V>();
			public dense2D<V> background_mesh = new dense2D<V>();
			public dense1D<T> metrics = new dense1D<T>();

			//--------  input (+ optional) output  ------
			public dense2D<V> connectM = new dense2D<V>();

			//--------  optional output  -----------------
			public dense1D<V> unenforced_boundary_IDs = new dense1D<V>();
			public dense1D<V> unenforced_edge_IDs = new dense1D<V>();
			public dense1D<V> unenforced_node_IDs = new dense1D<V>();
			public dense1D<V> pathological_boundary_IDs = new dense1D<V>();
			public dense1D<object> colors = new dense1D<object>();
			public dense2D<V> neighbors = new dense2D<V>();
			public dense1D<V> ancestors = new dense1D<V>();
			public dense1D<T> shape_qualities = new dense1D<T>();
			public histogram<T, V> histo_Qs = new histogram<T, V>();
			public histogram<T, V> histo_Qh = new histogram<T, V>();

			//--------  output  -----------
			public uint nefs;
			public uint nods;
			public uint total_nods;
			public uint hard_nodes_in;
			public uint hard_edges_in;
			public uint hard_faces_in;
			public uint hard_nodes_out;
			public uint hard_edges_out;
			public uint hard_faces_out;
			public uint Steiner_nodes;
			public double volume;
			public double Qmin_in;
			public double Qmin;
			public double best_achievable_min_quality;
			public int subdomains;
			public int boundary_sgn;
			/// <summary>
			/// Bounding box corners with three components each. ResetState zeroes them, and cp
			/// copies them element by element.
			/// </summary>
			public vector_fixed<T> min_box = new vector_fixed<T>(3);
			public vector_fixed<T> max_box = new vector_fixed<T>(3);
			public error_type error_code;
			public warning_type warning_code;
			/// <summary>
			/// The 256 null characters are replaced by empty strings as soon as a constructor that
			/// calls clear runs.
			/// </summary>
			public string Message1 = new string('\0', 256);
			public string Message2 = new string('\0', 256);
			public double front_time;
			public double refine_time;
			public double optim_time;
			public double total_time;
			public double speed;

			#endregion //Public fields

			#region Constructors

			/// <summary>
			/// Starts with empty containers and all outputs reset, including the two histograms
			/// with their fixed bin bounds.
			/// </summary>
			public data_type() => clear();

			/// <summary>
			/// cp copies every container, scalar, histogram and message from cpy. Each container
			/// except the histograms is then copied a second time with copy, so changes to this
			/// copy's containers must go through both steps.
			/// </summary>
			public data_type(data_type<T, V> cpy)
			{
				cp(cpy);
				pos.copy(cpy.pos);
				connectM.copy(cpy.connectM);
				colors.copy(cpy.colors);
				connectB.copy(cpy.connectB);
				connectE.copy(cpy.connectE);
				isolated_nodes.copy(cpy.isolated_nodes);
				repulsive_points.copy(cpy.repulsive_points);
				background_mesh.copy(cpy.background_mesh);
				metrics.copy(cpy.metrics);
				unenforced_boundary_IDs.copy(cpy.unenforced_boundary_IDs);
				unenforced_edge_IDs.copy(cpy.unenforced_edge_IDs);
				unenforced_node_IDs.copy(cpy.unenforced_node_IDs);
				pathological_boundary_IDs.copy(cpy.pathological_boundary_IDs);
				neighbors.copy(cpy.neighbors);
				ancestors.copy(cpy.ancestors);
				shape_qualities.copy(cpy.shape_qualities);
			}

			/// <summary>
			/// Builds meshing input from coordinates and a triangle connectivity: after clearing, P
			/// fills pos and connectT3 fills connectB. All other fields keep their reset values.
			/// </summary>
			public data_type(dense2D<T> P, dense2D<V> connectT3)
			{
				clear();
				pos.CopyFrom(P);
				connectB.CopyFrom(connectT3);
			}

			/// <summary>
			/// Same two-step copy as the copy constructor, but onto an existing object. It returns
			/// this so calls can be chained.
			/// </summary>
			data_type<T, V> copy(data_type<T, V> a)
			{
				cp(a);
				pos.copy(a.pos);
				connectM.copy(a.connectM);
				colors.copy(a.colors);
				connectB.copy(a.connectB);
				connectE.copy(a.connectE);
				isolated_nodes.copy(a.isolated_nodes);
				repulsive_points.copy(a.repulsive_points);
				background_mesh.copy(a.background_mesh);
				metrics.copy(a.metrics);
				unenforced_boundary_IDs.copy(a.unenforced_boundary_IDs);
				unenforced_edge_IDs.copy(a.unenforced_edge_IDs);
				unenforced_node_IDs.copy(a.unenforced_node_IDs);
				pathological_boundary_IDs.copy(a.pathological_boundary_IDs);
				neighbors.copy(a.neighbors);
				ancestors.copy(a.ancestors);
				shape_qualities.copy(a.shape_qualities);
				return this;
			}

			/// <summary>
			/// Copies the scalar outputs, the timings, the error and warning codes and the messages
			/// by value. Containers are copied through CopyFrom, and the box corners through
			/// DynamicCallSiteCaches.copy. It does not clear anything first, so every field that
			/// must match the source has to be listed here.
			/// </summary>
			void cp(data_type<T, V> a)
			{
				pos.CopyFrom(a.pos);
				connectM.CopyFrom(a.connectM);
				connectB.CopyFrom(a.connectB);
				connectE.CopyFrom(a.connectE);
				isolated_nodes.CopyFrom(a.isolated_nodes);
				repulsive_points.CopyFrom(a.repulsive_points);
				background_mesh.CopyFrom(a.background_mesh);
				metrics.CopyFrom(a.metrics);
				unenforced_boundary_IDs.CopyFrom(a.unenforced_boundary_IDs);
				unenforced_edge_IDs.CopyFrom(a.unenforced_edge_IDs);
				unenforced_node_IDs.CopyFrom(a.unenforced_node_IDs);
				pathological_boundary_IDs.CopyFrom(a.pathological_boundary_IDs);
				colors.CopyFrom(a.colors);
				hard_nodes_in = a.hard_nodes_in;
				hard_edges_in = a.hard_edges_in;
				hard_faces_in = a.hard_faces_in;
				hard_nodes_out = a.hard_nodes_out;
				hard_edges_out = a.hard_edges_out;
				hard_faces_out = a.hard_faces_out;
				Steiner_nodes = a.Steiner_nodes;
				neighbors.CopyFrom(a.neighbors);
				ancestors.CopyFrom(a.ancestors);
				shape_qualities.CopyFrom(a.shape_qualities);
				histo_Qs.CopyFrom(a.histo_Qs);
				histo_Qh.CopyFrom(a.histo_Qh);
				volume = a.volume;
				Qmin_in = a.Qmin_in;
				Qmin = a.Qmin;
				best_achievable_min_quality = a.best_achievable_min_quality;
				DynamicCallSiteCaches.copy<T, T>(a.min_box, min_box);
				DynamicCallSiteCaches.copy<T, T>(a.max_box, max_box);
				subdomains = a.subdomains;
				boundary_sgn = a.boundary_sgn;
				error_code = a.error_code;
				warning_code = a.warning_code;
				Message1 = String.Copy(a.Message1);
				Message2 = String.Copy(a.Message2);
				nefs = a.nefs;
				nods = a.nods;
				total_nods = a.total_nods;
				front_time = a.front_time;
				refine_time = a.refine_time;
				optim_time = a.optim_time;
				total_time = a.total_time;
				speed = a.speed;
			}

			bool no_error() => ck_err() == 0;

			#endregion //Constructors

			#region Public methods

			/// <summary>
			/// Hands the current coordinates and the resulting tetrahedra back into caller-owned
			/// matrices, overwriting their contents.
			/// </summary>
			public void extract(dense2D<T> P, dense2D<V> connectTH4)
			{
				P.CopyFrom(pos);
				connectTH4.CopyFrom(connectM);
			}

			/// <summary>
			/// Finds which mesh elements lie on which boundary. It first trims connectM to 4 rows
			/// and connectB to 3 rows, which changes this object's data in place. It then extracts
			/// the element-face adjacency of the tetrahedra, marks border nodes from that
			/// adjacency, and matches the boundary triangles against the mesh. KBs and
			/// nbr_elfe_boundaries receive the result.
			/// </summary>
			public void get_elements_on_boundaries(dense1D<V> KBs, ref uint nbr_elfe_boundaries)
			{
				if (connectM.rows() > 4) connectM.resize(4, connectM.cols());
				if (connectB.rows() > 3) connectB.resize(3, connectB.cols());

				dense2D<V> EFELFEs_orig = new dense2D<V>();
				mesh_utils3d.extract_EFELFEs<V>(connectM, element_type.CM2_TETRA4, false, EFELFEs_orig);

				dense1D<V> border_nodes = new dense2D<V>();
				boundary_utils3d.init_border_nodes<V>(EFELFEs_orig, border_nodes);
				boundary_utils3d.extract_boundaries3d<V>(connectB, connectM, EFELFEs_orig, border_nodes, element_type.CM2_TETRA4, KBs, ref nbr_elfe_boundaries);
			}

			/// <summary>
			/// Drops all input containers and colors with clear_hard, then resets every output
			/// through ResetState.
			/// </summary>
			public void clear()
			{
				pos.clear_hard();
				connectM.clear_hard();
				connectB.clear_hard();
				connectE.clear_hard();
				isolated_nodes.clear_hard();
				repulsive_points.clear_hard();
				background_mesh.clear_hard();
				metrics.clear_hard();
				colors.clear_hard();
				ResetState();
			}

			/// <summary>
			/// Resets only outputs and diagnostics, leaving pos, connectB, connectE and the other
			/// inputs untouched, which is why Run can call it before meshing.
			/// </summary>
			internal void ResetState()
			{
				// Bin bounds for the shape-quality histogram: 12 values from 0 to 1.
				double[] hardCoded_LMh = new double[] { 0.0, 0.01, 0.1, 0.2, 0.3, 0.4,
					0.5, 0.6, 0.7, 0.8, 0.9, 1.0 };

				// Bin bounds for the Qh histogram: 21 values. The last one is double.MaxValue, so
				// any value above 10 still falls into the final bin.
				double[] hardCoded_UMh = new double[] { 0.0, 0.1, 0.2, 0.3, 0.4, 0.5, 0.6,
					0.7, 0.8, 0.9, 1.0, 1.11, 1.25, 1.43, 1.67, 2.0, 2.5, 3.33, 5.0, 10.0, double.MaxValue };

				dense1D<T> LMh_ = new dense1D<T>(12);
				dense1D<T> UMh_ = new dense1D<T>(21);

				error_code = error_type.CM2_NO_ERROR;
				warning_code = warning_type.CM2_NO_WARNING;

				Message1 = Message2 = String.Empty;

				hard_nodes_in = 0; hard_edges_in = 0; hard_faces_in = 0;
				hard_nodes_out = 0; hard_edges_out = 0; hard_faces_out = 0;
				Steiner_nodes = 0;

				unenforced_boundary_IDs.clear_hard();
				unenforced_edge_IDs.clear_hard();
				unenforced_node_IDs.clear_hard();
				pathological_boundary_IDs.clear();
				neighbors.clear_hard();
				ancestors.clear_hard();
				shape_qualities.clear_hard();

				// The double bounds are converted into dense1D<T> vectors sized 12 and 21 before
				// being passed to the histograms. The array lengths and the vector sizes must stay
				// equal.
				DynamicCallSiteCaches.copy_n<T>(0, hardCoded_LMh, 0, LMh_, LMh_.size());
				DynamicCallSiteCaches.copy_n<T>(0, hardCoded_UMh, 0, UMh_, UMh_.size());

				// New histogram objects replace the old ones instead of being cleared, so
				// references to the previous histograms held elsewhere no longer see updates.
				histo_Qs = new histogram<T, V>(LMh_);
				histo_Qh = new histogram<T, V>(UMh_);

				volume = 0.0;
				Qmin_in = 0.0;
				Qmin = 0.0;
				best_achievable_min_quality = 0.0;

				ArrayCopy.copy<double, T>(0.0, min_box);
				ArrayCopy.copy<double, T>(0.0, max_box);

				subdomains = 0;
				boundary_sgn = 0;
				front_time = 0.0;
				refine_time = 0.0;
				optim_time = 0.0;
				nefs = 0;
				nods = 0;
				total_nods = 0;
				total_time = 0.0;
				speed = 0.0;
			}

			/// <summary>
			/// Delegates to color_utils, passing this object's colors as the key. color_order and
			/// xColor are filled by that call.
			/// </summary>
			public void IDs_sorted_by_color(dense1D<V> color_order, dense1D<V> xColor) => color_utils.IDs_sorted_by_color<V>(colors, color_order, xColor);

			/// <summary>
			/// Writes a statistics block for info, not necessarily this object. It covers hard
			/// entities (out of in), node and element counts, unenforced boundaries, subdomains,
			/// volume, quality, Steiner nodes and the timings.
			/// </summary>
			public void __print_info(data_type<T, V> info, StreamWriter strm)
			{
				#region Statistics

				print_utils.heading(strm, ResourceStrings.GetString(1920773208), ResourceStrings.GetString(1920773237), 40); //-- heading --
				strm.Write(ResourceStrings.GetString(1920772999) + info.hard_nodes_out.ToString() + ResourceStrings.GetString(1920773022) + info.hard_nodes_in.ToString() + ResourceStrings.GetString(1920773029));
				strm.Write(ResourceStrings.GetString(1920773041) + info.hard_edges_out.ToString() + ResourceStrings.GetString(1920773022) + info.hard_edges_in.ToString() + ResourceStrings.GetString(1920773029));
				strm.Write(ResourceStrings.GetString(1920773064) + info.hard_faces_out.ToString() + ResourceStrings.GetString(1920773022) + info.hard_faces_in.ToString() + ResourceStrings.GetString(1920773029));
				strm.Write(ResourceStrings.GetString(1920773095) + info.nods.ToString() + ResourceStrings.GetString(1920769620));
				strm.Write(ResourceStrings.GetString(1920773118) + info.nefs.ToString() + ResourceStrings.GetString(1920769620));

				strm.Write(ResourceStrings.GetString(1920772885) + info.unenforced_boundary_IDs.size().ToString() + ResourceStrings.GetString(1920769620));
				strm.Write(ResourceStrings.GetString(1920772908) + ((uint)info.subdomains).ToString() + ResourceStrings.GetString(1920769620));
				// A positive volume is printed rounded to a whole number. Zero or negative volumes
				// are printed through a format string so their fraction stays visible.
				if (info.volume > 0.0)
				{
					double output = Math.Round(info.volume);
					strm.Write(ResourceStrings.GetString(1920772939) + output.ToString() + ResourceStrings.GetString(1920769620));
				}
				else strm.Write(String.Format(ResourceStrings.GetString(1920772962), info.volume.ToString(ResourceStrings.GetString(1920772990)) + ResourceStrings.GetString(1920769620)));

				strm.Write(String.Format(ResourceStrings.GetString(1920772751), info.Qmin.ToString(ResourceStrings.GetString(1920772990)) + ResourceStrings.GetString(1920772779) + info.best_achievable_min_quality.ToString(ResourceStrings.GetString(1920772990))) + ResourceStrings.GetString(1920772793));
				strm.Write(ResourceStrings.GetString(1920772800) + info.Steiner_nodes.ToString() + ResourceStrings.GetString(1920769620));

				strm.Write(String.Format(ResourceStrings.GetString(1920772831), info.front_time.ToString(ResourceStrings.GetString(1920772859)) + ResourceStrings.GetString(1920772615)));
				strm.Write(String.Format(ResourceStrings.GetString(1920772620), info.refine_time.ToString(ResourceStrings.GetString(1920772859))) + ResourceStrings.GetString(1920772615));
				strm.Write(String.Format(ResourceStrings.GetString(1920772648), info.optim_time.ToString(ResourceStrings.GetString(1920772859))) + ResourceStrings.GetString(1920772615));
				// Run sets speed to double.MaxValue when total_time is zero. That exceeds
				// float.MaxValue, so that case takes the else branch, which appends an extra
				// suffix.
				if (info.speed < float.MaxValue) strm.Write(String.Format(ResourceStrings.GetString(1920772676), info.total_time.ToString(ResourceStrings.GetString(1920772859)) + ResourceStrings.GetString(1920772709), info.speed.ToString(ResourceStrings.GetString(1920772859))) + ResourceStrings.GetString(1920772723));
				else strm.Write(String.Format(ResourceStrings.GetString(1920772676), info.total_time.ToString(ResourceStrings.GetString(1920772859)) + ResourceStrings.GetString(1920772709), info.speed.ToString(ResourceStrings.GetString(1920772859)) + ResourceStrings.GetString(1920772732)));

				#endregion //Statistics

				#region Return status

				// Only one status is printed: an error takes precedence over a warning, and
				// nothing is written when both codes are zero.
				if (info.error_code != error_type.CM2_NO_ERROR)
				{
					strm.Write(ResourceStrings.GetString(1920772501) + info.error_code.ToString() + ResourceStrings.GetString(1920773022) + info.Message1 + ResourceStrings.GetString(1920772519));
					strm.Write(info.Message2 + ResourceStrings.GetString(1920769620));
				}
				else if (info.warning_code != warning_type.CM2_NO_WARNING)
				{
					strm.Write(ResourceStrings.GetString(1920772525) + info.warning_code.ToString() + ResourceStrings.GetString(1920773022) + info.Message1 + ResourceStrings.GetString(1920772519));
					strm.Write(info.Message2 + ResourceStrings.GetString(1920769620));
				}
				#endregion //Return status
			}

			/// <summary>
			/// Prints the summary through info_printer, then the two histograms. After an error it
			/// stops before the histograms. Each histogram is printed only if it recorded at least
			/// one hit, and its heading goes both to the console and to strm.
			/// </summary>
			public void print_info(StreamWriter strm)
			{
				info_printer.print_info<T, V>(this, strm);
				if (error_raised()) return;
				if (histo_Qs.total_hits() > 0)
				{
					Console.Write(ResourceStrings.GetString(1920772541));
					strm.Write(ResourceStrings.GetString(1920772541));
					histogram<T, V>.print(histo_Qs, strm);
				}
				if (histo_Qh.total_hits() > 0)
				{
					Console.Write(ResourceStrings.GetString(1920772590));
					strm.Write(ResourceStrings.GetString(1920772590));
					histogram<T, V>.print(histo_Qh, strm);
				}
			}

			/// <summary>
			/// Overwrites filename. It writes a header, the local time, the banner and the
			/// statistics block, then each data matrix under a section header. The section header
			/// strings are the same ones Load compares lines against, so the write order does not
			/// matter for reading back.
			/// </summary>
			public void Save(string filename, uint precision = 16)
			{
				StreamWriter strm = new StreamWriter(filename, false);
				strm.Write(ResourceStrings.GetString(1920772383));
				strm.Write(ResourceStrings.GetString(1920772451));
				DateTime dateTime = DateTime.Now;
				strm.Write(ResourceStrings.GetString(1920772479));
				strm.Write(ResourceStrings.GetString(1920772246) + dateTime.ToString(ResourceStrings.GetString(1920772261)) + ResourceStrings.GetString(1920765882) + dateTime.Date.ToString(ResourceStrings.GetString(1920772275)) + ResourceStrings.GetString(1920765882) + dateTime.Year.ToString() + ResourceStrings.GetString(1920769620));
				strm.Write(ResourceStrings.GetString(1920772282) + dateTime.ToString(ResourceStrings.GetString(1920772297)) + ResourceStrings.GetString(1920765882) + dateTime.ToString(ResourceStrings.GetString(1920772261)) + ResourceStrings.GetString(1920765882) + dateTime.ToString(ResourceStrings.GetString(1920772275)) + ResourceStrings.GetString(1920765882) + dateTime.ToString(ResourceStrings.GetString(1920772311)) + ResourceStrings.GetString(1920765882) + dateTime.Year.ToString() + ResourceStrings.GetString(1920769620));
				strm.Write(info_printer.banner + ResourceStrings.GetString(1920769620));
				__print_info(this, strm);
				strm.Write(ResourceStrings.GetString(1920772320));
				strm.Write(ResourceStrings.GetString(1920772339));

				DenseMatrixIO.WriteDenseFormatted<T>(strm, pos, ResourceStrings.GetString(1920772351)); strm.Write(ResourceStrings.GetString(1920772101));
				DenseMatrixIO.WriteDenseFormatted<V>(strm, connectB, ResourceStrings.GetString(1920772116)); strm.Write(ResourceStrings.GetString(1920772133));
				DenseMatrixIO.WriteDenseFormatted<V>(strm, connectE, ResourceStrings.GetString(1920772148)); strm.Write(ResourceStrings.GetString(1920772165));
				// Vectors of indices and colors are written 20 per line and metrics 6 per line.
				// Matrices use their own formatted layout.
				DenseVectorIO.WriteFormatted<V>(strm, isolated_nodes, ResourceStrings.GetString(1920772190), 20);
				strm.Write(ResourceStrings.GetString(1920772209));
				DenseMatrixIO.WriteDenseFormatted<V>(strm, background_mesh, ResourceStrings.GetString(1920771977)); strm.Write(ResourceStrings.GetString(1920772003));
				DenseVectorIO.WriteFormatted<T>(strm, metrics, ResourceStrings.GetString(1920772019), 6); strm.Write(ResourceStrings.GetString(1920772029));
				DenseMatrixIO.WriteDenseFormatted<V>(strm, connectM, ResourceStrings.GetString(1920772044)); strm.Write(ResourceStrings.GetString(1920772061));
				DenseVectorIO.WriteFormatted<object>(strm, colors, ResourceStrings.GetString(1920772078), 20);
				strm.Close();
			}

			/// <summary>
			/// Returns the last section reader's status, or -2 when no pos section was read without
			/// error. Before reading, clear discards everything this object held, so a failed load
			/// leaves partly filled data.
			/// </summary>
			public int Load(string filename)
			{
				StreamReader strm = new StreamReader(filename);
				try
				{
				string raw_line;
				bool pos_done = false;
				int err = 0;

				// Clearing happens inside the try, so the reader is closed by the finally block
				// even if clearing throws.
				clear();

				if (strm == null) return -1;

				// Reads line by line. A line equal to a known section header hands the stream to
				// that section's reader, which consumes the following lines. Any other line is
				// skipped. The loop ends at the first negative status or at end of stream.
				do
				{
					raw_line = strm.ReadLine();

					if (!String.IsNullOrEmpty(raw_line))
					{
						if (raw_line[raw_line.Length - 1] == '\r') raw_line = raw_line.Remove(raw_line[raw_line.Length - 1]);
					}

					// The pos header is the only one tracked. For example, a file holding only
					// connectB and connectM sections reads both with status 0 but still returns
					// -2.
					if (raw_line == ResourceStrings.GetString(1920772351))
					{
						err = DenseMatrixIO.ReadDenseTabbed<T>(strm, pos);
						pos_done = err >= 0;
					}
					else if (raw_line == ResourceStrings.GetString(1920772116)) err = DenseMatrixIO.ReadDenseTabbed<V>(strm, connectB);
					else if (raw_line == ResourceStrings.GetString(1920772148)) err = DenseMatrixIO.ReadDenseTabbed<V>(strm, connectE);
					else if (raw_line == ResourceStrings.GetString(1920772190)) err = DenseVectorIO.ReadIndices<V>(strm, isolated_nodes);
					else if (raw_line == ResourceStrings.GetString(1920771977)) err = DenseMatrixIO.ReadDenseTabbed<V>(strm, background_mesh);
					else if (raw_line == ResourceStrings.GetString(1920772019)) err = DenseVectorIO.ReadValues<T>(strm, metrics, raw_line);
					else if (raw_line == ResourceStrings.GetString(1920772044)) err = DenseMatrixIO.ReadDenseTabbed<V>(strm, connectM);
					else if (raw_line == ResourceStrings.GetString(1920772078)) err = DenseVectorIO.ReadValues<object>(strm, colors, raw_line);

				} while (!(err < 0) && !strm.EndOfStream);

				if (!pos_done) err = -2;

				return err;
				}
				finally
				{
					strm.Close();
				}
			}

			#endregion //Public methods

			#region Private helpers

			/// <summary>
			/// Any nonzero error_code counts, including codes set outside the error_type enum.
			/// </summary>
			public bool error_raised() => error_code != 0;

			bool warning_raised() => warning_code != 0;

			#endregion //Private helpers
		}

		#endregion //data_type

		#region settings_type
		
		/// <summary>
		/// Options passed to the kernel and generator by Run. Validation happens only in ck_err,
		/// which the constructor does not call.
		/// </summary>
		public class settings_type
		{
			#region Enums

			public enum basic_mode_type
			{
				MESH_MODE = 0,
				REGULARIZE_MODE = 1,
				CONVEX_HULL_MODE = 2
			}

			#endregion

			#region Public fields

			public basic_mode_type basic_mode;
			public bool strict_constraints_flag;
			public int subdomains_forcing;
			public bool refine_flag;
			public bool use_default_background_mesh_flag;
			public bool node_smoothing_flag;
			public bool node_inserting_flag;
			public bool node_removing_flag;
			public bool shell_remeshing_flag;
			public bool no_clamped_edges_flag;
			public bool default_numbering_flag;
			public bool compute_Qh_flag;
			public uint nodes_limit;
			public uint optim_level;
			/// <summary>
			/// A value of 0.0 is the default set in both the constructor and reset.
			/// </summary>
			public double target_metric;
			public double max_gradation;
			public double shape_quality_weight;
			public double length_upper_bound;
			public IntPtr display_hdl;
			public bool interrupt_hdl;
			public object pass_thru;
			public double progress_start;
			public double progress_range;
			public StreamWriter outputFile;

			#endregion

			#region Constructors

			/// <summary>
			/// Defaults: meshing mode, strict constraints, refinement and all node optimizations
			/// on, no node limit (uint.MaxValue), optim_level 3, gradation 0.5, quality weight 0.6,
			/// length bound 1.414. The progress range is 0 to 1.
			/// </summary>
			public settings_type()
			{
				basic_mode = basic_mode_type.MESH_MODE;
				strict_constraints_flag = true;
				subdomains_forcing = 0;
				refine_flag = true;
				use_default_background_mesh_flag = false;
				node_smoothing_flag = true;
				node_inserting_flag = true;
				node_removing_flag = true;
				shell_remeshing_flag = true;
				no_clamped_edges_flag = false;
				default_numbering_flag = true;
				compute_Qh_flag = false;
				nodes_limit = uint.MaxValue;
				optim_level = 3;
				target_metric = 0.0;
				max_gradation = 0.5;
				shape_quality_weight = 0.6;
				length_upper_bound = 1.414;
				interrupt_hdl = false;
				pass_thru = null;
				progress_start = 0.0;
				progress_range = 1.0;
			}

			#endregion

			#region Public methods

			bool no_error() => ck_err() == 0;

			#endregion //Public methods

			#region Private helpers

			/// <summary>
			/// Checks three ranges in order and returns the code of the first one that fails. For
			/// example, max_gradation -1 returns -14 even if shape_quality_weight is also out of
			/// [0,1]. It returns -16 only when length_upper_bound is zero or negative.
			/// </summary>
			int ck_err()
			{
				if (max_gradation < 0.0) return -14;
				if (shape_quality_weight < 0.0 || shape_quality_weight > 1.0) return -15;
				if (length_upper_bound <= 0.0) return -16;
				return 0;
			}

			/// <summary>
			/// Restores the same values as the constructor, field by field. A new field or a
			/// changed default must be updated in both places.
			/// </summary>
			void reset()
			{
				basic_mode = basic_mode_type.MESH_MODE;
				strict_constraints_flag = true;
				subdomains_forcing = 0;
				refine_flag = true;
				use_default_background_mesh_flag = false;
				node_smoothing_flag = true;
				node_inserting_flag = true;
				node_removing_flag = true;
				shell_remeshing_flag = true;
				no_clamped_edges_flag = false;
				default_numbering_flag = true;
				compute_Qh_flag = false;
				nodes_limit = uint.MaxValue;
				optim_level = 3;
				target_metric = 0.0;
				max_gradation = 0.5;
				shape_quality_weight = 0.6;
				length_upper_bound = 1.414;
				interrupt_hdl = false;
				pass_thru = null;
				progress_start = 0.0;
				progress_range = 1.0;
			}

			#endregion //Private helpers
		}

		#endregion //settings_type

		#endregion //Public data structures and data types

		#region Public fields

		public settings_type settings = new settings_type();

		#endregion //Public fields

		#region Constructors

		/// <summary>
		/// Throws unless a token is given and its hex MD5 digest equals the stored string. No
		/// instance exists otherwise.
		/// </summary>
		public Tetramesh(string token = null)
		{
			if (token == null || hash_hex(token) != ResourceStrings.GetString(1920772089)) throw new Exception(ResourceStrings.GetString(1920771874));
		}

		#endregion //Constructors

		#region Public methods

		/// <summary>
		/// Hashes the ASCII bytes of a, so non-ASCII characters do not hash as their original code
		/// points. Each of the 16 digest bytes is formatted with a stored format string and
		/// appended in order.
		/// </summary>
		static string hash_hex(string a)
		{
			MD5 md5Hasher = MD5.Create();
			byte[] data = Encoding.ASCII.GetBytes(a);
			byte[] hash_data = md5Hasher.ComputeHash(data);
			StringBuilder hash_string = new StringBuilder();
			for (int i = 0; i < hash_data.Length; i++)
			{
				hash_string.Append(hash_data[i].ToString(ResourceStrings.GetString(1920771894)));
			}
			return hash_string.ToString();
		}

		public delegate bool UpdateProgressDelegate(string text, int percent);

		/// <summary>
		/// The data object is both input and output. Meshing writes into data, and this method then
		/// sets only total_time and speed. progressTexts and log are passed through to the kernel
		/// unchanged.
		/// </summary>
		public void Run<T, V>(data_type<T, V> data, UpdateProgressDelegate upd = null, string[] progressTexts = null, StringBuilder log = null) where T : new() where V : new()
		{
			mesh_kernel3d<T, V> kernel = new mesh_kernel3d<T, V>(new BilinearMath(3u), new pred3d<V>(), new mesh_event<V>(), 
				new MeshContext<T>(new BilinearMath(3u)), new generate3d<T, V>(new EdgeRecord<V>(), 
				new refine3d<V>(), new bend_insert<V>(new BilinearMath(3u)), new BilinearMath(3u), new mesh_event<V>()), new optimize3d<V>(), 
				new random_utils.random_generator());

			// The stopwatch starts before ResetState, so total_time includes resetting and kernel
			// setup.
			Stopwatch chrono = new Stopwatch(); chrono.Start();
			data.ResetState();

			if (settings.basic_mode != settings_type.basic_mode_type.REGULARIZE_MODE)
			{
				data.connectM.clear();
				data.colors.clear();
			}

			// The kernel gets the same settings instance, not a copy, so changes to settings
			// during a run would be visible to it.
			kernel.settings = settings;
			// This generator receives the settings, while the generator built inside the kernel
			// constructor does not. The kernel is launched with this one.
			generate3d<T,V> generator = new generate3d<T,V>(settings, new EdgeRecord<V>(), new refine3d<V>(), new bend_insert<V>(new BilinearMath(3u)), new BilinearMath(3u), new mesh_event<V>());
			generator.duplicate_points(false, false);
			kernel.launch(data, generator, upd, progressTexts, log);

			data.total_time = chrono.Elapsed.TotalSeconds;
			// Speed is elements per second, and it is left at zero when no elements were produced.
			// For example, 5000 elements in 0.25 s gives 20000. A zero elapsed time gives
			// double.MaxValue.
			if (data.nefs > 0)
			{
				data.speed = data.total_time > 0.0 ? data.nefs / data.total_time : double.MaxValue;
			}
		}

		#endregion //Public methods
	}
}
