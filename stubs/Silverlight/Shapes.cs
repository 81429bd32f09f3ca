// Stand-in for the Silverlight 1.1 runtime: System.Windows.Shapes, holding plain values. Nothing is drawn.
using System.Windows.Media;

namespace System.Windows.Shapes
{
    public class Rectangle : UIElement
    {
        public Brush Fill { get; set; }
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public double RadiusX { get; set; }
        public double RadiusY { get; set; }
    }
}
