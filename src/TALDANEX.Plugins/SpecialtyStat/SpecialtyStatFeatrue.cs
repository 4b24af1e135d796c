/*
 * Provides the specialty-statistics context menu for a Feature and runs the chosen statistic on
 * the server. GetMenus asks the server which statistics exist for the feature's class, and
 * MakeMenu turns each one into a menu item whose Tag holds the statistic. Clicking an item closes
 * any open result window, sends each selected GeometryElement on the map to the server with that
 * statistic, and shows the returned data in a SpecialtyStatUI. The result window is kept in a
 * static field, so all instances share it. GetArea and CalculateArea compute a polygon area
 * locally from its vertices.
 */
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
        /// <summary>
        /// Static, so a window opened from one provider instance is closed or reused by clicks
        /// handled on any other instance.
        /// </summary>
        private static SpecialtyStatUI m_StatUI = null;

        public SpecialtyStatFeatrue(TALDANEX.Frame.Application Application)
        {
            m_Application = Application;
        }

        /// <summary>
        /// Returns null rather than an empty array when there are no statistics; otherwise it
        /// returns one item per statistic, in the server's order.
        /// </summary>
        private ToolStripMenuItem[] MakeMenu(SpecialtyStats specialtyStats)
        {
            if (specialtyStats == null) return null;

            int count = specialtyStats.Count;

            if (count == 0) return null;

            List<ToolStripMenuItem> list = new List<ToolStripMenuItem>();

            for (int i = 0; i < count; i++)
            {
                ToolStripMenuItem newMenu = new ToolStripMenuItem();
                // The click handler reads the statistic back from Tag, so Tag must hold the
                // SpecialtyStat itself.
                newMenu.Tag = specialtyStats[i];
                newMenu.Text = ((TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)specialtyStats[i]).StatName;
                newMenu.Click += new EventHandler(tmpMenus_Click);
                list.Add(newMenu);
            }

            return list.ToArray();
        }

        private void tmpMenus_Click(object sender, EventArgs e)
        {
            TALDANEX.Entities.GeoIssueEntity.SpecialtyStat stat = (TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)((ToolStripMenuItem)sender).Tag;
            // Closing the previous modeless window disposes it, so the loop below creates a fresh
            // window for the first usable result.
            if (m_StatUI != null && !m_StatUI.IsDisposed) m_StatUI.Close();

            // Each selected GeometryElement gets its own server call; other selected objects are
            // skipped. The wait cursor is shown only for the length of each call.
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

                // Sends a Feature copy of the element along with the statistic, the active view's
                // display coordinate system and the connection's system id.
                object[] result = agent.SpecialtyStat(newFeature, stat, m_Application.Map.ActivedMapview.DisplayCoordSystem.Data, m_Application.Connection.SystemID);

                m_Application.Map.ActivedMapview.Cursor = oldCursor;  
                  
                // A null result shows a notice for that element, while a result whose first entry
                // is null is ignored without a message.
                if (result != null)
                {
                    if (result[ 0 ] != null)
                    {
                        // Only the first usable result builds the window. For later elements the
                        // existing window is hidden and shown again with the data it already
                        // holds.
                        if (m_StatUI == null || m_StatUI.IsDisposed)
                        {
                            m_StatUI = new SpecialtyStatUI(result, m_Application);
                            m_StatUI.Show(m_Application.Map.ActivedMapview);
                            
                        }
                        else
                        {
                            m_StatUI.Visible = false;
                            m_StatUI.Show(m_Application.Map.ActivedMapview);
                        }
                    }
                }
                else
                {
                    MessageBox.Show("统计数据为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Casts to PolygonGeometry, so any other geometry type throws here. Relative vertices are
        /// resolved against vertex 0, so (10,20),(5,0) becomes (10,20),(15,20).
        /// </summary>
        private double GetArea(TALDANEX.Entities.Geometries.Geometry geometry)
        {
            TALDANEX.Entities.Geometries.PolygonGeometry polygon = (TALDANEX.Entities.Geometries.PolygonGeometry)geometry;
            int count = polygon.Vectors.GetLength(0);

            PointF[] points = new PointF[ count ];

            for (int i = 0; i < count; i++)
            {
                points[ i ].X = (float)polygon.Vectors[ i, 0 ];
                points[ i ].Y = (float)polygon.Vectors[ i, 1 ];

                if (polygon.Relatived)
                {
                    if (i == 0)
                    {
                        points[ 0 ].X = (float)polygon.Vectors[ 0, 0 ];
                        points[ 0 ].Y = (float)polygon.Vectors[ 0, 1 ];

                    }
                    else
                    {
                        points[ i ].X = (float)polygon.Vectors[ i, 0 ] + points[ 0 ].X;
                        points[ i ].Y = (float)polygon.Vectors[ i, 1 ] + points[ 0 ].Y;
                    }
                }

            }

            return CalculateArea(points);
        }

        /// <summary>
        /// Shoelace formula over the closed ring: for (0,0),(4,0),(0,3) the cross terms sum to 12,
        /// which gives an area of 6. Fewer than three points yield 0, and any exception returns the
        /// sum accumulated so far.
        /// </summary>
        private double CalculateArea(PointF[] points)
        {
            double area = 0;
            try
            {
                if (points.Length < 3)
                {
                    return 0;
                }

                for (int i = 0; i < points.Length - 1; i++) area += points[ i ].X * points[ i + 1 ].Y - points[ i + 1 ].X * points[ i ].Y;

                area += points[ points.Length - 1 ].X * points[ 0 ].Y - points[ 0 ].X * points[ points.Length - 1 ].Y;
                area = System.Math.Abs(area * 0.5);
                return area;
            }
            catch
            {
                return area;
            }
        }

        #region IContextMenuProvider 成员

        /// <summary>
        /// Nothing is adjusted when the menu is shown.
        /// </summary>
        void TALDANEX.Types.IContextMenuProvider.CheckMenus(ContextMenuStrip ContextMenu)
        {
        }

        /// <summary>
        /// Accepts only objects whose runtime type is exactly Feature; subclasses get null. The
        /// statistics list is fetched from the server each time the menu is built, keyed by the
        /// feature's SystemID attribute.
        /// </summary>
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
