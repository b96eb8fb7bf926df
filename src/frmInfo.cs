namespace RebarFactory
{
    using SYRALIO;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;

    public partial class frmInfo : Form
    {
        public frmInfo(Rbf rbf, DrawingPanel dp) { }
        public string BuilderCompany { get; set; }
        public bool Cancel { get; set; }
        public Hashtable CollectedFooting { get; set; }
        public string Company { get; set; }
        public string ContractorCompany { get; set; }
        public string CustomerBranch { get; set; }
        public string CustomerCompany { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string DeliveryPoint { get; set; }
        public SizeF DrawingArea { get; set; }
        public bool DrawingAreaChanged { get; set; }
        public string[] FootingFiles { get; set; }
        public string FootingList { get; set; }
        public float FootingTopLevel { get; set; }
        public string FootingType { get; set; }
        public float GridPitch { get; set; }
        public string JobTitle { get; set; }
        public string Memo { get; set; }
        public DateTime OrderDate { get; set; }
        public string OrderNumber { get; set; }
        public string SettingFile { get; set; }
        public string Staff { get; set; }
    }
}
