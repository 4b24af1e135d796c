/*
 * Shows a specialty-statistics result in a fixed-size window made of a row list, a text box with
 * the selected row's remark, and a second text box with extra text. The constructor fills the
 * controls through VisitData, which splits the server result into column titles, rows and the
 * second box's text. The window also listens to the map's selection clicks and, on each one,
 * recomputes every statistic for the new selection. The well array pairs each row's second-column
 * text with its remark so that selecting a row can show it. The subscription is removed when the
 * form closes.
 */
using System;
using System.Windows.Forms;
using TALDANEX.Map.Elements;
using TALDANEX.Frame;
using TALDANEX.Entities.GeoIssueEntity;
using TALDANEX.Server.Agent;
using TALDANEX.Entities.FeatureEntity;

namespace TALDANEX.Plugin.SpecialtyStat
{
    public partial class SpecialtyStatUI : Form
    {
        #region 变量、属性、构造函数
        private object[] m_object;//接收到的信息（列数-行数-行数据（STATNAME、备注、数据））
        private TALDANEX.Frame.Application m_Application;
        /// <summary>
        /// Statistic currently being computed in SelectedObjects_SpecialtyStat.
        /// </summary>
        private TALDANEX.Entities.GeoIssueEntity.SpecialtyStat tmpStat = null;

