// Stand-in for devDept Eyeshot's CAD control (devDept.Eyeshot.Environment / Model, viewport, camera,
// layers, labels, display settings). A plain control: it paints the visible entities as a 2D top-view
// wireframe with GDI+, with wheel zoom and middle-drag pan; ScreenToPlane, WorldToScreen and picking
// compute for real on that view. No 3D shading.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Translators;
using devDept.Geometry;
using devDept.Graphics;

namespace devDept.Eyeshot
{
    public enum actionType { None, Zoom, Pan, Rotate }
    public enum viewType { Top, Front, Right, Isometric }
    public enum silhouettesDrawingType { None, LastFrame, AllEntities }
    public enum shadowType { None, Realistic }
    public enum realisticShadowQualityType { VeryLow, Low, High }
    public enum colorMethodType { byLayer, byEntity }

    public class Layer
    {
        public string Name { get; }
        public Color Color { get; set; }
        public bool Visible { get; set; } = true;
        public bool Locked { get; set; }
        public float LineWeight { get; set; } = 1;
        public Layer(string name, Color color) { Name = name; Color = color; }
    }

    /// <summary>Layers keyed by name (case-insensitive).</summary>
    public class LayerKeyedCollection : KeyedCollection<string, Layer>
    {
        public LayerKeyedCollection() : base(StringComparer.OrdinalIgnoreCase) { }
        protected override string GetKeyForItem(Layer item) => item.Name;

        public void Add(string name, Color color) => Add(new Layer(name, color));
        public bool TryAdd(Layer layer)
        {
            if (Contains(layer.Name)) return false;
            Add(layer);
            return true;
        }
        public void TurnOn(string name) { if (Contains(name)) this[name].Visible = true; }
        public void TurnOff(string name) { if (Contains(name)) this[name].Visible = false; }
    }

    public class EntityList : List<Entity>
    {
        readonly Control owner;
        public EntityList(Control owner) { this.owner = owner; }

        public void Add(Entity entity, string layerName, Color color)
        {
            entity.LayerName = layerName;
            Add(entity, color);
        }
        public void Add(Entity entity, Color color)
        {
            entity.Color = color;
            entity.ColorMethod = colorMethodType.byEntity;
            Add(entity);
        }
        /// <summary>Redraws the control that holds the list.</summary>
        public void Regen() => owner.Invalidate();
    }

    public class Camera
    {
        public Point3D Target { get; set; } = new Point3D();
        /// <summary>
        /// Only Target and ZoomFactor reach the drawing and picking in this stub. Location,
        /// Distance, ProjectionMode and Rotation are stored but never read, whereas Eyeshot builds
        /// its view from the whole camera.
        /// </summary>
        public Point3D Location { get; set; } = new Point3D(0, 0, 100);
        /// <summary>The stand-in view shows ZoomFactor / 2 pixels per model unit.</summary>
        public double ZoomFactor { get; set; } = 100;
        public double Distance { get; set; } = 100;
        public projectionType ProjectionMode { get; set; } = projectionType.Orthographic;
        public Quaternion Rotation { get; set; } = new Quaternion();
    }

    /// <summary>
    /// This stub's Contains always returns false, so no point ever counts as over the viewport
    /// toolbar, unlike Eyeshot, whose toolbar takes clicks on its buttons.
    /// </summary>
    public class ToolBar { public bool Contains(Point location) => false; }
    public class Grid { public bool Visible { get; set; } = true; }
    public class Background { public Color TopColor { get; set; } = Color.White; }

    public class Viewport
    {
        readonly Control owner;
        internal Viewport(Control owner) { this.owner = owner; }

        public Camera Camera { get; } = new Camera();
        public ToolBar ToolBar { get; } = new ToolBar();
        public List<Grid> Grids { get; } = new List<Grid> { new Grid() };
        public Background Background { get; } = new Background();
        public List<LeaderAndText> Labels { get; } = new List<LeaderAndText>();

