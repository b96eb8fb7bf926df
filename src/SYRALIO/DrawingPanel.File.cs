/*
 * Writes a DrawingPanel to XML and reads it back. Save builds one element tree from the view
 * fields, the JobInfo bag and each object collection, with the formatters F, P, S, ColorText and
 * FontText turning values into invariant text. Load walks the same element names and reverses them
 * through GetF, ToPoint, ToSize, GetColor and ToFont, each falling back to a default when an
 * attribute is missing or empty. Element and ReadBase carry the attributes every object shares,
 * and Bag and ReadBag carry key, type and value items. SaveZip and LoadZip pass dp.xml through a
 * file on disk, so an attribute name or text form changed on one side must be changed on the
 * other.
 */
namespace SYRALIO
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Xml.Linq;

    /// <summary>
    /// File format of the drawing panel (dp.xml inside a .rbf, the *.Footing.xml section files,
    /// the panels of a print layout). Plain UTF-8 XML, numbers in the invariant culture:
    /// <code>
    /// &lt;DrawingPanel Version="1"&gt;
    ///   &lt;View X Y XGrid YGrid XPitch YPitch XMax YMax MinusXGrid MinusYGrid
    ///         ImageOrigin="x,y" ImageSize="w,h" ImageDensity /&gt;
    ///   &lt;JobInfo&gt;&lt;Item Key="PartsType" Type="System.String" Value="立上り" /&gt;...&lt;/JobInfo&gt;
    ///   &lt;BaseLines&gt;&lt;Line .../&gt;&lt;/BaseLines&gt;
    ///   &lt;Lines&gt;&lt;Line Start="x,y" End="x,y" Thickness ExtLeftLength ExtRightLength StartFill EndFill
    ///         LeftTopShape RightBottomShape LeftTopSize="w,h" RightBottomSize LeftTopColor
    ///         RightBottomColor LeftTopWidth RightBottomWidth .../&gt;&lt;/Lines&gt;
    ///   &lt;Points&gt;&lt;Point Point="x,y" Shape Size="w,h" IsFill .../&gt;&lt;/Points&gt;
    ///   &lt;Strings&gt;&lt;String Text LeftTop="x,y" Angle Font="name,size,style,unit" .../&gt;&lt;/Strings&gt;
    ///   &lt;Rectangles&gt;&lt;Rectangle Location="x,y" Size="w,h" ShowCrossLine CrossColor CrossWidth CrossStyle .../&gt;
    ///   &lt;Polygons&gt;&lt;Polygon Points="x,y x,y ..." IsFill FillColor .../&gt;
    ///   &lt;Polylines&gt;&lt;Polyline Points="x,y x,y ..." .../&gt;
    ///   &lt;Arcs&gt;&lt;Arc Center="x,y" Radius StartAngle EndAngle .../&gt;
    ///   &lt;Dimensions&gt;&lt;Dimension Point1 Point2 Text Layout TextLocation StartSize EndSize Font .../&gt;
    ///   &lt;Tables&gt;&lt;Table Location HasHeader Font HeaderFont SpaceW NofDivide ColWidth="w w ..."
    ///         TextAlign="MiddleLeft ..." ...&gt;&lt;Row&gt;&lt;Cell&gt;text&lt;/Cell&gt;...&lt;/Row&gt;...
    ///         &lt;Merge Range="row1,row2,col1,col2" Text TextAlign /&gt;&lt;/Table&gt;
    /// &lt;/DrawingPanel&gt;
    /// </code>
    /// Every object element ("..." above) also carries Name, Layer, Tag, Color (a colour name
    /// or #AARRGGBB), Width, Style (DashStyle), Visible, Locked, Enabled and an optional
    /// &lt;Info&gt; of Item elements like JobInfo. A table's first Row holds the header captions when
    /// HasHeader is true. Missing attributes keep the object's defaults.
    /// </summary>
    public partial class DrawingPanel
    {
        /// <summary>
        /// Every number is written and parsed with this culture, so a file saved where the decimal
        /// separator is a comma still reads back, and the commas that separate coordinates never
        /// clash with decimals.
        /// </summary>
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        #region 保存
        /// <summary>Writes the drawing, its job data and its view settings to an XML file.</summary>
        public void Save(string fileName)
        {
            // The View element holds the panel's X, Y, grid, pitch and maximum fields and the
            // background image placement; Load applies them only when flag2 is false. Sections
            // with no objects are still written, as empty elements.
            XElement root = new XElement("DrawingPanel", new XAttribute("Version", "1"),
                new XElement("View",
                    new XAttribute("X", F(m_X)), new XAttribute("Y", F(m_Y)),
                    new XAttribute("XGrid", m_XGrid), new XAttribute("YGrid", m_YGrid),
                    new XAttribute("XPitch", F(m_XPitch)), new XAttribute("YPitch", F(m_YPitch)),
                    new XAttribute("XMax", F(m_XMax)), new XAttribute("YMax", F(m_YMax)),
                    new XAttribute("MinusXGrid", MinusXGrid), new XAttribute("MinusYGrid", MinusYGrid),
                    new XAttribute("ImageOrigin", P(ImageOrigin)), new XAttribute("ImageSize", ImageSize.Width + "," + ImageSize.Height),
                    new XAttribute("ImageDensity", F(ImageDensity))),
                Bag("JobInfo", JobInfo),
                new XElement("BaseLines", BaseLines.Select(o => LineElement(o))),
                new XElement("Lines", Lines.Select(o => LineElement(o))),
                new XElement("Points", Points.Select(o => Element("Point", o,
                    A("Point", P(o.Point)), A("Shape", o.Shape), A("Size", S(o.Size)), A("IsFill", o.IsFill)))),
                new XElement("Strings", Strings.Select(o => Element("String", o,
                    A("Text", o.Text), A("LeftTop", P(o.LeftTop)), A("Angle", F(o.Angle)), A("Font", FontText(o.Font))))),
                new XElement("Rectangles", Rectangles.Select(o => Element("Rectangle", o,
                    A("Location", P(o.Location)), A("Size", S(o.Size)), A("ShowCrossLine", o.ShowCrossLine),
                    A("CrossColor", ColorText(o.CrossColor)), A("CrossWidth", F(o.CrossWidth)), A("CrossStyle", o.CrossStyle)))),
                new XElement("Polygons", Polygons.Select(o => Element("Polygon", o,
                    A("Points", PointsText(o.Points)), A("IsFill", o.IsFill), A("FillColor", ColorText(o.FillColor))))),
                new XElement("Polylines", Polylines.Select(o => Element("Polyline", o, A("Points", PointsText(o.Points))))),
                new XElement("Arcs", Arcs.Select(o => Element("Arc", o,
                    A("Center", P(o.Center)), A("Radius", F(o.Radius)), A("StartAngle", F(o.StartAngle)), A("EndAngle", F(o.EndAngle))))),
                new XElement("Dimensions", Dimensions.Cast<DimensionObject>().Select(o => Element("Dimension", o,
                    A("Point1", P(o.Point1)), A("Point2", P(o.Point2)), A("Text", o.Text), A("Layout", o.Layout),
                    A("TextLocation", o.TextLocation), A("StartSize", F(o.StartSize)), A("EndSize", F(o.EndSize)), A("Font", FontText(o.Font))))),
                new XElement("Tables", Tables.Select(o => TableElement(o))));
            // GetFullPath gives a bare file name the current directory as its folder, and the
            // folder is created on demand so saving into a new folder does not throw.
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            new XDocument(new XDeclaration("1.0", "utf-8", null), root).Save(fileName);
        }

        /// <summary>Saves the drawing as the entry dp.xml of a zip file (a .rbf).</summary>
        public void SaveZip(string fileName)
        {
            // The XML goes to a temporary file with a GUID name first, because the zip copies its
            // entry from a file; the GUID keeps two saves from sharing a temporary name.
            string tmp = Path.Combine(Path.GetTempPath(), "dp_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                Save(tmp);
                // ZipArchiveMode.Create needs a new file, so an existing archive is deleted, but
                // only after Save has succeeded, so a failed save leaves the old archive in place.
                if (File.Exists(fileName)) File.Delete(fileName);
                // The archive holds the single entry dp.xml, the name LoadZip falls back to;
                // disposing the archive completes the zip file.
                using (ZipArchive zip = ZipFile.Open(fileName, ZipArchiveMode.Create)) zip.CreateEntryFromFile(tmp, "dp.xml");
            }
            finally
            {
                // The temporary file is removed whether or not zipping succeeded.
                if (File.Exists(tmp)) File.Delete(tmp);
            }
        }

        /// <summary>
        /// BaseLines and Lines share this element shape, so both read back through ReadLine; the
        /// line attributes follow the shared ones added by Element.
        /// </summary>
        private static XElement LineElement(LineObject o)
        {
            return Element("Line", o, A("Start", P(o.Start)), A("End", P(o.End)), A("Thickness", F(o.Thickness)),
                A("ExtLeftLength", o.ExtLeftLength), A("ExtRightLength", o.ExtRightLength), A("StartFill", o.StartFill), A("EndFill", o.EndFill),
                A("LeftTopShape", o.LeftTopShape), A("RightBottomShape", o.RightBottomShape), A("LeftTopSize", S(o.LeftTopSize)),
                A("RightBottomSize", S(o.RightBottomSize)), A("LeftTopColor", ColorText(o.LeftTopColor)), A("RightBottomColor", ColorText(o.RightBottomColor)),
                A("LeftTopWidth", F(o.LeftTopWidth)), A("RightBottomWidth", F(o.RightBottomWidth)));
        }

        private static XElement TableElement(TableObject o)
        {
            // ColWidth and TextAlign become space-separated lists; ContentAlignment names hold no
            // spaces, and ReadTable splits on spaces to fill them back.
            XElement e = Element("Table", o, A("Location", P(o.Location)), A("HasHeader", o.HasHeader), A("Font", FontText(o.Font)),
                A("HeaderFont", FontText(o.HeaderFont)), A("SpaceW", o.SpaceW), A("NofDivide", o.NofDivide),
                A("ColWidth", string.Join(" ", o.ColWidth.Select(w => F(w)))), A("TextAlign", string.Join(" ", o.TextAlign.Select(t => t.ToString()))));
            // Without a header the captions still go first, so the columns can be rebuilt.
            if (!o.HasHeader) e.Add(new XElement("Row", Enumerable.Range(0, o.NofCol).Select(j => new XElement("Cell", "C" + j.ToString(Inv)))));
            // Every Row is written with NofCol cells; ReadTable takes the column count from the
            // first Row and cuts longer rows to it.
            for (int i = 0; i < o.NofRow; i++) e.Add(new XElement("Row", Enumerable.Range(0, o.NofCol).Select(j => new XElement("Cell", o.GetText(i, j)))));
            // Each merge stores its range as row1,row2,col1,col2, the order ReadTable passes back
            // to the MergeCell constructor.
            foreach (MergeCell m in o.MergeCells)
                e.Add(new XElement("Merge", A("Range", m.Row1 + "," + m.Row2 + "," + m.Col1 + "," + m.Col2), A("Text", m.Text), A("TextAlign", m.TextAlign)));
            return e;
        }

        private static XElement Element(string name, ObjectBase o, params XAttribute[] attributes)
        {
            // Shared attributes come first and type-specific ones after, so all object kinds start
            // alike and ReadBase reads them by name whatever the order.
            XElement e = new XElement(name, A("Name", o.Name), A("Layer", o.Layer), A("Tag", o.Tag), A("Color", ColorText(o.Color)),
                A("Width", F(o.Width)), A("Style", o.Style), A("Visible", o.Visible), A("Locked", o.Locked), A("Enabled", o.Enabled));
            e.Add(attributes);
            // Info is written only when it has items; ReadBag reads a missing Info as nothing to
            // add.
            if (o.Info.Count > 0) e.Add(Bag("Info", o.Info));
            return e;
        }

        /// <summary>
        /// Writes each Hashtable entry as Key, Type and Value text so ToValue can rebuild a value
        /// of the same type; an entry whose value is null is dropped, so that key is absent after
        /// loading.
        /// </summary>
        private static XElement Bag(string name, Hashtable bag)
        {
            XElement e = new XElement(name);
            foreach (DictionaryEntry kv in bag)
            {
                if (kv.Value == null) continue;
                Type t = kv.Value.GetType();
                // IConvertible values such as numbers, strings, bools and enums go through Convert
                // with the invariant culture, enums becoming their names; others such as Color or
                // Size use their TypeConverter's invariant string, which ToValue reverses.
                string value = kv.Value is IConvertible ? Convert.ToString(kv.Value, Inv) : TypeDescriptor.GetConverter(t).ConvertToInvariantString(kv.Value);
                // Only the type's FullName is stored, which Type.GetType resolves just for core
                // library types and those of the calling assembly; ToValue therefore also looks in
                // System.Drawing's assembly.
                e.Add(new XElement("Item", A("Key", kv.Key.ToString()), A("Type", t.FullName), A("Value", value)));
            }
            return e;
        }

        private static XAttribute A(string name, object value)
        {
            // Booleans are written in lower case, which bool.Parse in GetB accepts.
            if (value is bool) return new XAttribute(name, (bool)value ? "true" : "false");
            // A null value becomes an empty attribute instead of an exception, and the Get helpers
            // read an empty attribute as missing and use their default.
            return new XAttribute(name, Convert.ToString(value, Inv) ?? string.Empty);
        }

        private static string F(float v)
        {
            // The round-trip format R writes enough digits for float.Parse to return the identical
            // float, e.g. 0.1f is written as 0.1 and parses back to the same bits.
            return v.ToString("R", Inv);
        }

        private static string P(PointF p)
        {
            // Coordinates are joined by a comma, which ToPoint splits on; this only works because
            // F never writes a comma as the decimal mark.
            return F(p.X) + "," + F(p.Y);
        }

        private static string S(SizeF s)
        {
            return F(s.Width) + "," + F(s.Height);
        }

        private static string PointsText(PointF[] points)
        {
            // Points are separated by spaces and coordinates by commas, e.g. (0,0) and (10,5)
            // become "0,0 10,5"; an empty array gives an empty string.
            return string.Join(" ", points.Select(p => P(p)));
        }

        private static string ColorText(Color c)
        {
            // Known colours keep their name, which Color.FromName reads back; any other colour
            // becomes #AARRGGBB from ToArgb, e.g. ARGB 128,255,0,0 is written as #80FF0000.
            return c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8");
        }

        private static string FontText(Font f)
        {
            if (f == null) return string.Empty;
            // Style and unit are stored as integers, e.g. a 9 pt bold Arial is "Arial,9,1,3"; a
            // null font gives an empty string, which ToFont turns back into null.
            return f.Name + "," + F(f.Size) + "," + ((int)f.Style).ToString(Inv) + "," + ((int)f.Unit).ToString(Inv);
        }
        #endregion

        #region 読込
        /// <summary>
        /// Reads a drawing written by Save. flag1 adds the objects to the ones already there
        /// (otherwise the drawing and its job data are replaced); flag2 keeps the view settings
        /// of the panel instead of those in the file.
        /// </summary>
        public void Load(string fileName, bool flag1, bool flag2)
        {
            // The whole file is parsed before anything in the panel changes, so a file that is not
            // well-formed XML leaves the current drawing as it was.
            XElement root = XDocument.Load(fileName).Root;
            // Without flag1 the panel is cleared first; with it the objects read below are
            // appended to the existing collections and the file's JobInfo items are passed to Set
            // on the existing bag.
            if (!flag1) New();
            XElement view = root.Element("View");
            if (view != null && !flag2)
            {
                // X and Y fall back to 0 and the rest to the panel's current values, so a View
                // lacking some attributes still loads.
                m_X = GetF(view, "X", 0f);
                m_Y = GetF(view, "Y", 0f);
                // Integer fields are read as floats and truncated by the cast, e.g. "12" and
                // "12.7" both give 12.
                m_XGrid = (int)GetF(view, "XGrid", m_XGrid);
                m_YGrid = (int)GetF(view, "YGrid", m_YGrid);
                m_XPitch = GetF(view, "XPitch", m_XPitch);
                m_YPitch = GetF(view, "YPitch", m_YPitch);
                m_XMax = GetF(view, "XMax", m_XMax);
                m_YMax = GetF(view, "YMax", m_YMax);
                MinusXGrid = (int)GetF(view, "MinusXGrid", MinusXGrid);
                MinusYGrid = (int)GetF(view, "MinusYGrid", MinusYGrid);
                ImageOrigin = ToPoint((string)view.Attribute("ImageOrigin"), ImageOrigin);
                SizeF isz = ToSize((string)view.Attribute("ImageSize"), ImageSize);
                // ImageSize is an integer Size, so the parsed SizeF is truncated, e.g. "800.9,600"
                // gives 800 by 600.
                ImageSize = new Size((int)isz.Width, (int)isz.Height);
                ImageDensity = GetF(view, "ImageDensity", ImageDensity);
            }
            ReadBag(root.Element("JobInfo"), JobInfo);
            // Children yields nothing for a missing section, so a file without, for instance, Arcs
            // simply adds no arcs.
            foreach (XElement e in Children(root, "BaseLines")) BaseLines.Add(ReadLine(e));
            foreach (XElement e in Children(root, "Lines")) Lines.Add(ReadLine(e));
            foreach (XElement e in Children(root, "Points"))
            {
                // Each object is built with neutral values (empty name, black, width 1, a Circle
                // shape when none is saved), which ReadBase then overwrites from the shared
                // attributes.
                PointObject o = new PointObject(ToPoint((string)e.Attribute("Point"), PointF.Empty), string.Empty, GetEnum(e, "Shape", PointShapeEnum.Circle), ToSize((string)e.Attribute("Size"), SizeF.Empty), Color.Black, 1f);
                o.IsFill = GetB(e, "IsFill", o.IsFill);
                Points.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Strings"))
            {
                // A Font attribute that is empty or has fewer than four fields gives a null font.
                StringObject o = new StringObject((string)e.Attribute("Text"), ToPoint((string)e.Attribute("LeftTop"), PointF.Empty), GetF(e, "Angle", 0f), ToFont((string)e.Attribute("Font")), Color.Black);
                Strings.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Rectangles"))
            {
                // The cross-line settings missing from the file keep the RectangleObject's own
                // defaults.
                RectangleObject o = new RectangleObject(ToPoint((string)e.Attribute("Location"), PointF.Empty), ToSize((string)e.Attribute("Size"), SizeF.Empty));
                o.ShowCrossLine = GetB(e, "ShowCrossLine", o.ShowCrossLine);
                o.CrossColor = GetColor(e, "CrossColor", o.CrossColor);
                o.CrossWidth = GetF(e, "CrossWidth", o.CrossWidth);
                o.CrossStyle = GetEnum(e, "CrossStyle", o.CrossStyle);
                Rectangles.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Polygons"))
            {
                PolygonObject o = new PolygonObject(ToPoints((string)e.Attribute("Points")));
                o.IsFill = GetB(e, "IsFill", o.IsFill);
                o.FillColor = GetColor(e, "FillColor", o.FillColor);
                Polygons.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Polylines")) Polylines.Add(ReadBase(e, new PolylineObject(ToPoints((string)e.Attribute("Points")))));
            foreach (XElement e in Children(root, "Arcs"))
            {
                // The arc's end points are computed from Center, Radius and the angles in the
                // constructor; no end points are stored in the file.
                ArcObject o = new ArcObject(ToPoint((string)e.Attribute("Center"), PointF.Empty), GetF(e, "Radius", 0f), GetF(e, "StartAngle", 0f), GetF(e, "EndAngle", 0f), string.Empty, Color.Black, 1f, DashStyle.Solid, string.Empty);
                Arcs.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Dimensions"))
            {
                // A missing Text attribute gives null, which the DimensionObject constructor turns
                // into an empty string; Layout defaults to Horizontal.
                DimensionObject o = new DimensionObject(ToPoint((string)e.Attribute("Point1"), PointF.Empty), ToPoint((string)e.Attribute("Point2"), PointF.Empty), (string)e.Attribute("Text"),
                    GetEnum(e, "Layout", DimLayoutEnum.Horizontal), GetEnum(e, "TextLocation", DimTextLocationEnum.AutoPosition), GetF(e, "StartSize", 0f), GetF(e, "EndSize", 0f));
                o.Font = ToFont((string)e.Attribute("Font"));
                Dimensions.Add(ReadBase(e, o));
            }
            foreach (XElement e in Children(root, "Tables")) Tables.Add(ReadTable(e));
            // UpdateRatio is called only when the file's view settings were applied.
            if (!flag2) UpdateRatio();
            // Changed is cleared after every object has been added, then Invalidate asks for a
            // repaint of the loaded drawing.
            Changed = false;
            Invalidate();
        }

        /// <summary>Takes dp.xml out of a zip file (a .rbf) to entryName and loads it.</summary>
        public void LoadZip(string zipFile, string entryName)
        {
            // entryName is the path the entry is extracted to, so its folder is created first.
            string folder = Path.GetDirectoryName(Path.GetFullPath(entryName));
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
            using (ZipArchive zip = ZipFile.OpenRead(zipFile))
            {
                // The entry is sought first under entryName's file name, e.g. a.xml for a path
                // ending in a.xml, and then under dp.xml, the name SaveZip writes.
                ZipArchiveEntry entry = zip.GetEntry(Path.GetFileName(entryName)) ?? zip.GetEntry("dp.xml");
                if (entry == null) throw new FileNotFoundException("dp.xml", zipFile);
                // Overwrite is on, so an earlier extracted copy is replaced; the extracted file
                // stays on disk after loading.
                entry.ExtractToFile(entryName, true);
            }
            Load(entryName, false, false);
        }

        /// <summary>
        /// Returns the child elements of a section, or an empty sequence when the section is
        /// missing, so Load needs no null checks.
        /// </summary>
        private static IEnumerable Children(XElement root, string name)
        {
            XElement e = root.Element(name);
            return e == null ? Enumerable.Empty<XElement>() : e.Elements();
        }

        private static LineObject ReadLine(XElement e)
        {
            // Start and End default to the origin when missing; every other line attribute keeps
            // the LineObject's own default.
            LineObject o = new LineObject(ToPoint((string)e.Attribute("Start"), PointF.Empty), ToPoint((string)e.Attribute("End"), PointF.Empty));
            o.Thickness = GetF(e, "Thickness", o.Thickness);
            o.ExtLeftLength = (int)GetF(e, "ExtLeftLength", o.ExtLeftLength);
            o.ExtRightLength = (int)GetF(e, "ExtRightLength", o.ExtRightLength);
            o.StartFill = GetB(e, "StartFill", o.StartFill);
            o.EndFill = GetB(e, "EndFill", o.EndFill);
            o.LeftTopShape = GetEnum(e, "LeftTopShape", o.LeftTopShape);
            o.RightBottomShape = GetEnum(e, "RightBottomShape", o.RightBottomShape);
            o.LeftTopSize = ToSize((string)e.Attribute("LeftTopSize"), o.LeftTopSize);
            o.RightBottomSize = ToSize((string)e.Attribute("RightBottomSize"), o.RightBottomSize);
            o.LeftTopColor = GetColor(e, "LeftTopColor", o.LeftTopColor);
            o.RightBottomColor = GetColor(e, "RightBottomColor", o.RightBottomColor);
            o.LeftTopWidth = GetF(e, "LeftTopWidth", o.LeftTopWidth);
            o.RightBottomWidth = GetF(e, "RightBottomWidth", o.RightBottomWidth);
            return ReadBase(e, o);
        }

        /// <summary>
        /// Rebuilds a DataTable with string columns named C0, C1 and so on, captioned from the
        /// first Row, and turns the remaining rows into data; e.g. three Row elements of two cells
        /// give two columns and two data rows.
        /// </summary>
        private static TableObject ReadTable(XElement e)
        {
            XElement[] rows = e.Elements("Row").ToArray();
            // HasHeader defaults to true and reaches the TableObject as its third argument, 1 for
            // a header and 0 without one.
            bool header = GetB(e, "HasHeader", true);
            DataTable dt = new DataTable();
            string[] captions = rows.Length > 0 ? rows[0].Elements("Cell").Select(c => c.Value).ToArray() : new string[0];
            for (int j = 0; j < captions.Length; j++) dt.Columns.Add(new DataColumn("C" + j.ToString(Inv), typeof(string)) { Caption = captions[j] });
            // Cells beyond the caption count are dropped; a shorter row leaves its remaining
            // columns at their default.
            for (int i = 1; i < rows.Length; i++) dt.Rows.Add(rows[i].Elements("Cell").Select(c => (object)c.Value).Take(captions.Length).ToArray());
            TableObject o = new TableObject(dt, ToPoint((string)e.Attribute("Location"), PointF.Empty), header ? 1 : 0);
            // ToFont returns null for an empty or short Font attribute, and the TableObject's own
            // font is kept then.
            o.Font = ToFont((string)e.Attribute("Font")) ?? o.Font;
            o.HeaderFont = ToFont((string)e.Attribute("HeaderFont")) ?? o.HeaderFont;
            o.SpaceW = (int)GetF(e, "SpaceW", o.SpaceW);
            o.NofDivide = (int)GetF(e, "NofDivide", o.NofDivide);
            string[] widths = Split((string)e.Attribute("ColWidth"), ' ');
            // Widths and alignments are copied only up to the shorter of the saved list and the
            // table's arrays, so a mismatch neither throws nor resizes them.
            for (int j = 0; j < Math.Min(widths.Length, o.ColWidth.Length); j++) o.ColWidth[j] = float.Parse(widths[j], Inv);
            string[] aligns = Split((string)e.Attribute("TextAlign"), ' ');
            for (int j = 0; j < Math.Min(aligns.Length, o.TextAlign.Length); j++) o.TextAlign[j] = (ContentAlignment)Enum.Parse(typeof(ContentAlignment), aligns[j]);
            foreach (XElement m in e.Elements("Merge"))
            {
                // Range must hold integers, in the order row1,row2,col1,col2 that TableElement
                // writes, and the array goes to MergeCell unchanged.
                int[] range = Split((string)m.Attribute("Range"), ',').Select(v => int.Parse(v, Inv)).ToArray();
                MergeCell mc = new MergeCell(range);
                mc.Text = (string)m.Attribute("Text");
                mc.TextAlign = GetEnum(m, "TextAlign", mc.TextAlign);
                o.MergeCells.Add(mc);
            }
            // SetSize is called once every value read from the file is in place.
            o.SetSize(false);
            return ReadBase(e, o);
        }

        /// <summary>
        /// Applies the shared attributes and returns the same object typed as T, so Load can
        /// create, fill and add in one expression; Name, Layer and Tag become null when absent,
        /// while the other shared values keep the object's current value.
        /// </summary>
        private static T ReadBase<T>(XElement e, T o) where T : ObjectBase
        {
            o.Name = (string)e.Attribute("Name");
            o.Layer = (string)e.Attribute("Layer");
            o.Tag = (string)e.Attribute("Tag");
            o.Color = GetColor(e, "Color", o.Color);
            o.Width = GetF(e, "Width", o.Width);
            o.Style = GetEnum(e, "Style", o.Style);
            o.Visible = GetB(e, "Visible", o.Visible);
            o.Locked = GetB(e, "Locked", o.Locked);
            o.Enabled = GetB(e, "Enabled", o.Enabled);
            ReadBag(e.Element("Info"), o.Info);
            return o;
        }

        private static void ReadBag(XElement e, HashtableEx bag)
        {
            // A missing Info or JobInfo element adds nothing.
            if (e == null) return;
            foreach (XElement item in e.Elements("Item"))
            {
                string key = (string)item.Attribute("Key"), value = (string)item.Attribute("Value") ?? string.Empty;
                // Items without a Key are skipped; a missing Value is read as an empty string.
                if (key == null) continue;
                bag.Set(key, ToValue(value, (string)item.Attribute("Type")));
            }
        }

        // A saved value back in its own type; an unknown type stays a string.
        private static object ToValue(string value, string typeName)
        {
            // A type found neither by Type.GetType nor in System.Drawing's assembly, or a missing
            // Type, makes the value load as a string.
            Type t = typeName == null ? null : Type.GetType(typeName) ?? typeof(Color).Assembly.GetType(typeName);
            if (t == null || t == typeof(string)) return value;
            // Enums are parsed by name, matching what Bag writes; they are checked before
            // IConvertible because Convert.ChangeType cannot turn a name into an enum.
            if (t.IsEnum) return Enum.Parse(t, value);
            if (typeof(IConvertible).IsAssignableFrom(t)) return Convert.ChangeType(value, t, Inv);
            TypeConverter c = TypeDescriptor.GetConverter(t);
            // A type whose converter cannot read strings keeps the raw text.
            return c.CanConvertFrom(typeof(string)) ? c.ConvertFromInvariantString(value) : value;
        }

        private static string[] Split(string s, char separator)
        {
            // Empty fields are removed, so doubled separators or a trailing space give no empty
            // parts; null or empty input gives an empty array.
            return string.IsNullOrEmpty(s) ? new string[0] : s.Split(new char[] { separator }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static float GetF(XElement e, string name, float def)
        {
            string s = (string)e.Attribute(name);
            // Only a missing or empty attribute uses def; text that is not a number makes
            // float.Parse throw.
            return string.IsNullOrEmpty(s) ? def : float.Parse(s, Inv);
        }

        private static bool GetB(XElement e, string name, bool def)
        {
            string s = (string)e.Attribute(name);
            // Only a missing or empty attribute uses def; any text other than true or false, in
            // any letter case, makes bool.Parse throw.
            return string.IsNullOrEmpty(s) ? def : bool.Parse(s);
        }

        private static T GetEnum<T>(XElement e, string name, T def) where T : struct
        {
            string s = (string)e.Attribute(name);
            // Enum.Parse matches the member name case-sensitively, and an unknown name throws.
            return string.IsNullOrEmpty(s) ? def : (T)Enum.Parse(typeof(T), s);
        }

        private static Color GetColor(XElement e, string name, Color def)
        {
            string s = (string)e.Attribute(name);
            if (string.IsNullOrEmpty(s)) return def;
            // The hex text is parsed as a signed int, so a colour with alpha 0x80 or more comes
            // back negative, which FromArgb expects, e.g. #FFFF0000 gives -65536, opaque red.
            if (s[0] == '#') return Color.FromArgb(int.Parse(s.Substring(1), NumberStyles.HexNumber, Inv));
            // Any other text is taken as a colour name; Color.FromName does not throw on an
            // unknown name.
            return Color.FromName(s);
        }

        private static PointF ToPoint(string s, PointF def)
        {
            string[] v = Split(s, ',');
            // Anything but exactly two fields gives def, e.g. "3" or "1,2,3".
            return v.Length == 2 ? new PointF(float.Parse(v[0], Inv), float.Parse(v[1], Inv)) : def;
        }

        private static SizeF ToSize(string s, SizeF def)
        {
            string[] v = Split(s, ',');
            return v.Length == 2 ? new SizeF(float.Parse(v[0], Inv), float.Parse(v[1], Inv)) : def;
        }

        private static PointF[] ToPoints(string s)
        {
            // Each space-separated pair becomes a point, and a pair without exactly two fields
            // becomes (0,0) rather than being skipped.
            return Split(s, ' ').Select(p => ToPoint(p, PointF.Empty)).ToArray();
        }

        // "name,size,style,unit"; the name may hold commas, so the numbers are taken from the end.
        private static Font ToFont(string s)
        {
            if (string.IsNullOrEmpty(s)) return null;
            string[] v = s.Split(',');
            if (v.Length < 4) return null;
            // Everything before the last three fields is the name, e.g. "A,B,9,0,3" gives the name
            // "A,B" at 9 pt.
            string name = string.Join(",", v.Take(v.Length - 3));
            // Style and unit are cast straight from their saved integers, as FontText wrote them.
            return new Font(name, float.Parse(v[v.Length - 3], Inv), (FontStyle)int.Parse(v[v.Length - 2], Inv), (GraphicsUnit)int.Parse(v[v.Length - 1], Inv));
        }
        #endregion
    }
}
