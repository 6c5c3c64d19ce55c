using System;
using System.ComponentModel;
using System.Windows.Forms;
using DotSpatial.Controls;
using DotSpatial.Data;

namespace LiDARAspect
{
    partial class LiDARAspect
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.spatialToolStrip1 = new DotSpatial.Controls.SpatialToolStrip();
            this.map1 = new DotSpatial.Controls.Map();
            this.legend1 = new DotSpatial.Controls.Legend();
            this.spatialStatusStrip1 = new DotSpatial.Controls.SpatialStatusStrip();
            this.tssCoordinateLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.loadDEMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addOutletToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.creatSyntheticPointsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slopeDelineationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aspectShowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.loadLiDARPointToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addLiDARShpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spatialStatusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // spatialToolStrip1
            // 
            this.spatialToolStrip1.ApplicationManager = null;
            this.spatialToolStrip1.Location = new System.Drawing.Point(0, 24);
            this.spatialToolStrip1.Map = this.map1;
            this.spatialToolStrip1.Name = "spatialToolStrip1";
            this.spatialToolStrip1.Size = new System.Drawing.Size(898, 25);
            this.spatialToolStrip1.TabIndex = 0;
            this.spatialToolStrip1.Text = "spatialToolStrip1";
            // 
            // map1
            // 
            this.map1.AllowDrop = true;
            this.map1.BackColor = System.Drawing.Color.White;
            this.map1.CollectAfterDraw = false;
            this.map1.CollisionDetection = false;
            this.map1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.map1.ExtendBuffer = false;
            this.map1.FunctionMode = DotSpatial.Controls.FunctionMode.None;
            this.map1.IsBusy = false;
            this.map1.Legend = this.legend1;
            this.map1.Location = new System.Drawing.Point(0, 0);
            this.map1.Name = "map1";
            this.map1.ProgressHandler = this.spatialStatusStrip1;
            this.map1.ProjectionModeDefine = DotSpatial.Controls.ActionMode.Prompt;
            this.map1.ProjectionModeReproject = DotSpatial.Controls.ActionMode.Prompt;
            this.map1.RedrawLayersWhileResizing = false;
            this.map1.SelectionEnabled = true;
            this.map1.Size = new System.Drawing.Size(698, 524);
            this.map1.TabIndex = 0;
            // 
            // legend1
            // 
            this.legend1.BackColor = System.Drawing.Color.White;
            this.legend1.ControlRectangle = new System.Drawing.Rectangle(0, 0, 196, 524);
            this.legend1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.legend1.DocumentRectangle = new System.Drawing.Rectangle(0, 0, 187, 428);
            this.legend1.HorizontalScrollEnabled = true;
            this.legend1.Indentation = 30;
            this.legend1.IsInitialized = false;
            this.legend1.Location = new System.Drawing.Point(0, 0);
            this.legend1.MinimumSize = new System.Drawing.Size(5, 5);
            this.legend1.Name = "legend1";
            this.legend1.ProgressHandler = null;
            this.legend1.ResetOnResize = false;
            this.legend1.SelectionFontColor = System.Drawing.Color.Black;
            this.legend1.SelectionHighlight = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(238)))), ((int)(((byte)(252)))));
            this.legend1.Size = new System.Drawing.Size(196, 524);
            this.legend1.TabIndex = 0;
            this.legend1.Text = "legend1";
            this.legend1.VerticalScrollEnabled = true;
            // 
            // spatialStatusStrip1
            // 
            this.spatialStatusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssCoordinateLabel,
            this.toolStripProgressBar1,
            this.toolStripStatusLabel1});
            this.spatialStatusStrip1.Location = new System.Drawing.Point(0, 551);
            this.spatialStatusStrip1.Name = "spatialStatusStrip1";
            this.spatialStatusStrip1.ProgressBar = this.toolStripProgressBar1;
            this.spatialStatusStrip1.ProgressLabel = this.toolStripStatusLabel1;
            this.spatialStatusStrip1.Size = new System.Drawing.Size(898, 22);
            this.spatialStatusStrip1.TabIndex = 1;
            this.spatialStatusStrip1.Text = "spatialStatusStrip1";
            // 
            // tssCoordinateLabel
            // 
            this.tssCoordinateLabel.Name = "tssCoordinateLabel";
            this.tssCoordinateLabel.Size = new System.Drawing.Size(0, 17);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(100, 16);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(0, 17);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 49);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.legend1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.map1);
            this.splitContainer1.Size = new System.Drawing.Size(898, 524);
            this.splitContainer1.SplitterDistance = 196;
            this.splitContainer1.TabIndex = 1;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadDEMToolStripMenuItem,
            this.addOutletToolStripMenuItem,
            this.addLiDARShpToolStripMenuItem,
            this.slopeDelineationToolStripMenuItem,
            this.creatSyntheticPointsToolStripMenuItem,
            this.aspectShowToolStripMenuItem,
            this.loadLiDARPointToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(898, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // loadDEMToolStripMenuItem
            // 
            this.loadDEMToolStripMenuItem.Name = "loadDEMToolStripMenuItem";
            this.loadDEMToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.loadDEMToolStripMenuItem.Text = "Load DEM";
            this.loadDEMToolStripMenuItem.Click += new System.EventHandler(this.loadDEMToolStripMenuItem_Click);
            // 
            // addOutletToolStripMenuItem
            // 
            this.addOutletToolStripMenuItem.Name = "addOutletToolStripMenuItem";
            this.addOutletToolStripMenuItem.Size = new System.Drawing.Size(77, 20);
            this.addOutletToolStripMenuItem.Text = "Add Outlet";
            this.addOutletToolStripMenuItem.Click += new System.EventHandler(this.addOutletToolStripMenuItem_Click);
            // 
            // creatSyntheticPointsToolStripMenuItem
            // 
            this.creatSyntheticPointsToolStripMenuItem.Name = "creatSyntheticPointsToolStripMenuItem";
            this.creatSyntheticPointsToolStripMenuItem.Size = new System.Drawing.Size(135, 20);
            this.creatSyntheticPointsToolStripMenuItem.Text = "Creat Synthetic Points";
            this.creatSyntheticPointsToolStripMenuItem.Click += new System.EventHandler(this.creatSyntheticPointsToolStripMenuItem_Click);
            // 
            // slopeDelineationToolStripMenuItem
            // 
            this.slopeDelineationToolStripMenuItem.Name = "slopeDelineationToolStripMenuItem";
            this.slopeDelineationToolStripMenuItem.Size = new System.Drawing.Size(111, 20);
            this.slopeDelineationToolStripMenuItem.Text = "Slope Delineation";
            this.slopeDelineationToolStripMenuItem.Click += new System.EventHandler(this.slopeDelineationToolStripMenuItem_Click);
            // 
            // aspectShowToolStripMenuItem
            // 
            this.aspectShowToolStripMenuItem.Name = "aspectShowToolStripMenuItem";
            this.aspectShowToolStripMenuItem.Size = new System.Drawing.Size(87, 20);
            this.aspectShowToolStripMenuItem.Text = "Aspect Show";
            this.aspectShowToolStripMenuItem.Click += new System.EventHandler(this.aspectShowToolStripMenuItem_Click);
            // 
            // loadLiDARPointToolStripMenuItem
            // 
            this.loadLiDARPointToolStripMenuItem.Name = "loadLiDARPointToolStripMenuItem";
            this.loadLiDARPointToolStripMenuItem.Size = new System.Drawing.Size(111, 20);
            this.loadLiDARPointToolStripMenuItem.Text = "Load LiDAR Point";
            this.loadLiDARPointToolStripMenuItem.Click += new System.EventHandler(this.loadLiDARPointToolStripMenuItem_Click);
            // 
            // addLiDARShpToolStripMenuItem
            // 
            this.addLiDARShpToolStripMenuItem.Name = "addLiDARShpToolStripMenuItem";
            this.addLiDARShpToolStripMenuItem.Size = new System.Drawing.Size(99, 20);
            this.addLiDARShpToolStripMenuItem.Text = "Add LiDAR Shp";
            this.addLiDARShpToolStripMenuItem.Click += new System.EventHandler(this.addLiDARShpToolStripMenuItem_Click);
            // 
            // LiDARAspect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(898, 573);
            this.Controls.Add(this.spatialStatusStrip1);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.spatialToolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "HydroLiDAR";
            this.Text = "HydroLiDAR";
            this.spatialStatusStrip1.ResumeLayout(false);
            this.spatialStatusStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private SplitContainer splitContainer1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem loadDEMToolStripMenuItem;
        private ToolStripMenuItem addOutletToolStripMenuItem;
        private ToolStripMenuItem creatSyntheticPointsToolStripMenuItem;
        private ToolStripMenuItem slopeDelineationToolStripMenuItem;
        private ToolStripMenuItem aspectShowToolStripMenuItem;
        private SpatialStatusStrip spatialStatusStrip1;
        private ToolStripStatusLabel tssCoordinateLabel;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem loadLiDARPointToolStripMenuItem;
        private ToolStripMenuItem addLiDARShpToolStripMenuItem;
    }
}