        /// <summary>
        /// This does nothing in the stub, because the flat top view has no near or far clipping
        /// planes to adjust.
        /// </summary>
        public void AdjustNearAndFarPlanes() { }

        /// <summary>Saves what the control shows, scaled, as an image file.</summary>
        public void WriteToFileRaster(float scale, string fileName, ImageFormat format, bool transparentBackground, bool antialiasing)
        {
            // The transparentBackground and antialiasing arguments are ignored here. The file is a
            // copy of the control as it paints, background colour included, resized by scale.
            using (var full = new Bitmap(Math.Max(1, owner.Width), Math.Max(1, owner.Height)))
            {
                owner.DrawToBitmap(full, new Rectangle(0, 0, full.Width, full.Height));
                using (var scaled = new Bitmap(full, Math.Max(1, (int)(full.Width * scale)), Math.Max(1, (int)(full.Height * scale))))
                using (var file = System.IO.File.Create(fileName))
                    scaled.Save(file, format);
            }
        }
    }

    /// <summary>Inert display-mode settings.</summary>
    public class DisplayModeSettings
    {
        public silhouettesDrawingType SilhouettesDrawingMode { get; set; }
        public bool PlanarReflections { get; set; }
        public shadowType ShadowMode { get; set; }
        public realisticShadowQualityType RealisticShadowQuality { get; set; }
        public bool ShowEdges { get; set; }
        public bool ShowInternalWires { get; set; }
    }

    public class ShortcutKeysSettings
    {
        public Keys PanUp { get; set; }
        public Keys PanDown { get; set; }
        public Keys PanLeft { get; set; }
        public Keys PanRight { get; set; }
    }

    public class WorkCompletedEventArgs : EventArgs
    {
        public WorkUnit WorkUnit { get; }
        public WorkCompletedEventArgs(WorkUnit workUnit) { WorkUnit = workUnit; }
    }

    public class WorkFailedEventArgs : EventArgs
    {
        public Exception Exception { get; }
        public WorkFailedEventArgs(Exception exception) { Exception = exception; }
    }

    public class Environment : UserControl
    {
        public class DrawSceneParams
        {
            public ShaderParameters ShaderParams { get; } = new ShaderParameters();
        }

        const int PickTolerance = 5;
        System.Drawing.Graphics paintGraphics;
        Point? panFrom;

        public EntityList Entities { get; }
        public LayerKeyedCollection Layers { get; } = new LayerKeyedCollection();
        public IList<Viewport> Viewports { get; }
        /// <summary>
        /// This stub only ever creates one viewport, so ActiveViewport is always that one. Eyeshot
        /// can hold several viewports.
        /// </summary>
        public Viewport ActiveViewport => Viewports[0];
        /// <summary>
        /// This stub stores ActionMode but never reads it: middle-drag always pans and the wheel
        /// always zooms whatever the mode, unlike Eyeshot, where the action mode decides what a
        /// left-button drag does.
        /// </summary>
        public actionType ActionMode { get; set; }
        public ShortcutKeysSettings ShortcutKeys { get; } = new ShortcutKeysSettings();
        public DisplayModeSettings Wireframe { get; } = new DisplayModeSettings();
        public DisplayModeSettings Shaded { get; } = new DisplayModeSettings();
        public DisplayModeSettings Rendered { get; } = new DisplayModeSettings();
        public DisplayModeSettings Flat { get; } = new DisplayModeSettings();
        public DisplayModeSettings HiddenLines { get; } = new DisplayModeSettings();

        protected RenderContextBase renderContext;

        public event EventHandler<WorkCompletedEventArgs> WorkCompleted;
        public event EventHandler<WorkFailedEventArgs> WorkFailed;