        public SpecialtyStatUI( object[] result,TALDANEX.Frame.Application TALDANEXApplication)
        {
            this.m_Application = TALDANEXApplication;
            this.m_object = result;
            // The controls must exist before VisitData fills them, so InitializeComponent runs
            // first.
            InitializeComponent();
            this.ShowInTaskbar = false;
            #region 向lstStatData、textBox1、textBox2中添加相应的数据
            if ( m_object != null )
            {
                VisitData();
            }
            #endregion

            this.lstStatData.SelectedIndexChanged += new EventHandler( lstStatData_SelectedIndexChanged );

            // Keeps the window live, since each selection click on the map reruns the statistics;
            // the handler is detached in SpecialtyStatUI_FormClosed.
            TALDANEXApplication.Map.SelectedObjects.MouseClick += new TALDANEX.Map.Elements.SelectedEventHandler( SelectedObjects_SpecialtyStat );
            this.textBox1.ReadOnly = true;
            this.textBox2.ReadOnly = true;
            this.textBox1.BackColor = System.Drawing.Color.White;
            this.textBox2.BackColor = System.Drawing.Color.White;
            lstStatData.FullRowSelect = true;
        }
        #endregion
        #region 选择要素发生变化方法
        /// <summary>
        /// Clears all shown data first, so an empty selection, or a first selected object that is
        /// not exactly a GeometryElement, leaves the window blank. The statistics list comes from
        /// the first selected element's class, but each statistic is run on every selected
        /// GeometryElement.
        /// </summary>
        private void SelectedObjects_SpecialtyStat()
        {
            lstStatData.Items.Clear();
            lstStatData.Columns.Clear();
            this.well = new string[ 0 ];
            this.textBox1.Clear();
            this.textBox2.Clear();
            if ( m_Application.Map.SelectedObjects == null || m_Application.Map.SelectedObjects.Count == 0 )
                return;

            if ( m_Application.Map.SelectedObjects[ 0 ].GetType() != typeof( GeometryElement ) )
                return;
            GeometryElement geometryElement = (GeometryElement)m_Application.Map.SelectedObjects[ 0 ];
            //生成Feature对象
            Feature feaTemp = new Feature();
            feaTemp.CustomProperties.PropertyData = geometryElement.CustomProperties.PropertyData;
            feaTemp.MetaClassName = geometryElement.MetaClassName;
            feaTemp.ObjectID = geometryElement.ObjectID;
            feaTemp.Geometry = geometryElement.Geometry;

            ServerCallAgent agent = new ServerCallAgent( m_Application.Connection );
            SpecialtyStats specialtyStats = agent.GetSpecialtyStatByFeatureClass( feaTemp, m_Application.Connection.SystemID );
            // Items and well are cleared for each statistic, and SetColumn replaces the titles.
            // What stays on screen is therefore the last statistic's rows, accumulated over all
            // selected elements.
            for (int j = 0; j < specialtyStats.Count; j++)
            {
                tmpStat = (TALDANEX.Entities.GeoIssueEntity.SpecialtyStat)specialtyStats[j];
                lstStatData.Items.Clear();
                this.well = new string[ 0 ];
                for (int i = 0; i < m_Application.Map.SelectedObjects.Count; i++)
                {
                    GeometryElement tmpGeoElement = m_Application.Map.SelectedObjects[ i ] as GeometryElement;
                    if ( tmpGeoElement == null ) continue;

                    Feature newFeature = new Feature();
                    newFeature.Geometry = tmpGeoElement.Geometry;
                    newFeature.CustomProperties.PropertyData = tmpGeoElement.CustomProperties.PropertyData;
                    newFeature.MetaClassName = tmpGeoElement.MetaClassName;

                    Cursor oldCursor = m_Application.Map.ActivedMapview.Cursor;

                    m_Application.Map.ActivedMapview.Cursor = Cursors.WaitCursor;

                    object[] result = agent.SpecialtyStat( newFeature, tmpStat, m_Application.Map.ActivedMapview.DisplayCoordSystem.Data, m_Application.Connection.SystemID );
                    m_Application.Map.ActivedMapview.Cursor = oldCursor;
                    if ( result != null )
                    {
                        if ( result[ 0 ] != null )
                        {
                            // Replacing m_object and calling VisitData appends this element's rows
                            // to the list.
                            m_object = result;
                            VisitData();
                        }
                    }
                    else
                    {
                        MessageBox.Show( "统计数据为空！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information );
                    }
                }
            }
        }
        #endregion
        #region lstStatData索引值改变方法
        /// <summary>
        /// Finds the remark whose key equals the selected row's second-column text; when several
        /// entries share that key, the last one wins. Clearing the selection makes SelectedItems[0]
        /// throw, which the catch absorbs, leaving textBox1 unchanged.
        /// </summary>
        private void lstStatData_SelectedIndexChanged( object sender, EventArgs e )
        {
            try
            {
                ListView lstView = (ListView)sender;
                string tmpStr = lstView.SelectedItems[ 0 ].SubItems[ 1 ].Text;
                for (int i = 0; i < well.Length; i++)
                {
                    // Only the text up to the next ';' is shown, since ss[1] is just the second
                    // field.
                    string[] ss = well[ i ].Split( ';' );
                    if (ss[0] == tmpStr)
                    {
                        string desc = ss[ 1 ];
                        this.textBox1.Text = "备注：\r\n=======================================\r\r\n" + desc;
                    }
                }
            }
            catch
            {
            }
            
        }
        #endregion


        /// <summary>
        /// 添加listview中数据
        /// </summary>
        private void VisitData()
        {
            // Expected layout: m_object[0] holds column titles at [0] and rows at [1], and
            // m_object[1] holds the second text box's data at [1]. Any failure, such as a missing
            // entry or a wrong cast, stops filling at that point and is swallowed, so parts
            // already filled stay on screen.
            try
            {
                if (m_object[0] != null)
                {
                    object[] headers = (object[])m_object[0];
                    if (!(headers[0] is DBNull) && headers[0] != null)
                    {
                        object[,] columns = (object[,])headers[0];
                        SetColumn( columns );
                    }
                    if (!(headers[1] is DBNull) && headers[1] != null)
                    {
                        object[,] rows = (object[,])headers[1];
                        SetRow( rows );
                    }
                }
                if (m_object[1] != null)
                {
                    object[] otherHeaders = (object[])m_object[1];
                    if (!(otherHeaders[1] is DBNull) && otherHeaders[1] != null)
                    {
                        object[,] textbox2 = (object[,])otherHeaders[1];
                        SetTextBox2(textbox2);
                    }
                }
            }
            catch
            {
            } 
        }
        /// <summary>
        /// 添加listview中的列标题
        /// </summary>
        /// <param name="b"></param>
        private void SetColumn(object[,] b)
        {
            lstStatData.Columns.Clear();
            // Titles come from row 0 of b, and its last column gets no title. Width is the title
            // length times a factor set by position: 25 for columns 1–2, 29 for 6–8, 15 beyond 8
            // and 18 otherwise. For example, a four-character title at column 7 is 116 pixels
            // wide.
            for (int i = 0; i < b.GetLength( 1 ) - 1; i++)
            {
                lstStatData.Columns.Add( b[ 0, i ].ToString() );
                if(i == 1||i == 2)
                    lstStatData.Columns[ i ].Width = b[ 0, i ].ToString().Length * 25;
                else
                {
                    if(i >= 6&& i<= 8)
                        lstStatData.Columns[i].Width = b[ 0, i ].ToString().Length * 29;
                    else
                    {
                        if (i > 8)
                            lstStatData.Columns[ i ].Width = b[ 0, i ].ToString().Length * 15;
                        else
                            lstStatData.Columns[ i ].Width = b[ 0, i ].ToString().Length * 18;
                    }
                }
            }
        }
        /// <summary>
        /// 添加listview中的列内容
        /// </summary>
        /// <param name="b"></param>
        private void SetRow(object[,] b)
        {
            // b is indexed [field, row]. Field 0 is the item text, fields 1 up to the next-to-last
            // are subitems, and the last field is the remark, stored in well as "field1;remark".
            // Rows are appended to the existing items rather than replacing them.
            for (int i = 0; i < b.GetLength( 1 ); i++)
            {
                ListViewItem tmpContent = new ListViewItem( b[ 0, i ].ToString() );
                for (int j = 1; j < b.GetLength( 0 ) - 1; j++)
                {
                    tmpContent.SubItems.Add( b[ j, i ].ToString() );
                }
                try
                {
                    Array.Resize( ref well, well.Length + 1 );
                    well[ well.Length - 1 ] = b[ 1, i ].ToString() + ';' + b[ b.GetLength( 0 ) - 1, i ].ToString();
                }
                catch
                {
                }
                this.lstStatData.Items.Add( tmpContent );
            }

            // Shows the first stored remark. With no rows, well can be empty, and this line then
            // throws, which VisitData catches.
            string[] ss = well[ 0 ].Split( ';' );
            string desc = ss[ 1 ];
            this.textBox1.Text = "备注：\r\n=======================================\r\r\n" + desc;
        }
        /// <summary>
        /// 添加textbox2中的内容
        /// </summary>
        /// <param name="b"></param>
        private void SetTextBox2(object[,] b)
        {
            // Only the first cell is used.
            this.textBox2.Text = b[ 0, 0 ].ToString();
        }

        private void SpecialtyStatUI_FormClosed( object sender, FormClosedEventArgs e )
        {
            // Returns focus to the map view and detaches the selection handler so the closed form
            // no longer runs statistics. Removing it with a new delegate works because delegates
            // with the same target and method compare equal.
            this.m_Application.Map.ActivedMapview.Focus();
            this.m_Application.Map.SelectedObjects.MouseClick -= new TALDANEX.Map.Elements.SelectedEventHandler( SelectedObjects_SpecialtyStat );
        }
    }
}
