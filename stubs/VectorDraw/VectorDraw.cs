// Stand-in for VectorDraw Professional, the commercial CAD component that the entities and OPClass
// draw into. It is not the component: it keeps documents, layers, styles and figures as plain
// objects, reads and writes them in an XML format of its own, and renders nothing. It holds only
// the types and members that the project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Xml;
using VectorDraw.Geometry;
using VectorDraw.Professional.Constants;
using VectorDraw.Professional.vdCollections;
using VectorDraw.Professional.vdObjects;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;

namespace VectorDraw.Geometry
{
    public class gPoint
    {
        public double x;
        public double y;
        public double z;

        public gPoint() { }
        public gPoint(double x, double y) { this.x = x; this.y = y; }
        public gPoint(double x, double y, double z) : this(x, y) { this.z = z; }

        /// <summary>The point at distance from this one, angle in radians from +X.</summary>
        public gPoint Polar(double angle, double distance)
        {
            return new gPoint(x + distance * Math.Cos(angle), y + distance * Math.Sin(angle), z);
        }
        public static gPoint operator +(gPoint a, gPoint b) { return new gPoint(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static gPoint operator -(gPoint a, gPoint b) { return new gPoint(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static gPoint MidPoint(gPoint a, gPoint b) { return new gPoint((a.x + b.x) / 2, (a.y + b.y) / 2, (a.z + b.z) / 2); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0:R},{1:R},{2:R}", x, y, z);
        }
        internal static gPoint Parse(string s)
        {
            string[] v = s.Split(',');
            return new gPoint(double.Parse(v[0], CultureInfo.InvariantCulture), double.Parse(v[1], CultureInfo.InvariantCulture), double.Parse(v[2], CultureInfo.InvariantCulture));
        }
    }

    public class gPoints : List<gPoint>
    {
        public void RemoveAll() { Clear(); }
    }
}

namespace VectorDraw.Professional.Constants
{
    public enum VdConstHorJust { VdTextHorMid = 1, VdTextHorCenter = 2, VdTextHorRight = 3 }
    public enum VdConstVerJust { VdTextVerBase = 0, VdTextVerCenter = 2, VdTextVerTop = 3 }
    public enum VdConstDimType { dimAligned = 1 }
    /// <summary>Line weight in hundredths of a millimetre.</summary>
    public enum VdConstLineWeight { }
}

namespace VectorDraw.Professional.vdObjects
{
    public class vdColor
    {
        /// <summary>A colour either follows its layer or, with no type, is SystemColor.</summary>
        public enum ColorType { ByLayer = 1 }

        public vdColor(Color color) { SystemColor = color; }
        public vdColor(ColorType type) { Type = type; }

        public ColorType Type { get; private set; }
        public Color SystemColor { get; private set; }

        /// <summary>Takes a fixed colour given as 0xRRGGBB.</summary>
        public void FromInt32(int rgb)
        {
            Type = 0;
            SystemColor = Color.FromArgb(255, Color.FromArgb(rgb));
        }
        internal int ToInt32() { return SystemColor.ToArgb() & 0xFFFFFF; }
    }

    public class vdHatchProperties
    {
        public vdColor FillColor { get; set; }
        /// <summary>Direction of the hatch lines, radians from +X.</summary>
        public double HatchAngle { get; set; }
    }

    public class vdLayout
    {
        internal vdLayout(vdDocument document) { Entities = new vdEntities(document); }
        public vdEntities Entities { get; private set; }
    }

    public class vdDocument
    {
        long lastHandle;

        public vdDocument() { New(); }

        public vdNamedCollection<vdLayer> Layers { get; private set; }
        public vdNamedCollection<vdLineType> LineTypes { get; private set; }
        public vdTextstyles TextStyles { get; private set; }
        public vdLayout ActionLayout { get; private set; }
        public string SupportPath { get; set; }

        /// <summary>Empties the document: layer "0", the BYLAYER line type, the Standard style.</summary>
        void New()
        {
            lastHandle = 0;
            Layers = new vdNamedCollection<vdLayer>();
            Layers.Add(new vdLayer { Name = "0" });
            LineTypes = new vdNamedCollection<vdLineType>();
            LineTypes.Add(new vdLineType { Name = "BYLAYER" });
            TextStyles = new vdTextstyles();
            TextStyles.Add(new vdTextstyle { Name = "Standard" });
            ActionLayout = new vdLayout(this);
        }

        internal long TakeHandle(long handle)
        {
            if (handle == 0)
                return ++lastHandle;
            lastHandle = Math.Max(lastHandle, handle);
            return handle;
        }

        public vdFigure FindFromHandle(long handle)
        {
            return ActionLayout.Entities.Find(f => f.Handle == handle);
        }

        static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar);
        }

        /// <summary>Replaces this document's contents with those of a file written by SaveAs.</summary>
        public bool Open(string path)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(LocalPath(path));
            New();
            Layers.Clear();
            LineTypes.Clear();
            TextStyles.Clear();
            DeSerializer reader = new DeSerializer(this);
            foreach (XmlElement e in xml.DocumentElement.ChildNodes)
            {
                switch (e.Name)
                {
                    case "linetype":
                        LineTypes.Add(new vdLineType { Name = e.GetAttribute("name") });
                        break;
                    case "layer":
                        vdLayer layer = new vdLayer { Name = e.GetAttribute("name") };
                        layer.PenColor.FromInt32(int.Parse(e.GetAttribute("color"), CultureInfo.InvariantCulture));
                        layer.LineType = LineTypes.FindName(e.GetAttribute("linetype"));
                        layer.LineWeight = (VdConstLineWeight)int.Parse(e.GetAttribute("lineweight"), CultureInfo.InvariantCulture);
                        Layers.Add(layer);
                        break;
                    case "textstyle":
                        TextStyles.Add(new vdTextstyle
                        {
                            Name = e.GetAttribute("name"),
                            FontFile = e.GetAttribute("font"),
                            BigFontFile = e.GetAttribute("bigfont"),
                            Height = double.Parse(e.GetAttribute("height"), CultureInfo.InvariantCulture),
                            WidthFactor = double.Parse(e.GetAttribute("widthfactor"), CultureInfo.InvariantCulture)
                        });
                        break;
                    case "entity":
                        ActionLayout.Entities.AddItem(reader.ReadFigure(e));
                        break;
                }
            }
            return true;
        }