        public Environment()
        {
            Entities = new EntityList(this);
            Viewports = new List<Viewport> { new Viewport(this) };
            Layers.Add(new Layer("0", Color.Black));
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>Eyeshot's licence belongs to the library, not to this program: any key is taken.</summary>
        public void Unlock(string key) { }

        /// <summary>
        /// This does nothing in the stub, so Eyeshot's scene bounding box is never computed here.
        /// </summary>
        public void UpdateBoundingBox() { }
        /// <summary>
        /// SetView ignores its argument in this stub, and the scene stays drawn from the top,
        /// unlike Eyeshot, where SetView turns the camera to the named standard view.
        /// </summary>
        public void SetView(viewType view) { }
        /// <summary>
        /// PaintBackBuffer only queues a repaint here. SwapBuffers' Update then paints at once if a
        /// repaint is pending, so calling the two in that order still shows the new content.
        /// </summary>
        public void PaintBackBuffer() => Invalidate();
        public void SwapBuffers() => Update();

        /// <summary>Removes every entity and label and goes back to the single default layer.</summary>
        public void Clear()
        {
            Entities.Clear();
            Layers.Clear();
            Layers.Add(new Layer("0", Color.Black));
            ActiveViewport.Labels.Clear();
            Invalidate();
        }

        /// <summary>Runs the work unit in the background and raises WorkCompleted/WorkFailed on the UI thread.</summary>
        public void StartWork(WorkUnit workUnit)
        {
            if (workUnit == null) throw new ArgumentNullException(nameof(workUnit));
            Task.Run(() => workUnit.DoWork()).ContinueWith(t =>
            {
                Action raise = () =>
                {
                    if (t.IsFaulted) WorkFailed?.Invoke(this, new WorkFailedEventArgs(t.Exception.InnerException));
                    else WorkCompleted?.Invoke(this, new WorkCompletedEventArgs(workUnit));
                };
                if (IsHandleCreated) BeginInvoke(raise); else raise();
            });
        }

        double PixelsPerUnit => ActiveViewport.Camera.ZoomFactor / 2;

        PointF ToPixel(Point3D p)
        {
            Point3D t = ActiveViewport.Camera.Target;
            return new PointF((float)(Width / 2.0 + (p.X - t.X) * PixelsPerUnit), (float)(Height / 2.0 - (p.Y - t.Y) * PixelsPerUnit));
        }

        /// <summary>Screen position (y measured from the bottom, z = 0) of a model point in the top view.</summary>
        public Point3D WorldToScreen(Point3D p)
        {
            PointF s = ToPixel(p);
            return new Point3D(s.X, Height - s.Y, 0);
        }
        public Point3D WorldToScreen(double x, double y, double z) => WorldToScreen(new Point3D(x, y, z));

        /// <summary>Meets the view ray through the pixel (looking down -Z) with the plane; false and null when parallel.</summary>
        public bool ScreenToPlane(Point location, Plane plane, out Point3D point)
        {
            Point3D t = ActiveViewport.Camera.Target;
            var r0 = new Point3D(t.X + (location.X - Width / 2.0) / PixelsPerUnit, t.Y - (location.Y - Height / 2.0) / PixelsPerUnit, 0);
            Vector3D n = plane.AxisZ;
            if (Math.Abs(n.Z) < 1e-12)
            {
                point = null;
                return false;
            }
            // n·(r0 + s·(0,0,-1) - origin) = 0
            double s = Vector3D.Dot(n, r0 - plane.Origin) / n.Z;
            point = new Point3D(r0.X, r0.Y, -s);
            return true;
        }

        /// <summary>Index in Entities of the topmost visible, unlocked entity under the pixel, or -1:
        /// the nearest one, then the one reaching highest (nearest the top view's eye), then the last drawn.</summary>
        public int GetEntityUnderMouseCursor(Point location, bool selectableOnly)
        {
            // selectableOnly is ignored in this stub: any visible entity on a visible, unlocked
            // layer can be picked.
            int best = -1;
            double bestScore = double.MaxValue, bestTop = double.MinValue;
            for (int i = Entities.Count - 1; i >= 0; i--)
            {
                Entity e = Entities[i];
                Layer layer = LayerOf(e);
                if (!e.Visible || (layer != null && (!layer.Visible || layer.Locked)))
                    continue;
                double score = PickDistance(e, location), top = Top(e);
                if (score <= PickTolerance && (score < bestScore || score == bestScore && top > bestTop))
                {
                    best = i;
                    bestScore = score;
                    bestTop = top;
                }
            }
            return best;
        }

        static double Top(Entity e) =>
            e.Points().Select(p => p.Z).DefaultIfEmpty(0).Max() + (e is Joint j ? j.Radius : e is Bar b ? b.Radius : 0);

        double PickDistance(Entity e, Point p)
        {
            double best = double.MaxValue;
            float half = (float)(e.Width * PixelsPerUnit / 2);
            foreach (Point3D[] stroke in e.Strokes())
                for (int i = 0; i + 1 < stroke.Length; i++)
                    best = Math.Min(best, SegmentDistance(p, ToPixel(stroke[i]), ToPixel(stroke[i + 1])) - half);
            Point3D[] area = e.Area();
            if (area != null && area.Length > 2)
            {
                PointF[] poly = area.Select(ToPixel).ToArray();
                if (Inside(poly, p)) best = 0;
                for (int i = 0; i < poly.Length; i++)
                    best = Math.Min(best, SegmentDistance(p, poly[i], poly[(i + 1) % poly.Length]));
            }
            if (e is Text text)
            {
                RectangleF r = TextBounds(text);
                if (r.Contains(p)) best = Math.Min(best, PickTolerance);
            }
            return Math.Max(0, best);
        }

        static double SegmentDistance(Point p, PointF a, PointF b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, len = dx * dx + dy * dy;
            double t = len == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / len));
            double x = a.X + t * dx - p.X, y = a.Y + t * dy - p.Y;
            return Math.Sqrt(x * x + y * y);
        }

