/*
 * Erases 2D editor sketch entities under a fixed one-unit brush, and keeps the model's displayed
 * entities in step with the current floor's stored design. An erase maps the screen point to the
 * XY plane with GetEraseBrushCenter, collects hits with Get2DEditorEntitiesInEraseBrush, and
 * removes them from both Entities and the floor's i_2d_layer. A circle and the decoration lines
 * recognised around it are treated as one group and erased together. StructToForm removes stale
 * entities and rebuilds missing ones from the floor's pipe trees and 2D layer, while FormToStruct
 * copies the 2D editor layer back into the floor. SnapToGrid adjusts a picked end point according
 * to currentAction and the designer's quota value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Point = System.Drawing.Point;

namespace PipeStudio
{
    public partial class PipeModel : devDept.Eyeshot.Model
    {
        /// <summary>
        /// Returns how many entities were found under the brush, or 0 when the point is on the
        /// toolbar, does not reach the XY plane, hits nothing, or throws. The count includes any
        /// entity whose removal threw and was only logged.
        /// </summary>
        private int Erase2DEditorEntitiesAt(Point location)
        {
            try
            {
                Point3D brushCenter = GetEraseBrushCenter(location);
                if (brushCenter == null)
                    return 0;

                HashSet<Entity> entitiesToErase = Get2DEditorEntitiesInEraseBrush(brushCenter, true);
                if (entitiesToErase.Count == 0)
                    return 0;

                foreach (Entity entity in entitiesToErase.ToList())
                {
                    try
                    {
                        Entities.Remove(entity);
                        // The entity is also removed from the floor's stored 2D layer.
                        // StructToForm re-adds every i_2d_layer entity that is missing from
                        // Entities, so without this step an erased sketch would reappear on the
                        // next refresh.
                        _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_2d_layer.Remove(entity);
                    }
                    catch (Exception exc)
                    {
                        logger.Error(exc.Message);
                    }
                }
                // Both selection fields are cleared because either may point to an entity that was
                // just removed.
                selectedEntity = null;
                oldSelectedEntity = null;
                Invalidate();
                return entitiesToErase.Count;
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
            return 0;
        }

        /// <summary>
        /// Returns null when the point is over the active viewport's toolbar, when it does not
        /// project onto the XY plane, or on an exception. Otherwise Z is forced to 0 so that
        /// distances stay planar.
        /// </summary>
        private Point3D GetEraseBrushCenter(Point location)
        {
            try
            {
                if (ActiveViewport.ToolBar.Contains(location))
                    return null;

                ScreenToPlane(location, Plane.XY, out Point3D center);
                if (center == null)
                    return null;

                center.Z = 0;
                return center;
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
            return null;
        }

        /// <summary>
        /// Uses a brush radius of 1.0 model units. If any member of a circle group is touched (its
        /// outline or one of its decoration lines), the whole group is added. A standalone line is
        /// added only when it belongs to no circle group, so a decoration line is never erased
        /// apart from its circle. The HashSet removes duplicates when a line matches several
        /// circles.
        /// </summary>
        private HashSet<Entity> Get2DEditorEntitiesInEraseBrush(Point3D brushCenter, bool visibleOnly)
        {
            HashSet<Entity> result = new HashSet<Entity>();
            try
            {
                List<Entity> editorEntities = Get2DEditorEntities(visibleOnly);
                if (editorEntities.Count == 0)
                    return result;

                Dictionary<Circle, List<Entity>> circleGroups = Build2DEditorCircleGroups(editorEntities);
                HashSet<Line> totalCircleDecorationLines = new HashSet<Line>(
                    circleGroups.SelectMany(group => group.Value.OfType<Line>()));

                foreach (KeyValuePair<Circle, List<Entity>> group in circleGroups)
                {
                    if (group.Value.Any(entity => Is2DEditorEntityInsideEraseBrush(entity, brushCenter, 1.0)))
                    {
                        foreach (Entity entity in group.Value)
                            result.Add(entity);
                    }
                }

                foreach (Line line in editorEntities.OfType<Line>())
                {
                    if (!totalCircleDecorationLines.Contains(line) &&
                        IsLineInsideEraseBrush(line, brushCenter, 1.0))
                    {
                        result.Add(line);
                    }
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
            return result;
        }

        private bool Is2DEditorEntityInsideEraseBrush(Entity entity, Point3D brushCenter, double brushRadius)
        {
            if (entity is Circle circle)
                return IsCircleInsideEraseBrush(circle, brushCenter, brushRadius);

            if (entity is Line line)
                return IsLineInsideEraseBrush(line, brushCenter, brushRadius);

            return false;
        }

        private bool IsCircleInsideEraseBrush(Circle circle, Point3D brushCenter, double brushRadius)
        {
            // A circle is hit when the brush centre lies within brushRadius of its outline, not
            // anywhere inside it. With radius 5 centred at (0,0), a brush at (5.8,0) gives |5.8−5|
            // = 0.8 ≤ 1, which is a hit. A brush at (0,0) gives |0−5| = 5, which is a miss.
            return (Math.Abs(GetDistance2D(circle.Center, brushCenter) - circle.Radius) <= brushRadius);
        }

        private bool IsLineInsideEraseBrush(Line line, Point3D brushCenter, double brushRadius)
        {
            // Compares squared values, so no square root is needed.
            double dianceSqrt = GetPointToSegmentDistanceSquared2D(brushCenter, line.StartPoint, line.EndPoint);
            return dianceSqrt <= (brushRadius * brushRadius);
        }

        private double GetDistance2D(Point3D first, Point3D second)
        {
            double dx = first.X - second.X;
            double dy = first.Y - second.Y;

            return Math.Sqrt(dx * dx + dy * dy);
        }

        /// <summary>
        /// Projects the point onto the segment and clamps the parameter to [0,1], so the nearest
        /// point stays on the segment. For (0,0)-(4,0) and the point (6,1), the projection is 24/16
        /// = 1.5, clamped to 1, giving (4,0) and a result of 4+1 = 5. The point (2,3) projects at
        /// 0.5 to (2,0), giving 9.
        /// </summary>
        private double GetPointToSegmentDistanceSquared2D(Point3D point, Point3D startPoint, Point3D endPoint)
        {
            double lineDx = endPoint.X - startPoint.X;
            double lineDy = endPoint.Y - startPoint.Y;
            double lineLengthSquared = lineDx * lineDx + lineDy * lineDy;

            // A zero-length segment falls back to the squared distance to its start point, which
            // avoids dividing by zero.
            if (lineLengthSquared <= double.Epsilon)
            {
                double pointDx = point.X - startPoint.X;
                double pointDy = point.Y - startPoint.Y;

                return pointDx * pointDx + pointDy * pointDy;
            }

            double projection = ((point.X - startPoint.X) * lineDx + (point.Y - startPoint.Y) * lineDy) / lineLengthSquared;
            projection = Math.Max(0.0, Math.Min(1.0, projection));

            double projectedX = startPoint.X + projection * lineDx;
            double projectedY = startPoint.Y + projection * lineDy;
            double dx = point.X - projectedX;
            double dy = point.Y - projectedY;

            return dx * dx + dy * dy;
        }

        /// <summary>
        /// Returns an empty list when the 2D editor layer does not exist. Null entities and
        /// entities on other layers are skipped. An exception is logged and whatever was collected
        /// so far is returned.
        /// </summary>
        private List<Entity> Get2DEditorEntities(bool visibleOnly)
        {
            List<Entity> result = new List<Entity>();
            try
            {
                if (!Layers.Contains(PipeStatic.LAYER_2D_EDITOR))
                    return result;

                foreach (Entity entity in Entities)
                {
                    if (entity == null || entity.LayerName != PipeStatic.LAYER_2D_EDITOR)
                        continue;

                    if (visibleOnly && !IsVisible2DEditorEntity(entity))
                        continue;

                    result.Add(entity);
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
            return result;
        }

        private bool IsVisible2DEditorEntity(Entity entity)
        {
            // An entity counts as visible only when both its own Visible flag and the 2D editor
            // layer's Visible flag are set.
            return entity != null &&
                entity.LayerName == PipeStatic.LAYER_2D_EDITOR &&
                entity.Visible &&
                Layers.Contains(PipeStatic.LAYER_2D_EDITOR) &&
                Layers[PipeStatic.LAYER_2D_EDITOR].Visible;
        }

        /// <summary>
        /// Builds one entry per circle, and each list starts with the circle itself. The input is
        /// materialised once because it is scanned again for every circle.
        /// </summary>
        private Dictionary<Circle, List<Entity>> Build2DEditorCircleGroups(IEnumerable<Entity> editorEntities)
        {
            Dictionary<Circle, List<Entity>> circleGroups = new Dictionary<Circle, List<Entity>>();
            List<Entity> groupableEntities = editorEntities.ToList();

            foreach (Circle circle in groupableEntities.OfType<Circle>())
            {
                circleGroups[circle] = GetCircleLogicalEntities(circle, groupableEntities);
            }

            return circleGroups;
        }

        private List<Entity> GetCircleLogicalEntities(Circle circle, IEnumerable<Entity> editorEntities)
        {
            List<Entity> logicalEntities = new List<Entity>();
            if (circle == null)
                return logicalEntities;

            logicalEntities.Add(circle);
            foreach (Line line in editorEntities.OfType<Line>())
            {
                if (IsCircleDecorationLine(circle, line))
                    logicalEntities.Add(line);
            }

            return logicalEntities.Distinct().ToList();
        }

        /// <summary>
        /// Recognises six segments relative to the circle centre. Two are a horizontal and a
        /// vertical segment of fixed length 2 through the centre, which do not scale with the
        /// radius. The other four join the 45° points of the circle: the top and bottom horizontal
        /// chords and the left and right vertical chords. For radius 2 the offset is about 1.414
        /// and the tolerance is max(0.001, 0.002) = 0.002.
        /// </summary>
        private bool IsCircleDecorationLine(Circle circle, Line line)
        {
            if (circle == null || line == null)
                return false;

            Point3D center = circle.Center;
            double diagonal = circle.Radius / Math.Sqrt(2);
            double tolerance = Math.Max(0.001, circle.Radius * 0.001);

            return SegmentMatches(line, center + new Vector3D(-1, 0, 0), center + new Vector3D(1, 0, 0), tolerance) ||
                   SegmentMatches(line, center + new Vector3D(0, -1, 0), center + new Vector3D(0, 1, 0), tolerance) ||
                   SegmentMatches(line, center + new Vector3D(-diagonal, diagonal, 0), center + new Vector3D(diagonal, diagonal, 0), tolerance) ||
                   SegmentMatches(line, center + new Vector3D(-diagonal, -diagonal, 0), center + new Vector3D(diagonal, -diagonal, 0), tolerance) ||
                   SegmentMatches(line, center + new Vector3D(diagonal, -diagonal, 0), center + new Vector3D(diagonal, diagonal, 0), tolerance) ||
                   SegmentMatches(line, center + new Vector3D(-diagonal, -diagonal, 0), center + new Vector3D(-diagonal, diagonal, 0), tolerance);
        }

        private bool SegmentMatches(Line line, Point3D expectedStart, Point3D expectedEnd, double tolerance)
        {
            // A line matches in either direction, so start and end may be swapped.
            return (PointsAreClose(line.StartPoint, expectedStart, tolerance) && PointsAreClose(line.EndPoint, expectedEnd, tolerance)) ||
                   (PointsAreClose(line.StartPoint, expectedEnd, tolerance) && PointsAreClose(line.EndPoint, expectedStart, tolerance));
        }

        private bool PointsAreClose(Point3D first, Point3D second, double tolerance)
        {
            return first != null && second != null && first.DistanceTo(second) <= tolerance;
        }

        //---------------------------------------------------------------------
        public void StructToForm(T_PipeNode node = null)
        {
            // With no node, this removes every non-map entity that is on the 2D editor layer, has
            // no EntityData, whose GUID finds no node on the current floor, or whose node is
            // hidden. With a node, it removes the entities of that node's preorder subtree. It
            // then re-adds the floor's 2D layer and creates entities for visible nodes that have
            // none.
            try
            {
                List<devDept.Eyeshot.Entities.Entity> removeEntities = new List<devDept.Eyeshot.Entities.Entity>();
                if (node == null)
                {
                    for (int index = 0; index < Entities.Count; index++)
                    {
                        try
                        {
                            devDept.Eyeshot.Entities.Entity entity = Entities[index];
                            // Map layer entities are left untouched by the full refresh.
                            if (PipeStatic.IsMapLayer(entity.LayerName))
                                continue;

                            // 2D editor entities are always removed here. They are restored
                            // further down from the floor's i_2d_layer, so the display mirrors the
                            // stored layer.
                            if (entity.LayerName == PipeStatic.LAYER_2D_EDITOR ||
                                entity.EntityData == null)
                            {
                                removeEntities.Add(entity);
                                continue;
                            }

                            // The node variable is reused here as scratch storage. The branch has
                            // already been chosen, so this does not change the path. If EntityData
                            // is not a Guid, the cast throws, and the exception is logged per
                            // entity while that entity is kept.
                            node = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Node_By_GUID((Guid)Entities[index].EntityData, true);
                            if (node == null)
                            {
                                removeEntities.Add(entity);
                                continue;
                            }

                            if (!node.i_is_visible)
                                removeEntities.Add(entity);
                        }
                        catch (Exception exc)
                        {
                            logger.Error(exc.Message);
                        }
                    }
                }
                else
                {
                    try
                    {
                        foreach (T_PipeNode n in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(node.ID, false).GET_Node_Preorder_List(node))
                        {
                            // Collects every entity tagged with this node's ID, since one node may
                            // be drawn with several entities.
                            List<devDept.Eyeshot.Entities.Entity> entityList = Entities.FindAll(x => x.EntityData is Guid guid && guid == n.ID).ToList();
                            foreach (devDept.Eyeshot.Entities.Entity entity in entityList)
                                removeEntities.Add(entity);
                        }
                    }
                    catch (Exception exc)
                    {
                        logger.Warn(exc.Message);
                    }
                }

                // Removal happens after collection so that the indexed loop over Entities is not
                // disturbed.
                foreach (devDept.Eyeshot.Entities.Entity removeEntity in removeEntities)
                    Entities.Remove(removeEntity);

                start = Point3D.Origin;

                // While pipes are being added, the current end point and its marker are kept so
                // that drawing can continue from them.
                if (currentAction != PipeEnum.Actions.ADD_PIPE &&
                    currentAction != PipeEnum.Actions.ADD_V_PIPE)
                {
                    currentEndPoint = null;
                    HideEndPoint();
                }

                // The rebuild runs only when a floor index is set.
                if(_RAM_DESIGNER.floor_index >= 0)
                {
                    foreach (devDept.Eyeshot.Entities.Entity entity in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_2d_layer)
                    { 
                        // The Contains check avoids adding a second copy of a 2D entity that is
                        // still present.
                        if (!Entities.Contains(entity))
                            Entities.Add(entity);
                    }

                    foreach (T_PipeTree pipeTree in _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].r_Tree)
                    {
                        node = pipeTree.root;
                        List<T_PipeNode> nodeList = pipeTree.GET_Node_Preorder_List(node);
                        // For a sensor machine root, the exhaust subtree's preorder list is
                        // appended so its nodes are drawn as well.
                        if (pipeTree.root is T_SensorMachine && (pipeTree.root as T_SensorMachine).exhaust != null)
                            nodeList.AddRange(pipeTree.GET_Node_Preorder_List((pipeTree.root as T_SensorMachine).exhaust));
                        foreach (T_PipeNode n in nodeList)
                        {
                            // Nodes that already have a non-map entity tagged with their ID are
                            // skipped, such as those kept by the removal pass, which prevents
                            // duplicate geometry.
                            if (Entities.Find(x => !PipeStatic.IsMapLayer(x.LayerName) &&
                                    x.EntityData != null &&
                                    (Guid)x.EntityData == n.ID) != null)
                                continue;
                            if (n.i_is_visible == false)
                                continue;
                            // Node types not listed here produce no entity. Manual holes and caps
                            // each add both a pipe feature and an overlay.
                            switch (n.TYPE)
                            {
                                case PipeEnum.NodeType.N_SENSOR:
                                case PipeEnum.NodeType.N_SENSOR_FA100:
                                    AddSensorToPlane(n);
                                    break;
                                case PipeEnum.NodeType.N_PVC_PIPE:
                                case PipeEnum.NodeType.N_FLEX_PIPE:
                                    AddPipeToPlane(n);
                                    break;
                                case PipeEnum.NodeType.N_ELBOW:
                                case PipeEnum.NodeType.N_ELBOW_90:
                                    AddElbowToPlane(n);
                                    break;
                                case PipeEnum.NodeType.N_FITTING:
                                case PipeEnum.NodeType.N_FITTING_T:
                                    AddFitToPlane(n);
                                    break;
                                case PipeEnum.NodeType.N_FILTER:
                                case PipeEnum.NodeType.N_TRAP:
                                    AddHLToPlane(n);
                                    break;
                                case PipeEnum.NodeType.N_MANUAL_HOLE:
                                    AddHoleToPipe(n);
                                    AddOverlayHoleToPipe(n);
                                    break;
                                case PipeEnum.NodeType.N_END_CAP:
                                case PipeEnum.NodeType.N_TEST_CAP:
                                case PipeEnum.NodeType.N_FLEX_CAP:
                                    AddEndCupToPipe(n);
                                    AddOverlayHoleToPipe(n);
                                    break;
                                default:
                                break;
                            }
                        }
                    }
                }

                // Near and far planes are recomputed for the changed content before the labels and
                // warnings refresh and the asynchronous redraw.
                Viewports[0].AdjustNearAndFarPlanes();
                
                SET_Label();
                NotifyWarningsUpdated();
                AsyncInvalidate();
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
        }
        //---------------------------------------------------------------------
        public void FormToStruct()
        {
            // Clears the floor's i_2d_layer and refills it with every entity on the 2D editor
            // layer, in Entities order. This is the inverse of the 2D part of StructToForm. An
            // exception leaves the layer holding only the entities added so far.
            try
            {
                _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_2d_layer.Clear();
                foreach (Entity entity in Entities)
                {
                    if (entity.LayerName == PipeStatic.LAYER_2D_EDITOR)
                        _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].i_2d_layer.Add(entity);
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
        }
        //---------------------------------------------------------------------
        private void SnapToGrid(ref devDept.Geometry.Point3D end, devDept.Geometry.Point3D start = null)
        {
            // Returns with end unchanged when either point is null. Because start defaults to
            // null, a caller must pass start for any snapping to happen.
            try
            {
                if (end == null || start == null)
                    return;

                // minorZ is one quota step from start toward end. With start.Z = 2 and q = 0.5, an
                // end.Z of 3.4 gives 2.5, and an end.Z of 1 gives 1.5.
                double minorZ = start.Z - end.Z <= 0 ? start.Z + _RAM_DESIGNER.GET_quotas() : start.Z - _RAM_DESIGNER.GET_quotas();

                // currentDirection is updated only for the two pipe-adding actions.
                switch (currentAction)
                {
                    case PipeEnum.Actions.ADD_V_PIPE:
                        currentDirection = PipeFunction.GetZDirection(start, end);
                        break;
                    case PipeEnum.Actions.ADD_PIPE:
                        currentDirection = PipeFunction.GetXYDirection(start, end);
                        break;
                }

                switch (currentAction)
                {
                    case PipeEnum.Actions.ADD_V_PIPE:
                    case PipeEnum.Actions.ADD_V_T:
                        // Vertical placement locks X and Y to start. Z becomes one quota step when
                        // the quota is non-zero, and is otherwise rounded to 0.01.
                        end.X = start.X;
                        end.Y = start.Y;
                        end.Z = _RAM_DESIGNER.GET_quotas() != 0 ? minorZ : Math.Round(end.Z / 0.01) * 0.01;
                        break;
                    case PipeEnum.Actions.ADD_SENSOR:
                    case PipeEnum.Actions.MOVE_SENSOR:
                    case PipeEnum.Actions.COPY_SENSOR:
                        // Sensors snap to a 0.1 grid, so (1.234, 5.06) becomes (1.2, 5.1). A
                        // non-zero quota is used directly as the height, not as an offset from
                        // start.
                        end.X = Math.Round(end.X / 0.100) * 0.100;
                        end.Y = Math.Round(end.Y / 0.100) * 0.100;
                        end.Z = _RAM_DESIGNER.GET_quotas() != 0 ? _RAM_DESIGNER.GET_quotas() : start.Z;
                        break;
                    case PipeEnum.Actions.ADD_T:
                        end.X = Math.Round(end.X / 0.01) * 0.01;
                        end.Y = Math.Round(end.Y / 0.01) * 0.01;
                        end.Z = _RAM_DESIGNER.GET_quotas() != 0 ? _RAM_DESIGNER.GET_quotas() : start.Z;
                        break;
                    case PipeEnum.Actions.ADD_LINE:
                    case PipeEnum.Actions.ADD_QUAD:
                    case PipeEnum.Actions.ADD_CIRCLE:
                    case PipeEnum.Actions.ERASE:
                        // Sketch tools snap to a 0.1 grid at Z = 0, the same plane the erase brush
                        // uses.
                        end.X = Math.Round(end.X / 0.100) * 0.100;
                        end.Y = Math.Round(end.Y / 0.100) * 0.100;
                        end.Z = 0;
                        break;
                    case PipeEnum.Actions.ADD_PIPE:
                        // Free movement snaps X and Y to 0.01 and keeps the start height.
                        if (free_move)
                        {
                            end.X = Math.Round(end.X / 0.01) * 0.01;
                            end.Y = Math.Round(end.Y / 0.01) * 0.01;
                            end.Z = start.Z;
                        }
                        else
                        {
                            // Otherwise the pipe is locked to whichever axis has the larger
                            // change, and ties go to Y. For start (0,0), end (3,1) and q = 0.5,
                            // the X branch gives end (0.5, 0). With q = 0, end.X rounds to 3.00
                            // and Y is locked to 0.
                            double xCalc = Math.Abs(start.X - end.X);
                            double yCalc = Math.Abs(start.Y - end.Y);
                            double minorX = start.X - end.X < 0 ? start.X + _RAM_DESIGNER.GET_quotas() : start.X - _RAM_DESIGNER.GET_quotas();
                            double minorY = start.Y - end.Y < 0 ? start.Y + _RAM_DESIGNER.GET_quotas() : start.Y - _RAM_DESIGNER.GET_quotas();

                            if (xCalc > yCalc)
                            {
                                end.X = _RAM_DESIGNER.GET_quotas() != 0 ? minorX : Math.Round(end.X / 0.01) * 0.01;
                                end.Y = start.Y;
                                end.Z = start.Z;
                            }
                            else
                            {
                                end.Y = _RAM_DESIGNER.GET_quotas() != 0 ? minorY : Math.Round(end.Y / 0.01) * 0.01;
                                end.X = start.X;
                                end.Z = start.Z;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception exc)
            {
                logger.Error(exc.Message);
            }
        }
    }
}