        public bool SaveAs(string path)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(LocalPath(path), settings))
            {
                w.WriteStartElement("vdml");
                foreach (vdLineType t in LineTypes)
                {
                    w.WriteStartElement("linetype");
                    w.WriteAttributeString("name", t.Name);
                    w.WriteEndElement();
                }
                foreach (vdLayer l in Layers)
                {
                    w.WriteStartElement("layer");
                    w.WriteAttributeString("name", l.Name);
                    w.WriteAttributeString("color", l.PenColor.ToInt32().ToString(CultureInfo.InvariantCulture));
                    w.WriteAttributeString("linetype", l.LineType == null ? "" : l.LineType.Name);
                    w.WriteAttributeString("lineweight", ((int)l.LineWeight).ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                foreach (vdTextstyle s in TextStyles)
                {
                    w.WriteStartElement("textstyle");
                    w.WriteAttributeString("name", s.Name);
                    w.WriteAttributeString("font", s.FontFile);
                    w.WriteAttributeString("bigfont", s.BigFontFile);
                    w.WriteAttributeString("height", s.Height.ToString("R", CultureInfo.InvariantCulture));
                    w.WriteAttributeString("widthfactor", s.WidthFactor.ToString("R", CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                Serializer serializer = new Serializer(w);
                foreach (vdFigure f in ActionLayout.Entities)
                {
                    w.WriteStartElement("entity");
                    w.WriteAttributeString("type", f.GetType().FullName + ", " + f.GetType().Assembly.GetName().Name);
                    f.Serialize(serializer);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
            return true;
        }
    }
}

namespace VectorDraw.Professional.vdPrimaries
{
    public class vdPrimary
    {
        public string Name { get; set; }
    }

    public class vdLayer : vdPrimary
    {
        public vdColor PenColor { get; set; } = new vdColor(Color.White);
        public vdLineType LineType { get; set; }
        public VdConstLineWeight LineWeight { get; set; }
    }

    public class vdLineType : vdPrimary { }

    public class vdTextstyle : vdPrimary
    {
        public string FontFile { get; set; } = "";
        public string BigFontFile { get; set; } = "";
        public double Height { get; set; }
        public double WidthFactor { get; set; } = 1;
    }

    /// <summary>
    /// A drawable object. Serialize writes its fields by name; DeSerialize takes one field back and
    /// answers whether it knew it.
    /// </summary>
    public class vdFigure
    {
        public vdLayer Layer { get; set; }
        public vdColor PenColor { get; set; } = new vdColor(vdColor.ColorType.ByLayer);
        public vdLineType LineType { get; set; }
        public vdDocument Document { get; private set; }
        /// <summary>Given when the figure is added to a document; 0 before.</summary>
        public long Handle { get; internal set; }

        public void SetUnRegisterDocument(vdDocument document) { Document = document; }

        /// <summary>The document's layer "0", colour and line type by layer.</summary>
        public void setDocumentDefaults()
        {
            Layer = Document.Layers.FindName("0");
            PenColor = new vdColor(vdColor.ColorType.ByLayer);
            LineType = Document.LineTypes.FindName("BYLAYER");
        }

        /// <summary>Shifts the figure by offset.</summary>
        public virtual void Move(gPoint offset) { }

        /// <summary>
        /// Only Handle and Layer are written; PenColor and LineType are not. After SaveAs and Open,
        /// a figure is back to colour by layer with no line type, while VectorDraw's own files keep
        /// both.
        /// </summary>
        public virtual void Serialize(Serializer serializer)
        {
            serializer.Serialize(Handle, "Handle");
            if (Layer != null)
                serializer.Serialize(Layer.Name, "Layer");
        }

        public virtual bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (fieldname == "Handle")
                Handle = (long)value;
            else if (fieldname == "Layer")
                Layer = deserializer.Document.Layers.FindName((string)value);
            else
                return false;
            return true;
        }
    }
}

namespace VectorDraw.Professional.vdCollections
{
    public class vdNamedCollection<T> : List<T> where T : vdPrimary
    {
        /// <summary>The item of that name, compared without case, or null.</summary>
        public T FindName(string name)
        {
            return Find(item => string.Equals(item.Name, name, StringComparison.OrdinalIgnoreCase));
        }
    }

    public class vdTextstyles : vdNamedCollection<vdTextstyle>
    {
        public vdTextstyle Standard { get { return FindName("Standard"); } }
    }

    public class vdEntities : List<vdFigure>
    {
        readonly vdDocument document;
        internal vdEntities(vdDocument document) { this.document = document; }

        /// <summary>Adds the figure to the document and gives it a handle if it has none.</summary>
        public void AddItem(vdFigure figure)
        {
            if (figure.Document == null)
                figure.SetUnRegisterDocument(document);
            figure.Handle = document.TakeHandle(figure.Handle);
            Add(figure);
        }
    }
}

namespace VectorDraw.Professional.vdFigures
{
    public class vdLine : vdFigure
    {
        public vdLine() { }
        public vdLine(gPoint start, gPoint end) { StartPoint = start; EndPoint = end; }
        public gPoint StartPoint { get; set; } = new gPoint();
        public gPoint EndPoint { get; set; } = new gPoint();

        public override void Move(gPoint offset) { StartPoint += offset; EndPoint += offset; }
        public override void Serialize(Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(StartPoint, "StartPoint");
            serializer.Serialize(EndPoint, "EndPoint");
        }
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "StartPoint")
                StartPoint = (gPoint)value;
            else if (fieldname == "EndPoint")
                EndPoint = (gPoint)value;
            else
                return false;
            return true;
        }
    }

    /// <summary>
    /// vdCircle and vdArc add nothing to Serialize, so a saved file keeps only their handle and
    /// layer. Centre, radius and angles come back as defaults, unlike in VectorDraw.
    /// </summary>
    public class vdCircle : vdFigure
    {
        public gPoint Center { get; set; } = new gPoint();
        public double Radius { get; set; }
        public override void Move(gPoint offset) { Center += offset; }
    }

    /// <summary>Counter-clockwise from StartAngle to EndAngle, radians.</summary>
    public class vdArc : vdCircle
    {
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
    }

    public class vdText : vdFigure
    {
        public string TextString { get; set; } = "";
        public gPoint InsertionPoint { get; set; } = new gPoint();
        public double Height { get; set; }
        public double WidthFactor { get; set; } = 1;
        public double Rotation { get; set; }
        public VdConstHorJust HorJustify { get; set; }
        public VdConstVerJust VerJustify { get; set; }
        public vdTextstyle Style { get; set; }

        public override void Move(gPoint offset) { InsertionPoint += offset; }
        /// <summary>
        /// Rotation, WidthFactor, the justifications and Style are not saved. An opened text has
        /// rotation 0, width factor 1 and no style, whereas VectorDraw keeps them.
        /// </summary>
        public override void Serialize(Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(TextString, "TextString");
            serializer.Serialize(InsertionPoint, "InsertionPoint");
            serializer.Serialize(Height, "Height");
        }
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname == "TextString")
                TextString = (string)value;
            else if (fieldname == "InsertionPoint")
                InsertionPoint = (gPoint)value;
            else if (fieldname == "Height")
                Height = (double)value;
            else
                return false;
            return true;
        }
    }

