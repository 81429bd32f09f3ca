// Stand-in for the Silverlight 1.1 runtime: System.Windows.Media, holding plain values. Nothing is drawn.
using System.Collections.Generic;

namespace System.Windows.Media
{
    public struct Color
    {
        public byte A { get; set; }
        public byte R { get; set; }
        public byte G { get; set; }
        public byte B { get; set; }

        public static Color FromArgb(byte a, byte r, byte g, byte b)
        {
            Color color = new Color();
            color.A = a;
            color.R = r;
            color.G = g;
            color.B = b;
            return color;
        }

        public static Color FromRgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }
    }

    public class Brush
    {
    }

    public class SolidColorBrush : Brush
    {
        public SolidColorBrush(Color color)
        {
            Color = color;
        }

        public Color Color { get; set; }
    }

    public enum Stretch
    {
        /// <summary>
        /// This has only None, whereas Silverlight's Stretch also has Fill, Uniform and
        /// UniformToFill.
        /// </summary>
        None
    }

    public enum AlignmentX
    {
        Left
    }

    public enum AlignmentY
    {
        Top
    }

    /// <summary>
    /// Paints with the video of the MediaElement named SourceName.
    /// </summary>
    public class VideoBrush : Brush
    {
        public string SourceName { get; set; }
        public Transform Transform { get; set; }
        public Stretch Stretch { get; set; }
        public AlignmentX AlignmentX { get; set; }
        public AlignmentY AlignmentY { get; set; }
    }

    public class Transform
    {
    }

    public class RotateTransform : Transform
    {
        public double Angle { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class ScaleTransform : Transform
    {
        public ScaleTransform()
        {
            ScaleX = ScaleY = 1;
        }

        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
        public double CenterX { get; set; }
        public double CenterY { get; set; }
    }

    public class TranslateTransform : Transform
    {
        public double X { get; set; }
        public double Y { get; set; }
    }

    /// <summary>
    /// Applies its children in order.
    /// </summary>
    public class TransformGroup : Transform
    {
        private List<Transform> children = new List<Transform>();

        /// <summary>
        /// This is a plain List in the stub, not Silverlight's TransformCollection, and nothing
        /// here combines the transforms.
        /// </summary>
        public List<Transform> Children
        {
            get { return children; }
        }
    }
}
