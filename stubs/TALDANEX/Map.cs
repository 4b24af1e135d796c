// Stand-in for the TALDANEX platform (TALDANEX.Map): the map with its elements and selection, and the map view that
// draws the elements and plays the host's part for clicks: selection, SelectedObjects.MouseClick and context menus.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using TALDANEX.Entities.Geometries;
using TALDANEX.Map.Elements;
using TALDANEX.Map.SelectObject;
using TALDANEX.Types;

namespace TALDANEX.Map
{
    public class GeoMap
    {
        public GeoMap(Frame.Application application)
        {
            Elements = new List<GeometryElement>();
            SelectedObjects = new SelectedObjects();
            ActivedMapview = new MapView.MapView(application);
        }

        public List<GeometryElement> Elements { get; private set; }
        public SelectedObjects SelectedObjects { get; private set; }
        public MapView.MapView ActivedMapview { get; private set; }
    }
}

namespace TALDANEX.Map.SelectObject
{
    public class SelectedObjects
    {
        private readonly List<object> m_Objects = new List<object>();

        public event SelectedEventHandler MouseClick;

        public int Count { get { return m_Objects.Count; } }
        public object this[int index] { get { return m_Objects[index]; } }

        public bool Contains(object obj) { return m_Objects.Contains(obj); }
        public void Add(object obj) { m_Objects.Add(obj); }
        public void Clear() { m_Objects.Clear(); }

        public void OnMouseClick()
        {
            if (MouseClick != null) MouseClick();
        }
    }
}

namespace TALDANEX.Map.MapView
{
    public class CoordSystem
    {
        public string Data { get; set; }
    }

    public class MapView : Control
    {
        private readonly Frame.Application m_Application;

        public MapView(Frame.Application application)
        {
            m_Application = application;
            DisplayCoordSystem = new CoordSystem { Data = "pixel" };
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public CoordSystem DisplayCoordSystem { get; private set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            foreach (GeometryElement element in m_Application.Map.Elements)
            {
                PointF[] points = ((SimpleGeometry)element.Geometry).AbsolutePoints();
                if (m_Application.Map.SelectedObjects.Contains(element)) e.Graphics.FillPolygon(Brushes.LightSkyBlue, points);
                e.Graphics.DrawPolygon(Pens.Black, points);
                e.Graphics.DrawString(element.CustomProperties.PropertyData["Name"].ToString(), Font, Brushes.Black, points[0].X + 4, points[0].Y + 4);
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            SelectedObjects selected = m_Application.Map.SelectedObjects;
            if (e.Button == MouseButtons.Right)
            {
                if (selected.Count == 0) return;
                IContextMenuContainer container = m_Application.AppExtension.GetStaticExtension(selected[0].GetType(), typeof(IContextMenuContainer)) as IContextMenuContainer;
                ToolStripMenuItem[] menus = container == null ? null : container.GetMenus(selected[0]);
                if (menus == null) return;
                ContextMenuStrip contextMenu = new ContextMenuStrip();
                contextMenu.Items.AddRange(menus);
                container.CheckMenus(contextMenu);
                contextMenu.Show(this, e.Location);
                return;
            }
            GeometryElement hit = m_Application.Map.Elements.Find(element => ((SimpleGeometry)element.Geometry).Contains(e.Location));
            if (hit == null || (ModifierKeys & Keys.Control) == 0) selected.Clear();
            if (hit != null && !selected.Contains(hit)) selected.Add(hit);
            Invalidate();
            selected.OnMouseClick();
        }
    }
}