    /// <summary>
    /// No Serialize override, so vertices, Closed and the hatch are lost on SaveAs and Open, unlike
    /// in VectorDraw.
    /// </summary>
    public class vdPolyline : vdFigure
    {
        public gPoints VertexList { get; private set; } = new gPoints();
        public bool Closed { get; set; }
        /// <summary>Null unless the polyline is filled with a hatch.</summary>
        public vdHatchProperties HatchProperties { get; set; }

        public override void Move(gPoint offset)
        {
            for (int i = 0; i < VertexList.Count; i++)
                VertexList[i] += offset;
        }
    }

    /// <summary>
    /// Measures DefPoint1 to DefPoint2 along Rotation (aligned: along the points), with its line
    /// through LinePosition; shows dimText where it is set.
    /// </summary>
    public class vdDimension : vdFigure
    {
        public gPoint DefPoint1 { get; set; } = new gPoint();
        public gPoint DefPoint2 { get; set; } = new gPoint();
        public gPoint LinePosition { get; set; } = new gPoint();
        public gPoint TextPosition { get; set; } = new gPoint();
        public bool UsingDefaultTextPosition { get; set; } = true;
        public VdConstDimType dimType { get; set; }
        public double Rotation { get; set; }
        public double TextHeight { get; set; } = 2.5;
        public string dimText { get; set; } = "";

