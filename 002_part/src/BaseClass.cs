using System;
using System.Collections.Generic;
using VectorDraw.Geometry;
using VectorDraw.Professional.vdPrimaries;
using VectorDraw.Serialize;

namespace 自定义实体
{
    /// <summary>
    /// Base of the drawing entities. CreateAllfigure builds the entity's figures around (0, 0);
    /// Update places them at Origin, where the entity's Figures show them.
    /// </summary>
    public class BaseClass : vdFigure
    {
        /// <summary>
        /// Layer names: thin lines, outlines, dimensions, weld marks and text. The templates and
        /// layers.cfg use the same names.
        /// </summary>
        protected string layer0 = "细实线";
        protected string layer1 = "粗实线";
        protected string layer2 = "标注";
        protected string layer5 = "焊缝";
        protected string layerText = "文字";

        gPoint origin = new gPoint();
        List<vdFigure> figures = new List<vdFigure>();

        public gPoint Origin
        {
            get { return origin; }
            set { origin = value; }
        }

        public List<vdFigure> Figures
        {
            get { return figures; }
        }

        protected virtual void CreateAllfigure()
        {
            figures.Clear();
        }

        protected void AddFigure(vdFigure figure)
        {
            figures.Add(figure);
        }

        protected void AddFigures(List<vdFigure> list)
        {
            figures.AddRange(list);
        }

        /// <summary>
        /// Rebuilds the figures at Origin. Without a document there are no layers or styles to
        /// draw with, and nothing is done.
        /// </summary>
        public void Update()
        {
            if (Document == null)
                return;
            CreateAllfigure();
            foreach (vdFigure figure in figures)
                figure.Move(origin);
        }

        public override void Serialize(Serializer serializer)
        {
            base.Serialize(serializer);
            serializer.Serialize(origin, "Origin");
        }

        public override bool DeSerialize(DeSerializer deserializer, string fieldname, object value)
        {
            if (base.DeSerialize(deserializer, fieldname, value))
                return true;
            if (fieldname != "Origin")
                return false;
            origin = (gPoint)value;
            return true;
        }
    }
}
