/*
 * Computes a polygon's area by walking a geometry through this visitor and collecting its
 * vertices. VisitGeometry records the root's GType and passes this visitor to the geometry's
 * Accept. Area and complex-area containers forward Accept to each child. Polygons always
 * contribute their vertices, and polylines contribute only when the root was a polygon.
 * GetGeometrVertex turns each part's vectors into points, appends them to m_PointF and sets Area
 * from that part alone. When the root is a polygon, VisitGeometry then replaces Area with the area
 * of all gathered points, and every other geometry kind is ignored.
 */
using System;
using TALDANEX.Entities.Geometries;
using System.Drawing;
using TALDANEX.Types;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public class GeometryToAreaVistor:GeometryVisitor
    {
        /// <summary>
        /// Root geometry type captured by VisitGeometry; VisitPolyLineGeometry reads it so that
        /// polylines count only inside a polygon visit.
        /// </summary>
        private GeometryType m_GeometryType;
        public GeometryToAreaVistor()
	    {
        }

        private double m_area;
        public double Area
        {
            get
            {
                return this.m_area;
            }
            set
            {
                this.m_area = value;
            }
        }

        /// <summary>
        /// Vertices of every part visited so far, together with their count below. Both grow with
        /// each GetGeometrVertex call and nothing in VisitGeometry resets them, so a second visit
        /// on the same instance adds its points to those of the first.
        /// </summary>
        private PointF[] m_PointF = new PointF[ 0 ];
        private int m_Count = 0;

        public void VisitGeometry(Geometry AGeometry)
        {
            m_GeometryType = AGeometry.GType;
            AGeometry.Accept(this);
            // Only a polygon root has Area recomputed from the whole gathered point list. For
            // other roots Area keeps the value from the last GetGeometrVertex call, or its earlier
            // value if none ran.
            if (AGeometry.GType == GeometryType.Polygon)
            {
                this.m_area = TALDANEX.Math.GraphMath.CalculateArea( this.m_PointF );
            }
        }

        /// <summary>
        /// Converts one part's vectors into float points, reading each row i as x at column 0 and y
        /// at column 1.
        /// </summary>
        public void GetGeometrVertex( SimpleGeometry AGeometry )
        {
            double[ , ] vectors = AGeometry.Vectors;
            PointF[] points = new PointF[ vectors.GetLength( 0 ) ];
            int icount = vectors.GetLength( 0 );

            for (int i = 0; i < icount; i++)
            {
                // In relative mode row 0 is absolute and every later row is an offset from it, so
                // rows (10,20),(5,0),(0,5) give points (10,20),(15,20),(10,25). Otherwise every
                // row is taken as it stands.
                if ( i == 0 || !AGeometry.Relatived )
                {
                    points[ i ] = new PointF( (float)vectors[ i, 0 ], (float)vectors[ i, 1 ] );
                }
                else
                {
                    points[ i ] = new PointF( (float)( vectors[ 0, 0 ] + vectors[ i, 0 ] ), (float)( vectors[ 0, 1 ] + vectors[ i, 1 ] ) );
                }
            }
            this.m_Count += points.Length;
            // Grows the shared buffer to the new total and copies this part's points onto its end,
            // keeping parts in the order they were visited.
            Array.Resize( ref this.m_PointF, this.m_Count );
            Array.Copy( points, 0, this.m_PointF, this.m_Count - points.Length, points.Length );

            // Area of this part alone; VisitGeometry may overwrite it afterwards.
            this.Area = TALDANEX.Math.GraphMath.CalculateArea( points );
        }

        #region GeometryVisitor 成员
        public override void VisitArcGeometry( ArcGeometry AGeometry )
        {
        }

        /// <summary>
        /// Forwards the visit to each child so that polygons nested inside the collection are
        /// reached.
        /// </summary>
        public override void VisitAreaGeometries( TALDANEX.Entities.Geometries.AreaGeometries AGeometry )
        {
            for ( int i = 0; i < AGeometry.Count; i++ )
            {
                AGeometry[ i ].Accept( this );
            }
        }

        public override void VisitBSplineCurve( BSplineCurve AGeometry )
        {
        }

        public override void VisitBSplineShape( BSplineShape AGeometry )
        {
        }

        public override void VisitBoundaryGeometries( BoundaryGeometry AGeometry )
        {
        }

        public override void VisitCircleGeometry( CircleGeometry AGeometry )
        {
        }

        /// <summary>
        /// Same forwarding as for area collections, so each member part adds its vertices.
        /// </summary>
        public override void VisitComplexAreaGeometry( ComplexAreaGeometry AGeometry )
        {
            for ( int i = 0; i < AGeometry.Count; i++ )
            {
                AGeometry[ i ].Accept( this );
            }
        }

        public override void VisitComplexLineGeometry( ComplexLineGeometry AGeometry )
        {
        }

        public override void VisitComplexTextGeometry( ComplexTextGeometry AGeometry )
        {
        }

        public override void VisitEllipseGeometry( EllipseGeometry AGeometry )
        {
        }

        public override void VisitEllipticArcGeometry( EllipticArcGeometry Value )
        {
        }

        public override void VisitGeometries( TALDANEX.Entities.Geometries.Geometries AGeometry )
        {
        }

        public override void VisitLineGeometries( LineGeometries Value )
        {
        }

        public override void VisitOtherGeometry( Geometry Value )
        {
        }

        public override void VisitParabolaFitCurve( ParabolaFitCurve AGeometry )
        {
        }

        public override void VisitParabolaFitShape( ParabolaFitShape AGeometry )
        {
        }

        public override void VisitPointGeometries( PointGeometries Value )
        {
        }

        public override void VisitPointGeometry( PointGeometry AGeometry )
        {
        }

        public override void VisitPolyLineGeometry( PolylineGeometry AGeometry )
        {
            if ( m_GeometryType == GeometryType.Polygon )
            {
                this.GetGeometrVertex( AGeometry );
            }
        }

        public override void VisitPolygonGeometry( PolygonGeometry AGeometry )
        {
            GetGeometrVertex( AGeometry );
        }

        public override void VisitRectangleGeometry( RectangleGeometry AGeometry )
        {
        }

        public override void VisitRegionGeometry( RegionGeometry Value )
        {
        }

        public override void VisitStyleGeometries( StyleGeometries AGeometry )
        {
        }

        public override void VisitStyleGeometry( StyleGeometry AGeometry )
        {
        } 

        public override void VisitTextGeometry( TextGeometry AGeometry )
        {
        }
        #endregion
    }
}
