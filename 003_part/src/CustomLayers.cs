using System.Globalization;

namespace 数据结构
{
    /// <summary>
    /// One line of layers.cfg: name,colour,line type,line weight, read from the field at index
    /// first on. The colour is 0xRRGGBB as a decimal number, the weight in hundredths of a mm.
    /// </summary>
    public class CustomLayers
    {
        public CustomLayers(string line, int first)
        {
            string[] f = line.Split(',');
            Name = f[first].Trim();
            Color = int.Parse(f[first + 1], CultureInfo.InvariantCulture);
            LineType = f[first + 2].Trim();
            LineWeight = int.Parse(f[first + 3], CultureInfo.InvariantCulture);
        }
        public string Name { get; private set; }
        public int Color { get; private set; }
        public string LineType { get; private set; }
        public int LineWeight { get; private set; }
    }

    /// <summary>
    /// One line of fontstyles.cfg: name,TrueType or shape font,big font,height,width factor.
    /// </summary>
    public class CustomFontStyle
    {
        public CustomFontStyle(string line)
        {
            string[] f = line.Split(',');
            Name = f[0].Trim();
            TTFFont = f[1].Trim();
            BigFont = f[2].Trim();
            Height = double.Parse(f[3], CultureInfo.InvariantCulture);
            WidthFactor = double.Parse(f[4], CultureInfo.InvariantCulture);
        }
        public string Name { get; private set; }
        public string TTFFont { get; private set; }
        public string BigFont { get; private set; }
        public double Height { get; private set; }
        public double WidthFactor { get; private set; }
    }
}
