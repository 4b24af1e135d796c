namespace TALDANEX.Plugin.SpecialtyStat
{
    partial class SpecialtyStatUI
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.lstStatData = new System.Windows.Forms.ListView();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.SuspendLayout();
            // 
            // lstStatData
            // 
            this.lstStatData.Alignment = System.Windows.Forms.ListViewAlignment.Default;
            this.lstStatData.GridLines = true;
            this.lstStatData.Location = new System.Drawing.Point( 2, 2 );
            this.lstStatData.Name = "lstStatData";
            this.lstStatData.Size = new System.Drawing.Size( 284, 394 );
            this.lstStatData.TabIndex = 0;
            this.lstStatData.UseCompatibleStateImageBehavior = false;
            this.lstStatData.View = System.Windows.Forms.View.Details;
            // 
            // textBox1
            // 
            this.textBox1.Location = new System.Drawing.Point( 291, 2 );
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size( 271, 187 );
            this.textBox1.TabIndex = 0;
            // 
            // textBox2
            // 
            this.textBox2.Location = new System.Drawing.Point( 291, 195 );
            this.textBox2.Multiline = true;
            this.textBox2.Name = "textBox2";
            this.textBox2.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox2.Size = new System.Drawing.Size( 271, 201 );
            this.textBox2.TabIndex = 0;
            // 
            // groupBox1
            // 
            this.groupBox1.Location = new System.Drawing.Point( -42, -45 );
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size( 331, 535 );
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Location = new System.Drawing.Point( -23, 185 );
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size( 649, 10 );
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            // 
            // SpecialtyStatUI
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 12F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 565, 394 );
            this.Controls.Add( this.lstStatData );
            this.Controls.Add( this.textBox1 );
            this.Controls.Add( this.textBox2 );
            this.Controls.Add( this.groupBox2 );
            this.Controls.Add( this.groupBox1 );
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size( 573, 425 );
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size( 573, 425 );
            this.Name = "SpecialtyStatUI";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "统计结果";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(SpecialtyStatUI_FormClosed);
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion

        #region 窗体组件。
        private System.Windows.Forms.ListView lstStatData;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private string[] well = new string[ 0 ];
        #endregion
    }
}