        public override void Move(gPoint offset)
        {
            DefPoint1 += offset;
            DefPoint2 += offset;
            LinePosition += offset;
            TextPosition += offset;
        }
        /// <summary>
        /// TextPosition, UsingDefaultTextPosition, dimType and TextHeight are not saved and return
        /// to their defaults on Open, whereas VectorDraw keeps them.
        /// </summary>
        public override void Serialize(Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(DefPoint1, "DefPoint1");
            serializer.Serialize(DefPoint2, "DefPoint2");
            serializer.Serialize(LinePosition, "LinePosition");
            serializer.Serialize(Rotation, "Rotation");
            serializer.Serialize(dimText, "dimText");
        }
        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            switch (fieldname)
            {
                case "DefPoint1": DefPoint1 = (gPoint)value; break;
                case "DefPoint2": DefPoint2 = (gPoint)value; break;
                case "LinePosition": LinePosition = (gPoint)value; break;
                case "Rotation": Rotation = (double)value; break;
                case "dimText": dimText = (string)value; break;
                default: return false;
            }
            return true;
        }
    }
}

namespace VectorDraw.Serialize
{
    /// <summary>Writes one figure's fields, each with its name and type.</summary>
    public class Serializer
    {
        readonly XmlWriter writer;
        internal Serializer(XmlWriter writer) { this.writer = writer; }

        public void Serialize(object value, string fieldname)
        {
            writer.WriteStartElement("field");
            writer.WriteAttributeString("name", fieldname);
            writer.WriteAttributeString("type", value.GetType().FullName);
            writer.WriteString(Convert.ToString(value, CultureInfo.InvariantCulture));
            writer.WriteEndElement();
        }
    }

    /// <summary>Creates a figure from its type name and hands it each field read back.</summary>
    public class DeSerializer
    {
        internal DeSerializer(vdDocument document) { Document = document; }
        public vdDocument Document { get; private set; }

        internal vdFigure ReadFigure(XmlElement entity)
        {
            vdFigure figure = (vdFigure)Activator.CreateInstance(Type.GetType(entity.GetAttribute("type"), true));
            figure.SetUnRegisterDocument(Document);
            foreach (XmlElement field in entity.ChildNodes)
            {
                string text = field.InnerText;
                string type = field.GetAttribute("type");
                object value = type == typeof(gPoint).FullName ? gPoint.Parse(text)
                    : Convert.ChangeType(text, Type.GetType(type, true), CultureInfo.InvariantCulture);
                figure.DeSerialize(this, field.GetAttribute("name"), value);
            }
            return figure;
        }
    }
}

namespace VectorDraw.Professional.Control
{
    /// <summary>A plain control that holds a document; it draws nothing.</summary>
    public class VectorDrawBaseControl : System.Windows.Forms.Control
    {
        public vdDocument ActiveDocument { get; private set; }

        public void EnsureDocument()
        {
            if (ActiveDocument == null)
                ActiveDocument = new vdDocument();
        }
    }
}
