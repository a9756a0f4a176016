/*
 * Draws the XOR rubber-band overlay and hint text that follow the cursor during interactive edits,
 * and holds the branch copy/paste and automatic hole-coverage routines of the pipe model.
 * DrawCross reads currentAction, selectedNode, start and current, projects world points with
 * WorldToScreen and draws lines, points or a circle. It then draws a text label with distances
 * rounded to the centimetre. CopyBranchFromPipe stores a re-identified clone in copiedBranchRoot
 * and switches to PASTE_BRANCH. TryPasteCopiedBranchOnPipe later splits the destination pipe
 * around a new T fitting, hangs a fresh clone on the fitting's side outlet, and undoes the
 * relinking if validation fails. CoverAreaFromSelectedPipe spaces holes along every PVC pipe under
 * the selected one and caps the ends that were open.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using NLog;
using PipeStudio.Properties;
using Color = System.Drawing.Color;

namespace PipeStudio
{
	public partial class PipeModel : Model
	{
		/// <summary>
		/// Works in two passes: the first switch draws geometry for the current action, the second
		/// draws a label with texture XOR on. Point3D is a reference type, so setting Z in the
		/// foreach loops flattens the points already in the list onto the screen plane.
		/// </summary>
		private void DrawCross(devDept.Eyeshot.Environment.DrawSceneParams myParams)
		{
			Point3D point3D = default(Point3D);
			Point3D point3D2 = default(Point3D);
			Point3D point3D3 = default(Point3D);
			List<Point3D> list = new List<Point3D>();
			List<Point3D> list2 = new List<Point3D>();
			Point3D item = default(Point3D);
			Point3D item2 = default(Point3D);
			Point3D item3 = default(Point3D);
			Point3D item4 = default(Point3D);
			List<Point3D> list3 = default(List<Point3D>);
			switch (currentAction)
			{
			// Rubber band for pipe drawing: a one-vertex path at start, then a segment from its
			// last vertex to the cursor, drawn red and 3 wide with depth testing off so it shows
			// over model geometry.
			case PipeEnum.Actions.ADD_PIPE:
			case PipeEnum.Actions.ADD_V_PIPE:
			{
				LinearPath item9 = new LinearPath(new List<Point3D> { start });
				renderContext.SetLineSize(3f);
				renderContext.SetColorMaterial(Color.Red);
				renderContext.EnableXOR(true);
				renderContext.SetState(depthStencilStateType.DepthTestOff);
				List<Point3D> list4 = new List<Point3D>();
				for (int m = 0; m < item9.Vertices.Length; m++)
				{
					list4.Add(WorldToScreen(item9.Vertices[m]));
				}
				foreach (Point3D item10 in list4)
				{
					item10.Z = 0.0;
				}
				renderContext.DrawLineStrip(list4.ToArray());
				list3 = new List<Point3D>
				{
					WorldToScreen(item9.Vertices[item9.Vertices.Length - 1]),
					WorldToScreen(current)
				};
				foreach (Point3D item11 in list3)
				{
					item11.Z = 0.0;
				}
				renderContext.DrawLines(list3.ToArray());
				renderContext.EnableXOR(false);
				break;
			}
			// Highlights the selected pipe from position to out_position[0] and puts a 10-pixel
			// dot at the cursor; any exception is logged and the label pass still runs.
			case PipeEnum.Actions.ADD_T:
			case PipeEnum.Actions.ADD_V_T:
			case PipeEnum.Actions.MOVE_T:
			case PipeEnum.Actions.ADD_TRAP:
			case PipeEnum.Actions.ADD_FILTER:
			case PipeEnum.Actions.PASTE_BRANCH:
				try
				{
					point3D = WorldToScreen(selectedNode.position);
					if (selectedNode.out_position[0] == null)
					{
						// This break only leaves the switch, so the label below is still drawn.
						break;
					}
					point3D2 = WorldToScreen(selectedNode.out_position[0]);
					point3D3 = WorldToScreen(current);
					if (selectedNode == null || !(selectedNode is T_Pipe))
					{
						// Return leaves the whole method, so no label is drawn and texture XOR is
						// not switched back.
						return;
					}
					list.Add(point3D);
					list.Add(point3D2);
					renderContext.DrawLines(list.ToArray());
					renderContext.SetPointSize(10f);
					list2.Add(point3D3);
					renderContext.DrawPoints(list2.ToArray());
					renderContext.EnableXOR(false);
				}
				catch (Exception exception2)
				{
					logger.Error(exception2);
				}
				break;
			// Draws the cursor dot only when the selected node is a pipe whose next[0] is empty,
			// meaning the pipe has no successor; otherwise it returns with no label.
			case PipeEnum.Actions.ADD_CAP:
				try
				{
					point3D3 = WorldToScreen(current);
					if (selectedNode == null || !(selectedNode is T_Pipe) || selectedNode.next[0] != null)
					{
						return;
					}
					renderContext.SetPointSize(10f);
					list2.Add(point3D3);
					renderContext.DrawPoints(list2.ToArray());
					renderContext.EnableXOR(false);
				}
				catch (Exception ex)
				{
					logger.Error(ex.Message);
				}
				break;
			// Like the T case, but also draws the zone circle around the cursor so the area a hole
			// or flex would cover is visible.
			case PipeEnum.Actions.ADD_HOLE:
			case PipeEnum.Actions.ADD_FLEX:
			case PipeEnum.Actions.MOVE_HOLE:
			{
				if (selectedNode == null || !(selectedNode is T_Pipe))
				{
					return;
				}
				point3D = WorldToScreen(selectedNode.position);
				point3D2 = WorldToScreen(selectedNode.out_position[0]);
				point3D3 = WorldToScreen(current);
				List<Point3D> list5 = new List<Point3D>();
				list.Add(point3D);
				list.Add(point3D2);
				renderContext.DrawLines(list.ToArray());
				renderContext.SetLineSize(1f);
				DrawInteractiveCircle();
				renderContext.SetPointSize(10f);
				list5.Add(point3D3);
				renderContext.DrawPoints(list5.ToArray());
				renderContext.SetLineSize(1f);
				renderContext.EnableXOR(false);
				break;
			}
			case PipeEnum.Actions.ADD_CIRCLE:
				DrawInteractiveCross();
				DrawInteractiveCircle();
				renderContext.SetPointSize(10f);
				renderContext.EnableXOR(false);
				break;
			// A start equal to a freshly built Point3D means no first point has been picked yet,
			// so only a 1-unit cross (±0.5) is shown; afterwards a segment from start to the
			// cursor is drawn.
			case PipeEnum.Actions.ADD_LINE:
				if (start == new Point3D())
				{
					List<Point3D> list6 = new List<Point3D>();
					item = WorldToScreen(current.X - 0.5, current.Y, 0.0);
					item2 = WorldToScreen(current.X + 0.5, current.Y, 0.0);
					list6.Add(item);
					list6.Add(item2);
					item3 = WorldToScreen(current.X, current.Y - 0.5, 0.0);
					item4 = WorldToScreen(current.X, current.Y + 0.5, 0.0);
					list6.Add(item3);
					list6.Add(item4);
					foreach (Point3D item12 in list6)
					{
						item12.Z = 0.0;
					}
					renderContext.DrawLines(list6.ToArray());
					renderContext.EnableXOR(false);
				}
				else
				{
					point3D = WorldToScreen(start);
					point3D2 = WorldToScreen(current);
					list.Add(point3D);
					list.Add(point3D2);
					list.Add(point3D);
					list.Add(point3D2);
					renderContext.SetPointSize(10f);
					renderContext.DrawLines(list.ToArray());
					renderContext.SetLineSize(1f);
					renderContext.EnableXOR(false);
				}
				break;
			// Always shows the cross; once a first calibration point exists, it also draws a
			// 2-wide segment to the cursor with both ends marked.
			case PipeEnum.Actions.CALIBRATE_SCALE:
				DrawInteractiveCross();
				if (calibrationStartPoint != null)
				{
					point3D = WorldToScreen(calibrationStartPoint);
					point3D2 = WorldToScreen(current);
					point3D.Z = 0.0;
					point3D2.Z = 0.0;
					list.Add(point3D);
					list.Add(point3D2);
					renderContext.SetLineSize(2f);
					renderContext.DrawLines(list.ToArray());
					List<Point3D> list7 = new List<Point3D>();
					list7.Add(point3D);
					list7.Add(point3D2);
					renderContext.SetPointSize(10f);
					renderContext.DrawPoints(list7.ToArray());
					renderContext.SetLineSize(1f);
				}
				renderContext.EnableXOR(false);
				break;
			// Before the first corner a small cross is drawn; afterwards an axis-aligned rectangle
			// is drawn as four point pairs. Example with start (10,20) and cursor (50,60) on
			// screen: edges (10,20)-(10,60), (10,60)-(50,60), (50,60)-(50,20), (50,20)-(10,20).
			case PipeEnum.Actions.ADD_QUAD:
				if (start == new Point3D())
				{
					list3 = new List<Point3D>();
					item = WorldToScreen(current.X - 0.5, current.Y, 0.0);
					item2 = WorldToScreen(current.X + 0.5, current.Y, 0.0);
					list3.Add(item);
					list3.Add(item2);
					item3 = WorldToScreen(current.X, current.Y - 0.5, 0.0);
					item4 = WorldToScreen(current.X, current.Y + 0.5, 0.0);
					list3.Add(item3);
					list3.Add(item4);
					foreach (Point3D item13 in list3)
					{
						item13.Z = 0.0;
					}
					renderContext.DrawLines(list3.ToArray());
					renderContext.EnableXOR(false);
				}
				else
				{
					point3D = WorldToScreen(start);
					point3D2 = WorldToScreen(current);
					list.Add(point3D);
					list.Add(new Point3D(point3D.X, point3D2.Y));
					list.Add(new Point3D(point3D.X, point3D2.Y));
					list.Add(point3D2);
					list.Add(point3D2);
					list.Add(new Point3D(point3D2.X, point3D.Y));
					list.Add(new Point3D(point3D2.X, point3D.Y));
					list.Add(point3D);
					renderContext.SetPointSize(10f);
					renderContext.DrawLines(list.ToArray());
					renderContext.EnableXOR(false);
				}
				break;
			case PipeEnum.Actions.ERASE:
				renderContext.SetLineSize(2f);
				// The brush circle has radius 1.0 and turns red when
				// Get2DEditorEntitiesInEraseBrush finds at least one entity under the cursor,
				// yellow otherwise.
				DrawInteractiveCircle(1.0, Get2DEditorEntitiesInEraseBrush(current, true).Count > 0 ? Color.Red : Color.Yellow);
				renderContext.EnableXOR(false);
				break;
			case PipeEnum.Actions.ADD_SENSOR:
			// ADD_SENSOR and every action not listed above get only the 2-unit cross.
			default:
				DrawInteractiveCross();
				break;
			}
			// Text pass. Mouse Y counts from the top, so it is flipped against the control height,
			// and the +10 places the label just above the cursor. Distances use Math.Round(d /
			// 0.01) * 0.01, which rounds to 0.01; for example, 3.14159 becomes 314 hundredths,
			// which is 3.14.
			renderContext.EnableXORForTexture(true, myParams.ShaderParams);
			switch (currentAction)
			{
			case PipeEnum.Actions.ADD_CIRCLE:
			case PipeEnum.Actions.ADD_SENSOR:
				DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Coordinates") + " X " + current.X + "m - Y " + current.Y + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				break;
			case PipeEnum.Actions.ADD_LINE:
				if (start == new Point3D())
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Selezionare primo punto"), new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				else
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Distance:") + Math.Round(current.DistanceTo(start) / 0.01) * 0.01 + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				break;
			case PipeEnum.Actions.CALIBRATE_SCALE:
				if (calibrationStartPoint == null)
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Selezionare il primo punto di calibrazione"), new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				else
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Selezionare il secondo punto di calibrazione") + " - " + PipeFunction.GET_String("_Distance:") + Math.Round(current.DistanceTo(calibrationStartPoint) / 0.01) * 0.01 + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				break;
			case PipeEnum.Actions.ADD_QUAD:
				if (start == new Point3D())
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Selezionare il punto di partenza"), new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				else
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, "X,Y: " + Math.Round((current.X - start.X) / 0.01) * 0.01 + "m , " + Math.Round((current.Y - start.Y) / 0.01) * 0.01 + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				break;
			case PipeEnum.Actions.ERASE:
				DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, "ERASE R 1.0m - " + Get2DEditorEntitiesInEraseBrush(current, true).Count + " entita", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				break;
			case PipeEnum.Actions.ADD_T:
			case PipeEnum.Actions.ADD_V_T:
			case PipeEnum.Actions.ADD_HOLE:
			case PipeEnum.Actions.ADD_FLEX:
			case PipeEnum.Actions.MOVE_HOLE:
			case PipeEnum.Actions.MOVE_T:
			case PipeEnum.Actions.ADD_TRAP:
			case PipeEnum.Actions.ADD_FILTER:
			case PipeEnum.Actions.PASTE_BRANCH:
				if (selectedNode == null || !(selectedNode is T_Pipe))
				{
					break;
				}
				// Distances from the cursor to the pipe's start and end are shown as the "before"
				// and "after" lengths the new item would split the pipe into; the +50 offset and
				// leading newline keep the two lines clear of the cursor dot.
				double num = Math.Round(current.DistanceTo(selectedNode.position) / 0.01) * 0.01;
				double num2 = Math.Round(current.DistanceTo(selectedNode.out_position[0]) / 0.01) * 0.01;
				DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 50, "\n" + PipeFunction.GET_String("_Prima") + " - " + num + "m\n" + PipeFunction.GET_String("_Dopo") + " - " + num2 + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				break;
			case PipeEnum.Actions.ADD_CAP:
				DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Selezionare il punto dove inserire l'endcup"), new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				break;
			default:
				// For any other action, the distance label appears whenever start is non-null.
				if (start != null)
				{
					DrawText(mouseLocation.X, base.Height - mouseLocation.Y + 10, PipeFunction.GET_String("_Distance:") + Math.Round(current.DistanceTo(start) / 0.01) * 0.01 + "m", new Font("Tahoma", 8.25f), Color.Black, ContentAlignment.BottomLeft);
				}
				break;
			}
			renderContext.EnableXORForTexture(false, myParams.ShaderParams);
		}

		/// <summary>
		/// Uses _RAM_GLOBALE.i_zone_dia directly as the radius and keeps the current material
		/// colour.
		/// </summary>
		private void DrawInteractiveCircle()
		{
			DrawInteractiveCircle(_RAM_GLOBALE.i_zone_dia, null);
		}

		/// <summary>
		/// Builds a circle in the XY plane at the cursor with Z forced to 0, and samples
		/// subdivisions+1 points evenly over its parameter domain; the last sample repeats the
		/// first, which closes the line strip. Example: with 4 subdivisions it samples at 0, 0.25,
		/// 0.5, 0.75 and 1. A null colour leaves whatever colour the caller set.
		/// </summary>
		private void DrawInteractiveCircle(double radius, Color? color)
		{
			Point3D point3D = new Point3D(current.X, current.Y, 0.0);
			Circle circle = new Circle(Plane.XY, point3D, radius);

			int subdivisions = InteractiveCircleSubdivisions;
			Point3D[] circlePoints = new Point3D[subdivisions + 1];
			for (int i = 0; i <= subdivisions; i++)
			{
				circlePoints[i] = WorldToScreen(circle.PointAt(circle.Domain.ParameterAt((double)i / subdivisions)));
			}
			if (color.HasValue)
			{
				renderContext.SetColorMaterial(color.Value);
			}
			renderContext.DrawLineStrip(circlePoints);
		}

		/// <summary>
		/// Draws a 2-unit cross (±1) centred on the cursor in world units, so its on-screen size
		/// follows the zoom; it also turns XOR off after drawing.
		/// </summary>
		private void DrawInteractiveCross()
		{
			Point3D point3D;
			Point3D point3D2;
			Point3D item;
			Point3D item2;
			List<Point3D> list = new List<Point3D>();
			point3D = WorldToScreen(current.X - 1.0, current.Y, 0.0);
			point3D2 = WorldToScreen(current.X + 1.0, current.Y, 0.0);
			list.Add(point3D);
			list.Add(point3D2);
			item = WorldToScreen(current.X, current.Y - 1.0, 0.0);
			item2 = WorldToScreen(current.X, current.Y + 1.0, 0.0);
			list.Add(item);
			list.Add(item2);
			foreach (Point3D item3 in list)
			{
				item3.Z = 0.0;
			}
			renderContext.DrawLines(list.ToArray());
			renderContext.EnableXOR(false);
		}

		/// <summary>
		/// Does nothing while free_move is set or no end-point arrow exists. When a direction is
		/// chosen and differs from the arrow's, it removes the arrow entity and its list entry. It
		/// then rebuilds the arrow with the saved index and node via AddArrowToPlane and asks for a
		/// repaint.
		/// </summary>
		private void DrawArrow()
		{
			if (currentEndPoint == null || free_move)
			{
				return;
			}
			if (currentDirection != PipeEnum.Directions.NONE && currentEndPoint.direction != currentDirection)
			{
				U_EndPointItem item = currentEndPoint;
				base.Entities.Remove(currentEndPoint.entity);
				endPointList.Remove(currentEndPoint);
				AddArrowToPlane(item.index, item.node, currentDirection, true);
				AsyncInvalidate();
			}
		}

		/// <summary>
		/// Clones the subtree under sourcePipe, gives every cloned node a new Guid, clears
		/// end-point and move state, and enters PASTE_BRANCH with the viewport's built-in action
		/// mode off. Returns false on a null source, a failed clone or an exception.
		/// </summary>
		public bool CopyBranchFromPipe(T_Pipe sourcePipe)
		{
			try
			{
				if (sourcePipe == null)
				{
					return false;
				}
				copiedBranchRoot = sourcePipe.CloneMe();
				if (copiedBranchRoot == null)
				{
					return false;
				}
				RegenerateBranchIds(copiedBranchRoot);
				HideEndPoint();
				currentEndPoint = null;
				movedNode = null;
				movedSensor = null;
				currentAction = PipeEnum.Actions.PASTE_BRANCH;
				base.ActionMode = actionType.None;
				return true;
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
				return false;
			}
		}

		/// <summary>
		/// Re-enters paste mode for the branch already stored, without cloning it again.
		/// TryPasteCopiedBranchOnPipe clones copiedBranchRoot for each paste, so one copy can be
		/// pasted many times.
		/// </summary>
		public bool BeginPasteBranch()
		{
			try
			{
				if (!HasCopiedBranch)
				{
					return false;
				}
				HideEndPoint();
				currentEndPoint = null;
				movedNode = null;
				movedSensor = null;
				currentAction = PipeEnum.Actions.PASTE_BRANCH;
				base.ActionMode = actionType.None;
				return true;
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
				return false;
			}
		}

		/// <summary>
		/// Drops the stored branch and leaves paste mode only if paste mode is the current action.
		/// </summary>
		public void ClearCopiedBranch()
		{
			try
			{
				copiedBranchRoot = null;
				if (currentAction == PipeEnum.Actions.PASTE_BRANCH)
				{
					currentAction = PipeEnum.Actions.NONE;
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
		}

		/// <summary>
		/// Returns a CloneMe copy of root with fresh IDs on every node CollectBranchNodes reaches;
		/// returns null on null input, a failed clone or an exception.
		/// </summary>
		private T_PipeNode CloneBranchWithNewIds(T_PipeNode root)
		{
			try
			{
				if (root == null)
				{
					return null;
				}
				T_PipeNode t_PipeNode = root.CloneMe();
				if (t_PipeNode == null)
				{
					return null;
				}
				RegenerateBranchIds(t_PipeNode);
				return t_PipeNode;
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
				return null;
			}
		}

		/// <summary>
		/// Gives each node in the branch a new Guid so pasted nodes do not share IDs with their
		/// source, since lookups such as GET_Parent_Node go by ID. If an exception occurs partway
		/// through, nodes already visited keep their new IDs.
		/// </summary>
		private void RegenerateBranchIds(T_PipeNode root)
		{
			try
			{
				foreach (T_PipeNode branchNode in GetBranchNodeList(root))
				{
					branchNode.ID = Guid.NewGuid();
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
		}

		private List<T_PipeNode> GetBranchNodeList(T_PipeNode root)
		{
			List<T_PipeNode> list = new List<T_PipeNode>();
			CollectBranchNodes(root, list);
			return list;
		}

		/// <summary>
		/// Depth-first preorder: the node itself, then each entry of next in array order, then, for
		/// a T_SensorMachine, its exhaust subtree. Null children are skipped by the guard at the
		/// top.
		/// </summary>
		private void CollectBranchNodes(T_PipeNode node, List<T_PipeNode> list)
		{
			try
			{
				if (node == null)
				{
					return;
				}
				list.Add(node);
				if (node.next != null)
				{
					T_PipeNode[] next = node.next;
					foreach (T_PipeNode node2 in next)
					{
						CollectBranchNodes(node2, list);
					}
				}
				if (node is T_SensorMachine t_SensorMachine && t_SensorMachine.exhaust != null)
				{
					CollectBranchNodes(t_SensorMachine.exhaust, list);
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
		}

		/// <summary>
		/// Shifts every node of the branch by to minus from, applied to position, each non-null
		/// out_position and, for sensor machines, each non-null ex_position. Example: from (1,2,0)
		/// and to (4,6,0) add (3,4,0) to every point. Points are changed in place.
		/// </summary>
		private void MoveBranch(T_PipeNode root, Point3D from, Point3D to)
		{
			try
			{
				if (root == null || from == null || to == null)
				{
					return;
				}
				double x = to.X - from.X;
				double y = to.Y - from.Y;
				double z = to.Z - from.Z;
				foreach (T_PipeNode branchNode in GetBranchNodeList(root))
				{
					branchNode.position.X += x;
					branchNode.position.Y += y;
					branchNode.position.Z += z;
					if (branchNode.out_position != null)
					{
						for (int i = 0; i < branchNode.out_position.Length; i++)
						{
							if (!(branchNode.out_position[i] == null))
							{
								branchNode.out_position[i].X += x;
								branchNode.out_position[i].Y += y;
								branchNode.out_position[i].Z += z;
							}
						}
					}
					if (!(branchNode is T_SensorMachine t_SensorMachine) || t_SensorMachine.ex_position == null)
					{
						continue;
					}
					for (int j = 0; j < t_SensorMachine.ex_position.Length; j++)
					{
						if (!(t_SensorMachine.ex_position[j] == null))
						{
							t_SensorMachine.ex_position[j].X += x;
							t_SensorMachine.ex_position[j].Y += y;
							t_SensorMachine.ex_position[j].Z += z;
						}
					}
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
		}

		/// <summary>
		/// Finds where child hangs under its parent: either at an index of parent.next, matched by
		/// reference, or as a sensor machine's exhaust. A child with no parent in the tree, or not
		/// found in any slot, gives false with the outputs reset to null, -1 and false.
		/// </summary>
		private bool TryGetParentSlot(T_PipeTree tree, T_PipeNode child, out T_PipeNode parent, out int index, out bool isExhaust)
		{
			parent = null;
			index = -1;
			isExhaust = false;
			try
			{
				if (tree == null || child == null)
				{
					return false;
				}
				parent = tree.GET_Parent_Node(child.ID);
				if (parent == null)
				{
					return false;
				}
				if (parent.next != null)
				{
					for (int i = 0; i < parent.next.Length; i++)
					{
						if (parent.next[i] == child)
						{
							index = i;
							return true;
						}
					}
				}
				if (parent is T_SensorMachine t_SensorMachine && t_SensorMachine.exhaust == child)
				{
					isExhaust = true;
					return true;
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
			parent = null;
			index = -1;
			isExhaust = false;
			return false;
		}

		/// <summary>
		/// Writes child into the slot TryGetParentSlot reported. An index outside next, or a null
		/// parent, changes nothing.
		/// </summary>
		private void SetChildReference(T_PipeNode parent, int index, bool isExhaust, T_PipeNode child)
		{
			try
			{
				if (parent == null)
				{
					return;
				}
				if (isExhaust && parent is T_SensorMachine t_SensorMachine)
				{
					t_SensorMachine.exhaust = child;
				}
				else
				{
					if (parent.next != null && index >= 0 && index < parent.next.Length)
					{
						parent.next[index] = child;
					}
				}
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
			}
		}

		/// <summary>
		/// Inserts the copied branch at insertPoint on destinationPipe. A new T fitting is placed
		/// there, with one pipe from the destination's start to the fitting and one from the
		/// fitting's first outlet to the destination's end. Either piece shorter than 0.25 refuses
		/// the paste before the tree is touched; for example, a piece of 0.2 returns false.
		/// </summary>
		private bool TryPasteCopiedBranchOnPipe(T_Pipe destinationPipe, Point3D insertPoint)
		{
			try
			{
				if (!HasCopiedBranch)
				{
					return false;
				}
				if (destinationPipe == null || insertPoint == null)
				{
					return false;
				}
				if (_RAM_DESIGNER.current_tree == null)
				{
					return false;
				}
				if (!TryGetParentSlot(_RAM_DESIGNER.current_tree, destinationPipe, out var parent, out var index, out var isExhaust))
				{
					return false;
				}
				T_FittingT t_FittingT = new T_FittingT(insertPoint, PipeEnum.NodeType.N_FITTING_T);
				T_Pipe t_Pipe = new T_Pipe(destinationPipe.position, t_FittingT.position, destinationPipe.TYPE);
				T_Pipe t_Pipe2 = new T_Pipe(t_FittingT.out_position[0], destinationPipe.out_position[0], destinationPipe.TYPE);
				if (t_Pipe.GET_NODE_LENGTH(0) < 0.25)
				{
					return false;
				}
				if (t_Pipe2.GET_NODE_LENGTH(0) < 0.25)
				{
					return false;
				}
				T_PipeNode t_PipeNode = CloneBranchWithNewIds(copiedBranchRoot);
				if (t_PipeNode == null)
				{
					return false;
				}
				// Moves the fresh clone so its root position sits on the fitting's second outlet,
				// where the branch leaves the main line.
				MoveBranch(t_PipeNode, t_PipeNode.position, t_FittingT.out_position[1]);
				// Keeps the destination's children array so the second piece can take it over, and
				// so it can be restored if validation fails.
				T_PipeNode[] next = destinationPipe.next;
				// Relinks the tree as parent, first piece, fitting, then second piece on outlet 0
				// and the branch on outlet 1; destinationPipe drops out of the tree.
				SetChildReference(parent, index, isExhaust, t_Pipe);
				t_Pipe.next[0] = t_FittingT;
				t_FittingT.next[0] = t_Pipe2;
				t_FittingT.next[1] = t_PipeNode;
				t_Pipe2.next = next;
				if (!PipeFunction.GET_Node_Validation(_RAM_DESIGNER.current_tree, t_FittingT))
				{
					// On failed validation, puts destinationPipe back in its parent slot with its
					// original children, leaving the tree as it was before the paste.
					SetChildReference(parent, index, isExhaust, destinationPipe);
					destinationPipe.next = next;
					return false;
				}
				return true;
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
				return false;
			}
		}

		/// <summary>
		/// Works only when the selected node is a PVC pipe. It uses the tree on the current floor
		/// that contains that pipe as _RAM_DESIGNER.current_tree, and returns false if there is
		/// none.
		/// </summary>
		public bool CoverAreaFromSelectedPipe(HoleInsertType insertType = HoleInsertType.Hole)
		{
			try
			{
				if (!(selectedNode is T_Pipe t_Pipe))
				{
					return false;
				}
				if (t_Pipe.TYPE != PipeEnum.NodeType.N_PVC_PIPE)
				{
					return false;
				}
				_RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(t_Pipe.ID, false);
				if (_RAM_DESIGNER.current_tree == null)
				{
					return false;
				}
				double radius = _RAM_GLOBALE.i_zone_dia / 2.0;
				double distance = GetSuggestedHoleDistance(radius);
				// Hole spacing is 1.95 times the suggested distance for half of i_zone_dia; a
				// spacing of zero or less stops the method.
				double spacing = distance * 1.95;
				if (spacing <= 0.0)
				{
					return false;
				}
				List<T_Pipe> list = (from x in _RAM_DESIGNER.current_tree.GET_Node_Preorder_List(t_Pipe).OfType<T_Pipe>()
					where x.TYPE == PipeEnum.NodeType.N_PVC_PIPE
					select x).ToList();
				// Copies the end points of PVC pipes with no successor before any holes are added,
				// so the open ends can be found again after AddHolesByCount has changed the tree.
				List<Point3D> list2 = (from x in list.Where((T_Pipe x) => x.next[0] == null && x.out_position[0] != null)
					select new Point3D(x.out_position[0].X, x.out_position[0].Y, x.out_position[0].Z)).ToList();
				bool changed = false;
				foreach (T_Pipe item in list)
				{
					int maxHoleCount = GetMaxHoleCount(item);
					if (maxHoleCount <= 0)
					{
						continue;
					}
					// Hole count is the pipe length divided by the spacing, rounded up and capped
					// at GetMaxHoleCount. Example: a length of 5 with spacing 1.95 gives
					// ceil(2.56) = 3 holes, provided the cap is at least 3.
					int num = (int)Math.Ceiling(item.GET_NODE_LENGTH(0) / spacing);
					if (num > 0)
					{
						num = Math.Min(num, maxHoleCount);
						if (AddHolesByCount(item, num, HoleNumberLayout.FromStart, insertType))
						{
							changed = true;
						}
					}
				}
				bool flag = false;
				if (list2.Count > 0)
				{
					// Rescans with GET_Node_Preorder_List(null) instead of reusing the earlier
					// list. Each open PVC pipe whose end lies within 0.0001 of a recorded open end
					// gets an N_END_CAP T_Hole along its direction.
					List<T_Pipe> list3 = _RAM_DESIGNER.current_tree.GET_Node_Preorder_List(null).OfType<T_Pipe>().Where((T_Pipe x) => x.TYPE == PipeEnum.NodeType.N_PVC_PIPE && x.next[0] == null && x.out_position[0] != null)
						.ToList();
					foreach (T_Pipe item2 in list3)
					{
						if (list2.Any((Point3D x) => x.DistanceTo(item2.out_position[0]) < 0.0001))
						{
							item2.next[0] = new T_Hole(item2.out_position[0], item2.GET_NODE_DIRECTION(0), PipeEnum.NodeType.N_END_CAP, 2);
							flag = true;
						}
					}
				}
				// Reordering and the form, snap, billing and label refresh run only when at least
				// one cap was added. The method returns true if holes or caps were added.
				if (flag)
				{
					_RAM_DESIGNER.current_tree.SET_Order();
					StructToForm(null);
					SnapTree();
					NotifyBillingUpdated();
					SET_Label();
				}
				return changed || flag;
			}
			catch (Exception exception)
			{
				logger.Error(exception.Message);
				return false;
			}
		}
	}
}
