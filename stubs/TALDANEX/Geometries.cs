// Stand-in for the TALDANEX platform (TALDANEX.Entities.Geometries and TALDANEX.Math): the geometry types that
// GeometryToAreaVistor visits. Only polygons, polylines and area collections carry content; the rest are bare types.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using TALDANEX.Types;

namespace TALDANEX.Entities.Geometries
{
    public abstract class Geometry
    {
        public virtual GeometryType GType { get { return GeometryType.Other; } }

        public virtual void Accept(GeometryVisitor visitor)
        {
            visitor.VisitOtherGeometry(this);
        }
    }

    // Vectors is double[n,3]; with Relatived the first row is absolute and each later row an offset from it.
    public abstract class SimpleGeometry : Geometry
    {
        public double[,] Vectors { get; set; }
        public bool Relatived { get; set; }

        internal PointF[] AbsolutePoints()
        {
            PointF[] points = new PointF[Vectors.GetLength(0)];
            for (int i = 0; i < points.Length; i++)
            {
                bool offset = Relatived && i > 0;
                points[i] = new PointF((float)(Vectors[i, 0] + (offset ? Vectors[0, 0] : 0)), (float)(Vectors[i, 1] + (offset ? Vectors[0, 1] : 0)));
            }
            return points;
        }

        internal bool Contains(PointF point)
        {
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddPolygon(AbsolutePoints());
                return path.IsVisible(point);
            }
        }
    }

    public class PolygonGeometry : SimpleGeometry
    {
        public override GeometryType GType { get { return GeometryType.Polygon; } }
        public override void Accept(GeometryVisitor visitor) { visitor.VisitPolygonGeometry(this); }
    }

    public class PolylineGeometry : SimpleGeometry
    {
        public override GeometryType GType { get { return GeometryType.Polyline; } }
        public override void Accept(GeometryVisitor visitor) { visitor.VisitPolyLineGeometry(this); }
    }

    public class Geometries : Geometry
    {
        private readonly List<Geometry> m_Items;

        public Geometries(params Geometry[] items)
        {
            m_Items = new List<Geometry>(items);
        }

        public int Count { get { return m_Items.Count; } }
        public Geometry this[int index] { get { return m_Items[index]; } }
    }

    // An area made of several rings or polygons: its type is Polygon.
    public class AreaGeometries : Geometries
    {
        public AreaGeometries(params Geometry[] items) : base(items) { }
        public override GeometryType GType { get { return GeometryType.Polygon; } }
        public override void Accept(GeometryVisitor visitor) { visitor.VisitAreaGeometries(this); }
    }

    public class ComplexAreaGeometry : Geometries
    {
        public ComplexAreaGeometry(params Geometry[] items) : base(items) { }
        public override GeometryType GType { get { return GeometryType.Polygon; } }
        public override void Accept(GeometryVisitor visitor) { visitor.VisitComplexAreaGeometry(this); }
    }

    public class ArcGeometry : Geometry { }
    public class BSplineCurve : Geometry { }
    public class BSplineShape : Geometry { }
    public class BoundaryGeometry : Geometry { }
    public class CircleGeometry : Geometry { }
    public class ComplexLineGeometry : Geometry { }
    public class ComplexTextGeometry : Geometry { }
    public class EllipseGeometry : Geometry { }
    public class EllipticArcGeometry : Geometry { }
    public class LineGeometries : Geometry { }
    public class ParabolaFitCurve : Geometry { }
    public class ParabolaFitShape : Geometry { }
    public class PointGeometries : Geometry { }
    public class PointGeometry : Geometry { }
    public class RectangleGeometry : Geometry { }
    public class RegionGeometry : Geometry { }
    public class StyleGeometries : Geometry { }
    public class StyleGeometry : Geometry { }
    public class TextGeometry : Geometry { }

    public abstract class GeometryVisitor
    {
        public abstract void VisitArcGeometry(ArcGeometry AGeometry);
        public abstract void VisitAreaGeometries(AreaGeometries AGeometry);
        public abstract void VisitBSplineCurve(BSplineCurve AGeometry);
        public abstract void VisitBSplineShape(BSplineShape AGeometry);
        public abstract void VisitBoundaryGeometries(BoundaryGeometry AGeometry);
        public abstract void VisitCircleGeometry(CircleGeometry AGeometry);
        public abstract void VisitComplexAreaGeometry(ComplexAreaGeometry AGeometry);
        public abstract void VisitComplexLineGeometry(ComplexLineGeometry AGeometry);
        public abstract void VisitComplexTextGeometry(ComplexTextGeometry AGeometry);
        public abstract void VisitEllipseGeometry(EllipseGeometry AGeometry);
        public abstract void VisitEllipticArcGeometry(EllipticArcGeometry Value);
        public abstract void VisitGeometries(Geometries AGeometry);
        public abstract void VisitLineGeometries(LineGeometries Value);
        public abstract void VisitOtherGeometry(Geometry Value);
        public abstract void VisitParabolaFitCurve(ParabolaFitCurve AGeometry);
        public abstract void VisitParabolaFitShape(ParabolaFitShape AGeometry);
        public abstract void VisitPointGeometries(PointGeometries Value);
        public abstract void VisitPointGeometry(PointGeometry AGeometry);
        public abstract void VisitPolyLineGeometry(PolylineGeometry AGeometry);
        public abstract void VisitPolygonGeometry(PolygonGeometry AGeometry);
        public abstract void VisitRectangleGeometry(RectangleGeometry AGeometry);
        public abstract void VisitRegionGeometry(RegionGeometry Value);
        public abstract void VisitStyleGeometries(StyleGeometries AGeometry);
        public abstract void VisitStyleGeometry(StyleGeometry AGeometry);
        public abstract void VisitTextGeometry(TextGeometry AGeometry);
    }
}

namespace TALDANEX.Math
{
    public static class GraphMath
    {
        // The polygon's area by the shoelace formula.
        public static double CalculateArea(PointF[] points)
        {
            if (points.Length < 3) return 0;
            double sum = 0;
            for (int i = 0; i < points.Length; i++)
            {
                PointF next = points[(i + 1) % points.Length];
                sum += (double)points[i].X * next.Y - (double)next.X * points[i].Y;
            }
            return System.Math.Abs(sum / 2);
        }
    }
}
