using System;
using System.Collections.Generic;
using System.Drawing;
using TALDANEX.Types;
using TALDANEX.Frame;
using TALDANEX.Entities.GeoIssueEntity;
using TALDANEX.Entities.FeatureEntity;
using TALDANEX.Map.Elements;
using System.Windows.Forms;
using TALDANEX.Server.Agent;
using TALDANEX.Map.SelectObject;
using TALDANEX.Map.MapView;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public class SpecialtyStatFeatrue:IContextMenuProvider
    {
        private TALDANEX.Frame.Application m_Application = null;
        private static SpecialtyStatUI f1 = null;

        public SpecialtyStatFeatrue(TALDANEX.Frame.Application Application)
        {
            m_Application = Application;
        }

        private ToolStripMenuItem[] MakeMenu(SpecialtyStats specialtyStats)
        {
            if (specialtyStats == null) return null;

            int count = specialtyStats.Count;

            if (count == 0) return null;

            List<ToolStripMenuItem> list = new List<ToolStripMenuItem>();

            for (int i = 0; i < count; i++)
            {
                ToolStripMenuItem newMenu = new ToolStripMenuItem();
                newMenu.Tag = (TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)specialtyStats[i];
                newMenu.Text = ((TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)specialtyStats[i]).StatName;
                newMenu.Click += new EventHandler(tmpMenus_Click);
                list.Add(newMenu);
            }

            return list.ToArray();
        }

        private void tmpMenus_Click(object sender, EventArgs e)
        {
            TALDANEX.Entities.GeoIssueEntity.SpecialtyStat stat = (TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)((ToolStripMenuItem)sender).Tag;
            if (f1 != null && !f1.IsDisposed) f1.Close();

            for (int i = 0; i < m_Application.Map.SelectedObjects.Count; i++)
            {
                GeometryElement tmpGeoElement = m_Application.Map.SelectedObjects[ i ] as GeometryElement;

                if (tmpGeoElement == null) continue;

                ServerCallAgent agent = new ServerCallAgent(m_Application.Connection);

                Feature newFeature = new Feature();
                newFeature.Geometry = tmpGeoElement.Geometry;
                newFeature.CustomProperties.PropertyData = tmpGeoElement.CustomProperties.PropertyData;
                newFeature.MetaClassName = tmpGeoElement.MetaClassName;

                Cursor oldCursor = m_Application.Map.ActivedMapview.Cursor;

                m_Application.Map.ActivedMapview.Cursor = Cursors.WaitCursor;

                object[] result = agent.SpecialtyStat(newFeature, stat, m_Application.Map.ActivedMapview.DisplayCoordSystem.Data, m_Application.Connection.SystemID);

                m_Application.Map.ActivedMapview.Cursor = oldCursor;  
                  
                if (result != null)
                {
                    if (result[ 0 ] != null)
                    {
                        if (f1 == null || f1.IsDisposed)
                        {
                            f1 = new SpecialtyStatUI(result, m_Application);
                            f1.Show(m_Application.Map.ActivedMapview);
                            
                        }
                        else
                        {
                            f1.Visible = false;
                            f1.Show(m_Application.Map.ActivedMapview);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("统计数据为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        private double GetArea(TALDANEX.Entities.Geometries.Geometry geometry)
        {
            int count = ((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors.GetLength(0);

            PointF[] PP = new PointF[ count ];

            for (int i = 0; i < count; i++)
            {
                PP[ i ].X = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ i, 0 ];
                PP[ i ].Y = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ i, 1 ];

                if (((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Relatived)
                {
                    if (i == 0)
                    {
                        PP[ 0 ].X = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ 0, 0 ];
                        PP[ 0 ].Y = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ 0, 1 ];

                    }
                    else
                    {
                        PP[ i ].X = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ i, 0 ] + PP[ 0 ].X;
                        PP[ i ].Y = (float)((TALDANEX.Entities.Geometries.PolygonGeometry)geometry).Vectors[ i, 1 ] + PP[ 0 ].Y;
                    }
                }

            }

            return CalculateArea(PP);
        }

        private double CalculateArea(PointF[] pp)
        {
            double ghfArea = 0;
            try
            {
                if (pp.Length < 3)
                {
                    return 0;
                }

                for (int i = 0; i < pp.Length - 1; i++) ghfArea += pp[ i ].X * pp[ i + 1 ].Y - pp[ i + 1 ].X * pp[ i ].Y;

                ghfArea += pp[ pp.Length - 1 ].X * pp[ 0 ].Y - pp[ 0 ].X * pp[ pp.Length - 1 ].Y;
                ghfArea = System.Math.Abs(ghfArea * 0.5);
                return ghfArea;
            }
            catch
            {
                return ghfArea;
            }
        }

        #region IContextMenuProvider 成员

        void TALDANEX.Types.IContextMenuProvider.CheckMenus(ContextMenuStrip ContextMenu)
        {
        }

        ToolStripMenuItem[] TALDANEX.Types.IContextMenuProvider.GetMenus(object obj)
        {   
            //检查对象是否为空
            if ( null == obj  ) return null;
            //检查对象类型
            if ( typeof(TALDANEX.Entities.FeatureEntity.Feature) != obj.GetType()) return null;
            //转换对象
            Feature tmpFeature = (Feature)obj;

            ServerCallAgent agent = new ServerCallAgent(m_Application.Connection);

            string systemid = tmpFeature.GetAttrByName("SystemID").ToString();
            SpecialtyStats stats = agent.GetSpecialtyStatByFeatureClass(tmpFeature, systemid);
            return MakeMenu(stats);
        }
        #endregion
    }
}
