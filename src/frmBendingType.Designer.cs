using SYRALIO;
using System.Drawing;

namespace RebarFactory
{
    partial class frmBendingType
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBendingType));
            dp = new DrawingPanel();
            ((System.ComponentModel.ISupportInitialize)dp).BeginInit();
            SuspendLayout();
            // 
            // dp
            // 
            dp.AddGridLine = true;
            dp.AllowMove = false;
            dp.AllowObjectMove = false;
            dp.AllowResize = false;
            dp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            dp.AreaZoom = false;
            dp.BottomMargin = 170;
            dp.CheckApplicationName = false;
            dp.DashDotDotPattern = null;
            dp.DashDotPattern = null;
            dp.DashPattern = null;
            dp.DeformLine = 0f;
            dp.DeformLineLayers = null;
            dp.DeformPoint = 0f;
            dp.DeformPointLayers = null;
            dp.DotPattern = null;
            dp.DrawingMode = DrawingModeEnum.Browse;
            dp.DrawingRatio = 0f;
            dp.DrawingScale = 0f;
            dp.GridLineColor = Color.White;
            dp.GridLineStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            dp.GridLineVisible = false;
            dp.GridLineWidth = 1f;
            dp.GridShadowColor = Color.DarkGray;
            dp.HighSpeedSnap = true;
            dp.ImageData = null;
            dp.ImageDensity = 1f;
            dp.ImageOrigin = (System.Drawing.PointF)resources.GetObject("dp.ImageOrigin");
            dp.ImageSize = new System.Drawing.Size(0, 0);
            dp.ImageVisible = true;
            dp.IsImageLast = false;
            dp.IsMoving = false;
            dp.IsResizing = false;
            dp.IsSnapFree = false;
            dp.LastDrawArcLayers = null;
            dp.LastDrawBaseLineLayers = null;
            dp.LastDrawCircleLayers = null;
            dp.LastDrawDimensionLayers = null;
            dp.LastDrawLineLayers = null;
            dp.LastDrawPointLayers = null;
            dp.LastDrawPolygonLayers = null;
            dp.LastDrawPolylineLayers = null;
            dp.LastDrawRectangleLayers = null;
            dp.LastDrawStringLayers = null;
            dp.LastDrawTableLayers = null;
            dp.LeftMargin = 95;
            dp.LicenseKey = "";
            dp.Location = new System.Drawing.Point(5, 5);
            dp.MarkerColor = Color.Black;
            dp.MarkerFill = true;
            dp.MarkerRect = new System.Drawing.Rectangle[]
    {
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0),
        new System.Drawing.Rectangle(0, 0, 0, 0)
    };
            dp.MarkerShape = PointShapeEnum.Rectangle;
            dp.MarkerSize = new System.Drawing.Size(10, 10);
            dp.MarkerStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            dp.MarkerWidth = 1f;
            dp.MaxUndo = 100;
            dp.MaxVertex = 100;
            dp.MinusXGrid = 0;
            dp.MinusYGrid = 0;
            dp.Mode = ModeEnum.Select;
            dp.Name = "dp";
            dp.Object = "";
            dp.OfflineCode = "";
            dp.OffsetX = 0f;
            dp.OffsetY = 0f;
            dp.Origin = new System.Drawing.Point(95, 20);
            dp.Ratio = 0.38f;
            dp.RedoFileName = "";
            dp.Redraw = true;
            dp.RightAngleOnly = false;
            dp.RightMargin = 0;
            dp.SelectMode = SelectModeEnum.Unset;
            dp.SerialCode = "";
            dp.ShowCenterMarker = false;
            dp.ShowConerMarker = false;
            dp.ShowMidMarker = false;
            dp.Size = new System.Drawing.Size(190, 190);
            dp.SnapCrossPoint = false;
            dp.SnapDimensionEnd = false;
            dp.SnapGuideRectangleVertex = false;
            dp.SnapLineEnd = false;
            dp.SnapMode = SnapModeEnum.Grid;
            dp.SnapPointObject = false;
            dp.SnapPolygonSideCrossPoint = false;
            dp.SnapPolygonVertex = false;
            dp.SnapRectangleVertex = false;
            dp.StretchPointSize = new System.Drawing.SizeF(50f, 50f);
            dp.StretchRect = null;
            dp.TabIndex = 18;
            dp.TableTemp = null;
            dp.TabStop = false;
            dp.TextRatio = 0.75f;
            dp.TopMargin = 0;
            dp.TrimR = 500f;
            dp.UndoFileName = "";
            dp.UseRightClick = false;
            dp.X = 0f;
            dp.XGrid = 5;
            dp.XMax = 250f;
            dp.XPitch = 50f;
            dp.Y = 0f;
            dp.YGrid = 1;
            dp.YMax = 50f;
            dp.YPitch = 50f;
            dp.ZoomingRatio = 1f;
            // 
            // frmBendingType
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new System.Drawing.Size(199, 201);
            Controls.Add(dp);
            Font = new System.Drawing.Font("ＭＳ ゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 128);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmBendingType";
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Load += frmBendingType_Load;
            ((System.ComponentModel.ISupportInitialize)dp).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DrawingPanel dp;
    }
}
