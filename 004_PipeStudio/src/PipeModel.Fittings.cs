/*
 * Builds the 3D entities for pipe fittings and adds them to this Eyeshot model. Elbows become a
 * quarter-torus surface with a centreline arc, fittings and head-loss nodes become joints, holes
 * become cylinders or overlay discs with index labels, and end caps become small cylinders or
 * spheres. Each method tests the node's runtime type and builds its geometry at the origin or
 * directly at node.position. It then moves the geometry into place, adds it to a named layer with
 * a colour, and sets EntityData to node.ID so a picked entity can be traced back to its node. Each
 * method returns the created entity, or null when the node has the wrong type or an exception was
 * logged and swallowed.
 */
using System;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using NLog;
using static PipeStudio.ucDesigner;

namespace PipeStudio
{
    public partial class PipeModel : Model
    {
        /// <summary>
        /// Adds an elbow node as a revolved surface on the structure layer and, for recognised
        /// direction pairs, a centreline arc on the frame layer. The surface is shaped at the
        /// origin and then placed by one combined transform. Its orientation comes from two nested
        /// switches on the node's directions. Returns a mesh converted from the surface, or null
        /// when the node is not a T_Elbow, both offsets are zero, or any step throws.
        /// </summary>
        public Mesh AddElbowToPlane(T_PipeNode node)
        {
            try
            {
                if (node is T_Elbow element)
                {
                    try
                    {
                        // With both offsets at zero there is no bend to draw, so the method
                        // returns null and adds nothing. If only OFFSET_IN is zero the code goes
                        // on, and the bend radius below comes out as zero.
                        if (element.OFFSET_IN == 0.0 && element.OFFSET_OUT == 0.0)
                        {
                            return null;
                        }
                        // The tube cross-section radius is taken directly from TUBE_DIA.
                        // OFFSET_IN, not this value, sets the bend radius.
                        double radius = element.TUBE_DIA;

                        // The cross-section circle lies in the YZ plane with its centre at the
                        // origin, so the revolve axis below must be parallel to Y to sweep it into
                        // a bend.
                        Circle circle = new Circle(Plane.YZ, radius);

                        double sweepAngle = -Math.PI / 2.0;
                        Vector3D axis = Vector3D.AxisY;
                        Point3D center = new Point3D(0.0, 0.0, element.OFFSET_IN);
                        Arc arc = null;
                        // The circle is revolved a quarter turn about a Y-parallel axis through
                        // (0, 0, OFFSET_IN), and the sign of sweepAngle fixes the turning sense.
                        // Because the circle centre sits OFFSET_IN away from that axis, the bend
                        // radius equals OFFSET_IN. For example, with OFFSET_IN = 0.2 the tube
                        // centreline traces a 90° arc of radius 0.2 around the axis. Only the
                        // first surface returned by RevolveAsSurface is used.
                        Surface surface = circle.RevolveAsSurface(0.0, sweepAngle, axis, center)[0];
                        // byEntity makes the surface show its own Color rather than the colour of
                        // the layer it is placed on.
                        surface.ColorMethod = colorMethodType.byEntity;
                        surface.Color = Color.Green;

                        Line centerLine = new devDept.Eyeshot.Entities.Line(center - (axis * circle.Radius), center + (axis * circle.Radius));
                        centerLine.ColorMethod = colorMethodType.byEntity;
                        centerLine.Color = Color.Black;

                        // t moves the origin-built elbow to the node. r and r2 start as zero-angle
                        // rotations, so any direction the switches below do not handle leaves them
                        // as the identity.
                        Translation t = new Translation(node.position.X, node.position.Y, node.position.Z);
                        Rotation r = new Rotation(0.0, Vector3D.AxisX);
                        Rotation r2 = new Rotation(0.0, Vector3D.AxisY);
                        // The outer switch is keyed on GET_NODE_DIRECTION(-1) and sets r2, the
                        // rotation shared by every inner case. The inner switch is keyed on
                        // GET_NODE_DIRECTION() and sets r about the X axis and builds the frame
                        // arc. In the EAST branch r2 stays the identity, so the EAST cases show
                        // the base elbow rotated only by r.
                        switch (node.GET_NODE_DIRECTION(-1))
                        {
                            case PipeEnum.Directions.EAST:
                                {
                                    // Each inner case builds the arc already in world coordinates.
                                    // Its radius is OFFSET_IN, and its centre is moved OFFSET_IN
                                    // from node.position along the inner direction. The arc is
                                    // therefore not transformed again later. Its plane and start
                                    // and end angles are chosen case by case and are passed in
                                    // degrees through Utility.DegToRad.
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.UP:
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            // Worked example for EAST then UP at node (1, 2, 3)
                                            // with OFFSET_IN 0.2: the arc lies in the XZ plane, is
                                            // centred at (1, 2, 3.2), has radius 0.2 and spans
                                            // -90° to 0°. r is a zero rotation, so the surface
                                            // keeps its base orientation.
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XZ, new Point3D(
                                                    node.position.X, node.position.Y,
                                                    node.position.Z + element.OFFSET_IN),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(-90.0),
                                                Utility.DegToRad(0.0)
                                                );
                                            break;
                                        case PipeEnum.Directions.NORTH:
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y + element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,                                                
                                                Utility.DegToRad(-90.0),
                                                Utility.DegToRad(0.0)
                                                );
                                            break;
                                        case PipeEnum.Directions.DOWN:
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XZ,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y,
                                                    node.position.Z - element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(0.0),
                                                Utility.DegToRad(90.0)
                                                );
                                            break;
                                        case PipeEnum.Directions.SOUTH:
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y - element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(0.0),
                                                Utility.DegToRad(90.0)
                                                );
                                            break;
                                    }
                                }
                                break;
                            // For WEST every inner case first flips the base elbow half a turn
                            // about Y through r2. The inner rotation r about X then turns it
                            // towards the second direction.
                            case PipeEnum.Directions.WEST:
                                {
                                    r2 = new Rotation(Utility.DegToRad(180), Vector3D.AxisY);
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.UP:
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XZ,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y,
                                                    node.position.Z + element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(270),
                                                Utility.DegToRad(180)
                                                );
                                            break;
                                        case PipeEnum.Directions.NORTH:
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y + element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(180),
                                                Utility.DegToRad(270)
                                                );
                                            break;
                                        case PipeEnum.Directions.DOWN:
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZX,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y,
                                                    node.position.Z - element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(0),
                                                Utility.DegToRad(-90)
                                                );
                                            break;
                                        case PipeEnum.Directions.SOUTH:
                                            // Here the arc is built before r is set. The order
                                            // does not matter, because neither value depends on
                                            // the other until polyTransform is formed after the
                                            // switch.
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.YX,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y - element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(0),
                                                Utility.DegToRad(-90)
                                                );
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            break;
                                    }
                                }
                                break;
                            // For UP, r2 turns the base elbow -90° about Y. The arc centres move
                            // along X or Y by OFFSET_IN, following the inner direction.
                            case PipeEnum.Directions.UP:
                                {
                                    r2 = new Rotation(Utility.DegToRad(-90), Vector3D.AxisY);
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.EAST:
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(                                                
                                                Plane.ZX,
                                                new Point3D(
                                                    node.position.X + element.OFFSET_IN,
                                                    node.position.Y,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(0)
                                                );
                                            break;
                                        case PipeEnum.Directions.SOUTH:
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y- element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(0)
                                                );
                                            break;
                                        case PipeEnum.Directions.WEST:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZX,
                                                new Point3D(node.position.X - element.OFFSET_IN, node.position.Y, node.position.Z),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(0)
                                                );
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            break;
                                        case PipeEnum.Directions.NORTH:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(node.position.X, node.position.Y+ element.OFFSET_IN, node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(0)
                                                );
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            break;
                                    }
                                }
                                break;
                            // For DOWN, r2 is the opposite quarter turn about Y (+90°). The arcs
                            // mirror the UP branch, with end angles pointing the other way.
                            case PipeEnum.Directions.DOWN:
                                {
                                    r2 = new Rotation(Utility.DegToRad(90), Vector3D.AxisY);
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.EAST:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZX,
                                                new Point3D(
                                                    node.position.X + element.OFFSET_IN,
                                                    node.position.Y,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(-180)
                                                );
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            break;
                                        case PipeEnum.Directions.SOUTH:
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y - element.OFFSET_IN,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(180)
                                                );
                                            break;
                                        case PipeEnum.Directions.WEST:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZX,
                                                new Point3D(node.position.X - element.OFFSET_IN, node.position.Y, node.position.Z),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(180)
                                                );
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            break;
                                        case PipeEnum.Directions.NORTH:
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(node.position.X, node.position.Y + element.OFFSET_IN, node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(-180)
                                                );
                                            break;
                                    }
                                }
                                break;
                            // Unlike the EAST, WEST, UP and DOWN branches, SOUTH and NORTH turn
                            // the base elbow about the Z axis in r2, by -90° here and by +90°
                            // under NORTH.
                            case PipeEnum.Directions.SOUTH:
                                {
                                    r2 = new Rotation(Utility.DegToRad(-90), Vector3D.AxisZ);
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.EAST:
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(Plane.YX,
                                                new Point3D(
                                                    node.position.X + element.OFFSET_IN,
                                                    node.position.Y,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(-180)
                                                );
                                            break;
                                        case PipeEnum.Directions.DOWN:
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y,
                                                    node.position.Z - element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(-90),
                                                Utility.DegToRad(0)
                                                );
                                            break;
                                        case PipeEnum.Directions.WEST:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.YX,
                                                new Point3D(node.position.X - element.OFFSET_IN, node.position.Y, node.position.Z),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(180)
                                                );
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            break;
                                        case PipeEnum.Directions.UP:
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(node.position.X, node.position.Y, node.position.Z + element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(270),
                                                Utility.DegToRad(180)
                                                );
                                            break;
                                    }
                                }
                                break;
                            // NORTH mirrors SOUTH, using a +90° turn about Z in r2 and the same
                            // set of inner directions: EAST, DOWN, WEST and UP.
                            case PipeEnum.Directions.NORTH:
                                {
                                    r2 = new Rotation(Utility.DegToRad(90), Vector3D.AxisZ);
                                    switch (node.GET_NODE_DIRECTION())
                                    {
                                        case PipeEnum.Directions.EAST:
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.XY,
                                                new Point3D(
                                                    node.position.X + element.OFFSET_IN,
                                                    node.position.Y,
                                                    node.position.Z), element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(180)
                                                );
                                            r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                            break;
                                        case PipeEnum.Directions.DOWN:
                                            r = new Rotation(Utility.DegToRad(180), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(
                                                    node.position.X,
                                                    node.position.Y,
                                                    node.position.Z - element.OFFSET_IN), element.OFFSET_IN,
                                                Utility.DegToRad(0),
                                                Utility.DegToRad(90)
                                                );
                                            break;
                                        case PipeEnum.Directions.WEST:
                                            r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.YX,
                                                new Point3D(node.position.X - element.OFFSET_IN, node.position.Y, node.position.Z),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(0),
                                                Utility.DegToRad(90)
                                                );
                                            break;
                                        case PipeEnum.Directions.UP:
                                            r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                                            arc = new devDept.Eyeshot.Entities.Arc(
                                                Plane.ZY,
                                                new Point3D(node.position.X, node.position.Y, node.position.Z + element.OFFSET_IN),
                                                element.OFFSET_IN,
                                                Utility.DegToRad(90),
                                                Utility.DegToRad(180)
                                                );
                                            break;
                                    }
                                }
                                break;
                        }

                        // As a matrix product, r acts on the surface first, then r2, then the
                        // translation to node.position. Swapping the factors would rotate about
                        // the world origin after moving the elbow and put it in the wrong place.
                        Transformation polyTransform = t * r2 * r;
                        // arc stays null when the inner direction matches none of the cases in its
                        // branch, or when the outer direction is not one of the six listed. In
                        // that case only the surface is added, and it keeps any rotations that
                        // were already set.
                        if (arc != null)
                        {
                            Entities.Add(arc, PipeStatic.LAYER_FRAME, PipeGraphics.sydatro_btn_color_primary);
                            arc.EntityData = node.ID;
                        }

                        // The transform is applied before the surface is added, so the model
                        // receives it already in place. The layer and colour given to Add replace
                        // the green set earlier.
                        surface.TransformBy(polyTransform);                        
                        Entities.Add(surface, PipeStatic.LAYER_STRUCT, element.TUBE_COLOR);
                        surface.EntityData = node.ID;

                        // The returned mesh is a new conversion of the surface. The entity held in
                        // the model, and tagged with node.ID, is the surface itself.
                        return surface.ConvertToMesh();
                    }
                    catch (Exception ex)
                    {
                        // The inner catch logs only the exception message. Control then falls
                        // through to the final return null, so a failure part-way can leave an arc
                        // already added without its surface.
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch also logs only the message, and the method then returns null.
                logger.Error(ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Marks a T_Fitting node with a joint at node.position, drawn in the tube colour on the
        /// structure layer. The joint is returned, or null for any other node type or when adding
        /// it throws.
        /// </summary>
        public Joint AddFitToPlane(T_PipeNode node)
        {
            try
            {
                if (node is T_Fitting element)
                {
                    try
                    {
                        // The joint size is fixed at 0.04 whatever the tube diameter, so every
                        // fitting marker looks the same in the view.
                        Joint joint = new Joint(node.position, 0.04, 2);
                        joint.EntityData = node.ID;
                        Entities.Add(joint, PipeStatic.LAYER_STRUCT, element.TUBE_COLOR);
                        return joint;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
                // Reached when the node is not a T_Fitting, and also after the inner catch has
                // logged an error.
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
        
        /// <summary>
        /// Adds a T_HeadLosses node as a joint of the same fixed size, layer and colour rule as
        /// AddFitToPlane. Only the type test differs between the two methods.
        /// </summary>
        public Joint AddHLToPlane(T_PipeNode node)
        {
            try
            {
                if (node is T_HeadLosses element)
                {
                    try
                    {
                        Joint joint = new Joint(node.position, 0.04, 2);
                        joint.EntityData = node.ID;
                        Entities.Add(joint, PipeStatic.LAYER_STRUCT, element.TUBE_COLOR);
                        return joint;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Adds the overlay marks for a T_Hole node: an optional flat zone disc, a text label
        /// showing the node INDEX, and a joint. The joint goes on the hole layer only for the four
        /// hole node types. The joint is returned even when it was not drawn, and null is returned
        /// for non-hole nodes or after a logged exception.
        /// </summary>
        public Joint AddOverlayHoleToPipe(T_PipeNode node)
        {
            try
            {
                if (node is T_Hole element)
                {
                    try
                    {
                        // The zone disc is drawn only for a positive r_dia on a hole that is not a
                        // test hole. Its radius comes from the global i_zone_dia rather than from
                        // the hole, so every disc has the same size.
                        if (element.r_dia > 0.0 && !element.i_is_test)
                        {
                            Mesh meshCylinder2 = Mesh.CreateCylinder(_RAM_GLOBALE.i_zone_dia, 0.001, 36);
                            // The disc is built 0.001 thick and placed at Z = 0 whatever the
                            // node's height, so all zone discs share one level. Its fill uses
                            // alpha 10, which leaves it almost fully transparent yellow.
                            Translation t = new Translation(node.position.X, node.position.Y, 0);
                            meshCylinder2.TransformBy(t);
                            meshCylinder2.EntityData = node.ID;
                            Entities.Add(meshCylinder2, PipeStatic.LAYER_ZONE, Color.FromArgb(10, Color.Yellow));
                        }
                        
                        // The label sits 0.1 above the node in both Y and Z, aligned top-centre.
                        // Its text height is font_size / 100, so a font_size of 12 gives text 0.12
                        // high.
                        var Label = new Text(new Point3D(node.position.X, node.position.Y + 0.1, node.position.Z + 0.1), node.INDEX.ToString(), _RAM_DESIGNER.font_size / 100)
                        {
                            Alignment = devDept.Eyeshot.Entities.Text.alignmentType.TopCenter
                        };

                        Entities.Add(Label, PipeStatic.LAYER_LABEL, Color.White);
                        Label.EntityData = node.ID;
                        // Unlike the fixed-size joints used for fittings, the size of this joint
                        // comes from the hole's own JOINT_DIA.
                        Joint joint = new Joint(node.position, element.JOINT_DIA, 2);
                        // The joint is added to the hole layer for the four hole node types. For
                        // any other type it is still tagged and returned, but never drawn.
                        switch (node.TYPE)
                        {
                            case PipeEnum.NodeType.N_MANUAL_HOLE:
                            case PipeEnum.NodeType.N_END_CAP:
                            case PipeEnum.NodeType.N_FLEX_CAP:
                            case PipeEnum.NodeType.N_TEST_CAP:
                                Entities.Add(joint, PipeStatic.LAYER_HOLE, Color.FromArgb(InteractiveCircleSubdivisions, element.i_is_test ? Color.Cyan : Color.Yellow));
                                break;
                        }
                        // EntityData is set after the Add call on purpose. Add keeps the reference
                        // to the joint, so the drawn joint still receives the node ID.
                        joint.EntityData = node.ID;
                        return joint;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Draws a T_Hole node as a cylinder on the structure layer, plus a frame circle marking
        /// its position. The cylinder is placed beside the node, with a 0.005 gap, on a side chosen
        /// by the node's direction. Returns the cylinder, or null for other node types or after a
        /// logged exception.
        /// </summary>
        public Mesh AddHoleToPipe(T_PipeNode node)
        {
            try
            {
                if (node is T_Hole element)
                {
                    try
                    {
                        // The cylinder is created with TUBE_DIA as its radius and TUBE_LENGHT as
                        // its height, so it runs along +Z from the origin before it is
                        // transformed.
                        Mesh meshCylinder = Mesh.CreateCylinder(element.TUBE_DIA, element.TUBE_LENGHT, 36);
                        Translation t = new Translation(node.position.X, node.position.Y, node.position.Z);
                        Rotation r = new Rotation(Utility.DegToRad(0), Vector3D.AxisY);
                        // Horizontal directions hang the cylinder below the node. Vertical
                        // directions lay it along X. Any other direction keeps the identity
                        // rotation and moves the cylinder base to node.position.
                        switch (node.GET_NODE_DIRECTION())
                        {
                            case PipeEnum.Directions.EAST:
                            case PipeEnum.Directions.SOUTH:
                            case PipeEnum.Directions.WEST:
                            case PipeEnum.Directions.NORTH:
                                // The cylinder is lowered by its full length plus 0.005, so its
                                // top ends just under the node. For example, with Z = 1 and length
                                // 0.2 it spans Z from 0.795 to 0.995.
                                t = new Translation(node.position.X, node.position.Y, node.position.Z - element.TUBE_LENGHT - 0.005);
                                break;
                            case PipeEnum.Directions.DOWN:
                            case PipeEnum.Directions.UP:
                                // A -90° turn about Y points the cylinder's +Z axis towards -X.
                                // Shifting it by length plus 0.005 then places it on the +X side
                                // of the node. For example, with X = 0 and length 0.2 it spans X
                                // from 0.005 to 0.205.
                                t = new Translation(node.position.X+ element.TUBE_LENGHT+0.005, node.position.Y, node.position.Z);
                                r = new Rotation(Utility.DegToRad(-90), Vector3D.AxisY);
                                break;
                        }
                        // r acts first, then t, so the rotation happens about the origin before
                        // the cylinder is moved out to the node.
                        Transformation t2 = t * r;
                        meshCylinder.TransformBy(t2);

                        // The 0.05 circle lies in the XY plane at the node and is tagged with the
                        // node ID, which gives a pickable outline on the frame layer that is
                        // separate from the cylinder.
                        Circle circle = new Circle(node.position, 0.05);
                        Entities.Add(circle, PipeStatic.LAYER_FRAME, PipeGraphics.sydatro_btn_color_primary);
                        circle.EntityData = node.ID;
                        Entities.Add(meshCylinder, PipeStatic.LAYER_STRUCT, element.TUBE_COLOR);
                        meshCylinder.EntityData = node.ID;
                        return meshCylinder;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
        /// <summary>
        /// Draws an end cap for a T_Hole node as a small fixed-size maroon shape on the structure
        /// layer, with a frame circle at the node. The shape's size does not depend on the hole's
        /// dimensions. Returns the cap mesh, or null for other node types or after a logged
        /// exception.
        /// </summary>
        public Mesh AddEndCupToPipe(T_PipeNode node)
        {
            try
            {
                if (node is T_Hole element)
                {
                    try
                    {
                        Rotation r = new Rotation(Utility.DegToRad(0), Vector3D.AxisX);
                        Translation t = new Translation(node.position.X, node.position.Y, node.position.Z);
                        // The cap starts as a cylinder of radius 0.021 and height 0.03 along +Z
                        // from the origin. The switch below may swap it for a sphere.
                        Mesh meshCylinder = Mesh.CreateCylinder(0.021, 0.03, 36);
                        switch (node.GET_NODE_DIRECTION())
                        {
                            case PipeEnum.Directions.EAST:
                            case PipeEnum.Directions.WEST:
                                t = new Translation(node.position.X, node.position.Y, node.position.Z);
                                // A 90° turn about Y points the cap's axis along +X, so for both
                                // EAST and WEST it runs from the node towards +X.
                                r = new Rotation(Utility.DegToRad(90), Vector3D.AxisY); 
                                break;
                            case PipeEnum.Directions.SOUTH:
                            case PipeEnum.Directions.NORTH:
                                t = new Translation(node.position.X, node.position.Y, node.position.Z);
                                // A 90° turn about X points the cap's axis along -Y, so for both
                                // SOUTH and NORTH it runs from the node towards -Y.
                                r = new Rotation(Utility.DegToRad(90), Vector3D.AxisX);
                                break;                            
                            case PipeEnum.Directions.FREE_XY:
                                // For FREE_XY the cylinder is replaced by a sphere of the same
                                // 0.021 radius, centred on the origin. It keeps the identity
                                // rotation and is only moved to the node.
                                meshCylinder = Mesh.CreateSphere(0.021, 36, 36);
                                break;
                        }
                        // For UP, DOWN or any other direction, r stays a zero rotation and the cap
                        // stands upright along +Z from the node. t is the same translation to
                        // node.position in every case.
                        Transformation t2 = t * r;
                        Circle circle = new Circle(node.position, 0.05);
                        Entities.Add(circle, PipeStatic.LAYER_FRAME, PipeGraphics.sydatro_btn_color_primary);
                        circle.EntityData = node.ID;
                        // EntityData is set before the transform and the Add call. The order does
                        // not matter, because neither step resets the tag.
                        meshCylinder.EntityData = node.ID;
                        meshCylinder.TransformBy(t2);
                        Entities.Add(meshCylinder, PipeStatic.LAYER_STRUCT, Color.Maroon);
                        return meshCylinder;
                    }
                    catch (Exception ex)
                    {
                        logger.Error(ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex.Message);
            }
            return null;
        }
    }
}
