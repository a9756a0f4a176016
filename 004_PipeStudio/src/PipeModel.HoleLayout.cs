/*
 * Splits a straight PVC pipe into shorter runs with drain holes between them and splices the
 * result back into the pipe tree. AddHolesByCount and AddHolesByDistance check their input and
 * then ask a builder for hole positions, measured in metres from the pipe's start.
 * InsertHolesAtDistances then rebuilds the pipe as a chain of pipe segments. Each segment ends in
 * a plain hole or in a T fitting with a capillary branch. Every layout keeps the last 0.1 m before
 * the pipe's end free of holes. Inserting overwrites the shared _RAM_DESIGNER.current_tree and
 * then refreshes ordering, form, snapping, billing and labels.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Linq;
using System.Management;
using System.Windows.Forms;
using System.Xml.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;
using SellaNex;
using Newtonsoft.Json;
using NLog;
using static PipeStudio.ucDesigner;
using static System.Net.Mime.MediaTypeNames;
using Point = System.Drawing.Point;

namespace PipeStudio
{
    public partial class PipeModel : Model
    {
        /// <summary>
        /// 获取管道允许的最大打孔数量（单点末端需预留最小排水段）。
        /// </summary>
        public int GetMaxHoleCount(T_Pipe pipe)
        {
            try
            {
                if (pipe == null) return 0;
                // Only N_PVC_PIPE nodes can take holes, so any other node type yields zero.
                if (pipe.TYPE != PipeEnum.NodeType.N_PVC_PIPE) return 0;
                double totalLength = pipe.GET_NODE_LENGTH(0);
                double usableLength = totalLength - 0.1;
                // Pipes shorter than 0.2 m get no holes. Example: a 1.25 m pipe has 1.15 m usable,
                // and 1.15 / 0.1 floors to 11 holes at most.
                if (totalLength < 0.2 || usableLength <= 0) return 0;
                return Math.Max(0, (int)Math.Floor(usableLength / 0.1));
            }
            catch (Exception ex)
            {
                // Like the other methods here, failures are logged and turned into a neutral
                // result (0, null, an empty list or false) instead of being thrown.
                logger.Error(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// 根据CBM半径计算推荐打孔间距（单位：米）。
        /// CBM垂直半径 R，推荐间距 = R × √2。
        /// </summary>
        public double GetSuggestedHoleDistance(double radiusM)
        {
            try
            {
                // Rounded to centimetres. Example: a radius of 0.5 m gives 0.5 × 1.414… = 0.707,
                // which is returned as 0.71.
                return Math.Round(radiusM * Math.Sqrt(2), 2);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Linear interpolation from position to out_position[0], taking distance as a fraction of
        /// the node length. A zero or negative length returns a copy of the start point.
        /// </summary>
        private Point3D GetPointAtDistance(T_Pipe pipe, double distance)
        {
            try
            {
                if (pipe == null) return null;
                double len = pipe.GET_NODE_LENGTH(0);
                if (len <= 0) return new Point3D(pipe.position.X, pipe.position.Y, pipe.position.Z);
                double ratio = distance / len;
                return new Point3D(
                    pipe.position.X + (pipe.out_position[0].X - pipe.position.X) * ratio,
                    pipe.position.Y + (pipe.out_position[0].Y - pipe.position.Y) * ratio,
                    pipe.position.Z + (pipe.out_position[0].Z - pipe.position.Z) * ratio
                );
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return null;
            }
        }

        private List<double> BuildHoleDistancesByCount(T_Pipe pipe, int holeCount, HoleNumberLayout layout)
        {
            List<double> distances = new List<double>();
            try
            {
                double totalLength = pipe.GET_NODE_LENGTH(0);
                // Holes may not lie beyond this limit, which keeps the last 0.1 m clear.
                double holeLimit = totalLength - 0.1;
                if (holeCount <= 0 || totalLength <= 0 || holeLimit <= 0) return distances;

                if (layout == HoleNumberLayout.Even)
                {
                    // Even spreads the holes over holeCount + 1 equal gaps, so neither end gets a
                    // hole. Example: 1.0 m with 3 holes gives spacing 0.25 and holes at 0.25, 0.5
                    // and 0.75.
                    double spacing = totalLength / (holeCount + 1);
                    for (int i = 1; i <= holeCount; i++)
                    {
                        double distance = spacing * i;
                        if (distance <= holeLimit)
                        {
                            // Distances are rounded to millimetres, and any distance past
                            // holeLimit is dropped, so the list can hold fewer than holeCount
                            // entries.
                            distances.Add(Math.Round(distance, 3));
                        }
                    }
                }
                else
                {
                    // Any other layout puts each hole in the middle of its own cell. Example: 1.0
                    // m with 4 holes gives spacing 0.25 and holes at 0.125, 0.375, 0.625 and
                    // 0.875.
                    double spacing = totalLength / holeCount;
                    double firstDistance = spacing / 2;
                    for (int i = 0; i < holeCount; i++)
                    {
                        double distance = firstDistance + spacing * i;
                        if (distance <= holeLimit)
                        {
                            distances.Add(Math.Round(distance, 3));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return distances;
        }

        private List<double> BuildHoleDistancesByDistance(T_Pipe pipe, double spacingM, HoleDistanceAlign align)
        {
            List<double> distances = new List<double>();
            try
            {
                double totalLength = pipe.GET_NODE_LENGTH(0);
                double holeLimit = totalLength - 0.1;
                // Spacing below 0.1 m returns an empty list, so the callers report failure.
                if (spacingM < 0.1 || totalLength <= 0 || holeLimit <= 0) return distances;

                if (align == HoleDistanceAlign.End)
                {
                    // End alignment packs the holes against the far end, so the last hole sits one
                    // spacing before the pipe's end. Example: 1.0 m at 0.4 spacing gives floor(0.9
                    // / 0.4) = 2 holes; the first is at 1.0 − 0.8 = 0.2, so holes fall at 0.2 and
                    // 0.6.
                    int count = (int)Math.Floor(holeLimit / spacingM);
                    if (count < 1) return distances;
                    double firstDistance = totalLength - count * spacingM;
                    for (int i = 0; i < count; i++)
                    {
                        double distance = firstDistance + spacingM * i;
                        if (distance > 0 && distance <= holeLimit)
                        {
                            distances.Add(Math.Round(distance, 3));
                        }
                    }
                }
                else if (align == HoleDistanceAlign.Center)
                {
                    // Center alignment takes one more hole than fit within the limit and centres
                    // that span on the pipe. Example: 1.0 m at 0.35 gives 3 holes over a 0.7 m
                    // span starting at 0.15, so holes fall at 0.15, 0.5 and 0.85. A hole that
                    // lands past holeLimit is dropped by the filter below.
                    int count = (int)Math.Floor(holeLimit / spacingM) + 1;
                    if (count < 1) count = 1;
                    double span = (count - 1) * spacingM;
                    double firstDistance = (totalLength - span) / 2;
                    for (int i = 0; i < count; i++)
                    {
                        double distance = firstDistance + spacingM * i;
                        if (distance > 0 && distance <= holeLimit)
                        {
                            distances.Add(Math.Round(distance, 3));
                        }
                    }
                }
                else
                {
                    // Start alignment places holes at whole multiples of the spacing from the
                    // start. Example: 1.0 m at 0.4 gives holes at 0.4 and 0.8.
                    int count = (int)Math.Floor(holeLimit / spacingM);
                    if (count < 1) return distances;
                    for (int i = 1; i <= count; i++)
                    {
                        double distance = spacingM * i;
                        if (distance > 0 && distance <= holeLimit)
                        {
                            distances.Add(Math.Round(distance, 3));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return distances;
        }

        public bool AddHolesByCount(T_Pipe pipe, int holeCount, HoleNumberLayout layout, HoleInsertType insertType)
        {
            try
            {
                int maxHoleCount = GetMaxHoleCount(pipe);
                // A pipe whose maximum is 0 (wrong type, null or too short) rejects every count.
                if (holeCount < 1 || holeCount > maxHoleCount) return false;
                List<double> distances = BuildHoleDistancesByCount(pipe, holeCount, layout);
                return InsertHolesAtDistances(pipe, distances, insertType);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }

        public bool AddHolesByDistance(T_Pipe pipe, double spacingM, HoleDistanceAlign align, HoleInsertType insertType)
        {
            try
            {
                if (spacingM < 0.1) return false;
                List<double> distances = BuildHoleDistancesByDistance(pipe, spacingM, align);
                // Returns false when no valid position exists, so the tree is never touched
                // without holes to add.
                if (distances.Count == 0) return false;
                return InsertHolesAtDistances(pipe, distances, insertType);
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }

        private bool InsertHolesAtDistances(T_Pipe pipe, List<double> distances, HoleInsertType insertType)
        {
            try
            {
                if (pipe == null || distances == null || distances.Count == 0) return false;

                // Looks up the pipe's tree on the current floor by the pipe's ID and stores it in
                // the shared designer state that the later refresh steps use.
                _RAM_DESIGNER.current_tree = _RAM_GLOBALE.Solution.Design.r_Floor[_RAM_DESIGNER.floor_index].GET_Tree_By_GUID(pipe.ID, false);
                if (_RAM_DESIGNER.current_tree == null) return false;

                T_PipeNode parentNode;
                int slotIndex;
                bool isChildParent;
                // Finds the parent node and slot that reference this pipe; the new chain is
                // attached there at the end.
                if (!TryGetParentSlot(_RAM_DESIGNER.current_tree, pipe, out parentNode, out slotIndex, out isChildParent))
                {
                    return false;
                }

                double totalLength = pipe.GET_NODE_LENGTH(0);
                double holeLimit = totalLength - 0.1;
                if (pipe.GET_NODE_LENGTH(0) < 0.2 || holeLimit <= 0) return false;

                PipeEnum.Directions pipeDirection = pipe.GET_NODE_DIRECTION(0);
                Point3D pipeStart = new Point3D(pipe.position.X, pipe.position.Y, pipe.position.Z);
                Point3D pipeEnd = new Point3D(pipe.out_position[0].X, pipe.out_position[0].Y, pipe.out_position[0].Z);
                // The original downstream nodes are kept so they can be re-attached to the final
                // segment.
                T_PipeNode[] downstreamNodes = pipe.next;

                T_Pipe firstInsertedPipe = null;
                T_PipeNode previousTail = null;
                Point3D currentPipeStart = pipeStart;

                // Ascending order matters because each new segment starts where the previous hole
                // or fitting ended. Out-of-range distances and failed point lookups are skipped.
                foreach (double holeDistance in distances.OrderBy(d => d))
                {
                    if (holeDistance <= 0 || holeDistance > holeLimit) continue;
                    Point3D holePt3D = GetPointAtDistance(pipe, holeDistance);
                    if (holePt3D == null) continue;

                    T_Pipe segmentPipe = new T_Pipe(currentPipeStart, holePt3D, pipe.TYPE);
                    if (firstInsertedPipe == null) firstInsertedPipe = segmentPipe;

                    // Links the previous hole or fitting to this segment. The first segment has no
                    // predecessor and is attached to the parent later.
                    if (previousTail != null && previousTail.next != null && previousTail.next.Length > 0)
                    {
                        previousTail.next[0] = segmentPipe;
                    }

                    // A capillary hole is a T fitting at the hole point. Its side outlet 1 feeds a
                    // flex pipe that drops flex_size in Z and ends in an N_FLEX_CAP hole, and the
                    // main run continues from outlet 0.
                    if (insertType == HoleInsertType.Capillary)
                    {
                        T_FittingT tFitting = new T_FittingT(holePt3D, PipeEnum.NodeType.N_FITTING_T);
                        T_Pipe capillaryPipe = new T_Pipe(tFitting.out_position[1], new Point3D(tFitting.out_position[1].X, tFitting.out_position[1].Y, tFitting.out_position[1].Z - _RAM_DESIGNER.flex_size), PipeEnum.NodeType.N_FLEX_PIPE);
                        T_Hole capillaryHole = new T_Hole(capillaryPipe.out_position[0], capillaryPipe.GET_NODE_DIRECTION(0), PipeEnum.NodeType.N_FLEX_CAP, 2);

                        segmentPipe.next[0] = tFitting;
                        tFitting.next[1] = capillaryPipe;
                        capillaryPipe.next[0] = capillaryHole;

                        previousTail = tFitting;
                        currentPipeStart = tFitting.out_position[0];
                    }
                    else
                    {
                        // A manual hole sits inline, pointing along the pipe, and the next segment
                        // starts exactly at the hole point.
                        T_Hole hole = new T_Hole(holePt3D, pipeDirection, PipeEnum.NodeType.N_MANUAL_HOLE, 2);
                        segmentPipe.next[0] = hole;
                        previousTail = hole;
                        currentPipeStart = holePt3D;
                    }
                }

                // If every distance was skipped, nothing has been attached yet, so returning here
                // leaves the tree unchanged.
                if (firstInsertedPipe == null || previousTail == null) return false;

                // The last segment runs from the last hole to the original end and takes over the
                // original downstream links.
                T_Pipe remainingPipe = new T_Pipe(currentPipeStart, pipeEnd, pipe.TYPE);
                previousTail.next[0] = remainingPipe;
                remainingPipe.next = downstreamNodes;

                // Swaps the original pipe for the first new segment in its parent, which finishes
                // the splice.
                SetChildReference(parentNode, slotIndex, isChildParent, firstInsertedPipe);

                // The tree is reordered before the form, snapping, billing and labels are
                // refreshed from it.
                _RAM_DESIGNER.current_tree.SET_Order();
                StructToForm(null);
                SnapTree();
                NotifyBillingUpdated();
                SET_Label();
                return true;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
                return false;
            }
        }
    }
}