        static bool Inside(PointF[] poly, Point p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].Y > p.Y) != (poly[j].Y > p.Y) &&
                    p.X < (poly[j].X - poly[i].X) * (p.Y - poly[i].Y) / (poly[j].Y - poly[i].Y) + poly[i].X)
                    inside = !inside;
            return inside;
        }

        Layer LayerOf(Entity e) => Layers.Contains(e.LayerName ?? "0") ? Layers[e.LayerName ?? "0"] : null;

        RectangleF TextBounds(Text text)
        {
            float size = Math.Max(6f, (float)(text.Height * PixelsPerUnit));
            using (var font = new Font(FontFamily.GenericSansSerif, size, GraphicsUnit.Pixel))
            {
                SizeF sz = TextRenderer.MeasureText(text.TextString ?? "", font);
                PointF at = ToPixel(text.InsertionPoint);
                return text.Alignment == devDept.Eyeshot.Entities.Text.alignmentType.TopCenter
                    ? new RectangleF(at.X - sz.Width / 2, at.Y, sz.Width, sz.Height)
                    : new RectangleF(at.X, at.Y - sz.Height, sz.Width, sz.Height);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            g.Clear(ActiveViewport.Background.TopColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            if (ActiveViewport.Grids.Count > 0 && ActiveViewport.Grids[0].Visible)
                PaintGrid(g);

            foreach (Entity entity in Entities.ToArray())
            {
                Layer layer = LayerOf(entity);
                if (!entity.Visible || (layer != null && !layer.Visible))
                    continue;
                Color color = entity.ColorMethod == colorMethodType.byEntity || layer == null ? entity.Color : layer.Color;
                PaintEntity(g, entity, color, layer?.LineWeight ?? 1);
            }

            foreach (LeaderAndText label in ActiveViewport.Labels.ToArray())
                PaintLabel(g, label);

            paintGraphics = g;
            renderContext = new RenderContextBase(g, Height);
            try { DrawOverlay(new DrawSceneParams()); }
            finally { paintGraphics = null; }
            base.OnPaint(e);
        }

        void PaintGrid(System.Drawing.Graphics g)
        {
            double step = 1;
            while (step * PixelsPerUnit < 10) step *= 10;
            Point3D t = ActiveViewport.Camera.Target;
            double halfW = Width / 2.0 / PixelsPerUnit, halfH = Height / 2.0 / PixelsPerUnit;
            using (var pen = new Pen(Color.FromArgb(60, Color.Gray)))
            {
                for (double x = Math.Floor((t.X - halfW) / step) * step; x <= t.X + halfW; x += step)
                {
                    float px = ToPixel(new Point3D(x, 0, 0)).X;
                    g.DrawLine(pen, px, 0, px, Height);
                }
                for (double y = Math.Floor((t.Y - halfH) / step) * step; y <= t.Y + halfH; y += step)
                {
                    float py = ToPixel(new Point3D(0, y, 0)).Y;
                    g.DrawLine(pen, 0, py, Width, py);
                }
            }
        }

        void PaintEntity(System.Drawing.Graphics g, Entity entity, Color color, float lineWeight)
        {
            Point3D[] area = entity.Area();
            if (area != null && area.Length > 2)
            {
                PointF[] poly = area.Select(ToPixel).ToArray();
                using (var brush = new SolidBrush(color))
                    g.FillPolygon(brush, poly);
                using (var pen = new Pen(Color.FromArgb(Math.Min(255, color.A * 2), color)))
                    g.DrawPolygon(pen, poly);
            }
            float width = Math.Max(lineWeight, (float)(entity.Width * PixelsPerUnit));
            using (var pen = new Pen(color, width) { StartCap = LineCap.Round, EndCap = LineCap.Round })
                foreach (Point3D[] stroke in entity.Strokes())
                    if (stroke.Length > 1)
                        g.DrawLines(pen, stroke.Select(ToPixel).ToArray());
            if (entity is Text text)
            {
                RectangleF r = TextBounds(text);
                using (var font = new Font(FontFamily.GenericSansSerif, Math.Max(6f, (float)(text.Height * PixelsPerUnit)), GraphicsUnit.Pixel))
                    TextRenderer.DrawText(g, text.TextString, font, Point.Round(r.Location), color);
            }
        }

        void PaintLabel(System.Drawing.Graphics g, LeaderAndText label)
        {
            PointF at = ToPixel(label.Anchor);
            var box = new PointF(at.X + (float)label.Offset.X, at.Y - (float)label.Offset.Y);
            SizeF size = TextRenderer.MeasureText(label.Text, label.Font);
            using (var pen = new Pen(label.FillColor.A > 0 ? label.FillColor : label.TextColor))
                g.DrawLine(pen, at, box);
            using (var brush = new SolidBrush(label.FillColor))
                g.FillRectangle(brush, box.X, box.Y - size.Height, size.Width, size.Height);
            TextRenderer.DrawText(g, label.Text, label.Font, new Point((int)box.X, (int)(box.Y - size.Height)), label.TextColor);
        }

        /// <summary>Draws screen-space extras after the scene; RenderContext and DrawText work in here.</summary>
        protected virtual void DrawOverlay(DrawSceneParams data) { }

        /// <summary>Text at pixel x and y measured from the bottom edge, placed by the alignment.</summary>
        public void DrawText(int x, int y, string text, Font textFont, Color textColor, ContentAlignment textAlign)
        {
            if (paintGraphics == null) return;
            SizeF size = paintGraphics.MeasureString(text, textFont);
            float left = x, top = Height - y;
            if (textAlign == ContentAlignment.TopCenter || textAlign == ContentAlignment.MiddleCenter || textAlign == ContentAlignment.BottomCenter) left -= size.Width / 2;
            if (textAlign == ContentAlignment.TopRight || textAlign == ContentAlignment.MiddleRight || textAlign == ContentAlignment.BottomRight) left -= size.Width;
            if (textAlign == ContentAlignment.BottomLeft || textAlign == ContentAlignment.BottomCenter || textAlign == ContentAlignment.BottomRight) top -= size.Height;
            if (textAlign == ContentAlignment.MiddleLeft || textAlign == ContentAlignment.MiddleCenter || textAlign == ContentAlignment.MiddleRight) top -= size.Height / 2;
            using (var brush = new SolidBrush(textColor))
                paintGraphics.DrawString(text, textFont, brush, left, top);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            if (e.Button == MouseButtons.Middle) panFrom = e.Location;
            base.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (panFrom.HasValue)
            {
                Camera c = ActiveViewport.Camera;
                c.Target = new Point3D(c.Target.X - (e.X - panFrom.Value.X) / PixelsPerUnit, c.Target.Y + (e.Y - panFrom.Value.Y) / PixelsPerUnit, c.Target.Z);
                panFrom = e.Location;
                Invalidate();
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Middle) panFrom = null;
            base.OnMouseUp(e);
        }

        /// <summary>Zooms about the point under the cursor.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            ScreenToPlane(e.Location, Plane.XY, out Point3D before);
            Camera c = ActiveViewport.Camera;
            c.ZoomFactor = Math.Max(0.01, Math.Min(1e6, c.ZoomFactor * (e.Delta > 0 ? 1.2 : 1 / 1.2)));
            ScreenToPlane(e.Location, Plane.XY, out Point3D after);
            c.Target = new Point3D(c.Target.X + before.X - after.X, c.Target.Y + before.Y - after.Y, c.Target.Z);
            Invalidate();
            base.OnMouseWheel(e);
        }
    }

    public class Model : Environment { }
}

