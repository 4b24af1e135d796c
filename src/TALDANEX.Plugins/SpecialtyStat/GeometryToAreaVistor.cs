using System;
using TALDANEX.Entities.Geometries;
using System.Drawing;
using TALDANEX.Types;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public class GeometryToAreaVistor:GeometryVisitor
    {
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

        private PointF[] m_PointF = new PointF[ 0 ];
        private int m_Count = 0;

        public void VisitGeometry(Geometry AGeometry)
        {
            m_GeometryType = AGeometry.GType;
            AGeometry.Accept(this);
            if (AGeometry.GType == GeometryType.Polygon)
            {
                double ghfArea = TALDANEX.Math.GraphMath.CalculateArea( this.m_PointF );
                this.m_area = ghfArea;
            }
        }

        public void GetGeometrVertex( SimpleGeometry AGeometry )
        {
            double[ , ] aa = AGeometry.Vectors;
            PointD[ ] bb = new PointD[ aa.GetLength( 0 ) ];
            PointF[] cc = new PointF[ aa.GetLength( 0 ) ];
            int icount = aa.GetLength( 0 );

            for (int i = 0; i < icount; i++)
            {
                if ( i == 0 || !AGeometry.Relatived )
                {
                    bb[ i ] = new PointD( aa[ i, 0 ], aa[ i, 1 ], aa[ i, 2 ] );

                    cc[ i ] = new PointF( (float)bb[ i ].X, (float)bb[ i ].Y );
                }
                else
                {
                    bb[ i ] = new PointD( aa[ 0, 0 ] + aa[ i, 0 ], aa[ 0, 1 ] + aa[ i, 1 ], aa[ 0, 2 ]+aa[i,2]);
                    cc[ i ] = new PointF( (float)bb[ i ].X, (float)bb[ i ].Y );
                }
            }
            this.m_Count += cc.Length;
            Array.Resize( ref this.m_PointF, this.m_Count );
            Array.Copy( cc, 0, this.m_PointF, this.m_Count - cc.Length, cc.Length );

            double area = TALDANEX.Math.GraphMath.CalculateArea( cc );
            this.Area = area;
        }

        #region GeometryVisitor 成员
        public override void VisitArcGeometry( ArcGeometry AGeometry )
        {
        }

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