namespace devDept.Eyeshot.Labels
{
    /// <summary>A screen-space text box joined by a leader to a model point; Offset is in pixels (y up).</summary>
    public class LeaderAndText
    {
        public Point3D Anchor { get; }
        public string Text { get; }
        public Font Font { get; }
        public Color TextColor { get; }
        public Vector2D Offset { get; }
        public Color FillColor { get; set; } = Color.Transparent;

        public LeaderAndText(Point3D anchor, string text, Font font, Color textColor, Vector2D offset)
        {
            Anchor = anchor; Text = text; Font = font; TextColor = textColor; Offset = offset;
        }
    }
}

namespace devDept.Graphics
{
    public enum projectionType { Perspective, Orthographic }
    public enum depthStencilStateType { DepthTestOff }

    public class ShaderParameters { }

    /// <summary>Overlay drawing on the paint Graphics; points are pixels with y measured from the bottom.</summary>
    public class RenderContextBase
    {
        readonly System.Drawing.Graphics g;
        readonly int height;
        float lineSize = 1, pointSize = 1;
        Color color = Color.Black;

        internal RenderContextBase(System.Drawing.Graphics g, int height) { this.g = g; this.height = height; }

        public void SetLineSize(float size) => lineSize = size;
        public void SetPointSize(float size) => pointSize = size;
        public void SetColorMaterial(Color c) => color = c;
        /// <summary>
        /// In this stub, XOR drawing and depth state settings do nothing, so overlay strokes simply
        /// paint over the scene in the current colour instead of inverting it as Eyeshot's XOR mode
        /// does.
        /// </summary>
        public void EnableXOR(bool enable) { }
        public void EnableXORForTexture(bool enable, ShaderParameters shaderParams) { }
        public void SetState(depthStencilStateType state) { }

        PointF P(Point3D p) => new PointF((float)p.X, (float)(height - p.Y));

        /// <summary>Each pair of points is one line.</summary>
        public void DrawLines(Point3D[] points)
        {
            using (var pen = new Pen(color, lineSize))
                for (int i = 0; i + 1 < points.Length; i += 2)
                    g.DrawLine(pen, P(points[i]), P(points[i + 1]));
        }

        public void DrawLineStrip(Point3D[] points)
        {
            if (points.Length < 2) return;
            using (var pen = new Pen(color, lineSize))
                g.DrawLines(pen, points.Select(P).ToArray());
        }

        public void DrawPoints(Point3D[] points)
        {
            using (var brush = new SolidBrush(color))
                foreach (Point3D p in points)
                {
                    PointF q = P(p);
                    g.FillRectangle(brush, q.X - pointSize / 2, q.Y - pointSize / 2, pointSize, pointSize);
                }
        }
    }
}
