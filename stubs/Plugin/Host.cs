// Stand-in for the browser plug-in that hosts a Silverlight 1.1 page, which these machines lack. It loads
// Page.xaml, creates the class that x:Class names and the elements below it, sets their attribute values,
// wires each event attribute to the page's method of that name and raises Loaded. Then it carries out typed
// commands for what the browser and the user do, and prints what the screen would show.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml.Linq;
using VideoCreatedObjectTest;

namespace Plugin
{
    public class Host
    {
        private static readonly XNamespace x = "http://schemas.microsoft.com/winfx/2006/xaml";

        private TextWriter output;
        private Point pointer;

        public Host(string xamlPath, TextWriter output)
        {
            this.output = output;
            XElement xaml = XElement.Load(xamlPath);
            // x:Class is "Namespace.Class;assembly=Folder/Assembly.dll".
            string[] xClass = xaml.Attribute(x + "Class").Value.Split(new string[] { ";assembly=" }, StringSplitOptions.None);
            Assembly assembly = Assembly.Load(Path.GetFileNameWithoutExtension(xClass[1]));
            Page = (Canvas)Activator.CreateInstance(assembly.GetType(xClass[0], true));
            Tiles = new List<VideoBlock>();
            Build(Page, xaml);
            // Only the root gets Loaded here, whereas Silverlight raises Loaded on every element
            // of the tree.
            Page.RaiseLoaded();
        }

        public Canvas Page { get; private set; }

        /// <summary>
        /// The page's tiles by number, in the order the page made them.
        /// </summary>
        public List<VideoBlock> Tiles { get; private set; }

        public static void Main()
        {
            Host host = new Host(System.IO.Path.Combine(AppContext.BaseDirectory, "Page.xaml"), Console.Out);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                host.Execute(line);
            }
        }

        private void Build(UIElement element, XElement xaml)
        {
            foreach (XAttribute attribute in xaml.Attributes())
            {
                if (attribute.IsNamespaceDeclaration || attribute.Name == x + "Class")
                {
                    continue;
                }
                string name = attribute.Name == x + "Name" ? "Name" : attribute.Name.LocalName;
                EventInfo eventInfo = element.GetType().GetEvent(name);
                if (eventInfo != null)
                {
                    MethodInfo method = Page.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                    eventInfo.AddEventHandler(element, Delegate.CreateDelegate(eventInfo.EventHandlerType, Page, method));
                }
                else
                {
                    PropertyInfo property = element.GetType().GetProperty(name);
                    // Values go only through Convert.ChangeType, and a dotted attached name such
                    // as Canvas.Left finds no property here. The plug-in's XAML parser uses type
                    // converters and sets attached properties.
                    property.SetValue(element, Convert.ChangeType(attribute.Value, property.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            foreach (XElement childXaml in xaml.Elements())
            {
                // Element types are looked up by name only among the stub runtime's own types. The
                // plug-in's parser maps other XML namespaces to other assemblies.
                Type type = typeof(UIElement).Assembly.GetTypes().First(t => t.Name == childXaml.Name.LocalName);
                UIElement child = (UIElement)Activator.CreateInstance(type);
                Build(child, childXaml);
                ((Canvas)element).Children.Add(child);
            }
        }

        /// <summary>
        /// Carries out one command; an exception prints as one error line, as a plug-in reports a script error.
        /// </summary>
        public void Execute(string line)
        {
            string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                switch (words.Length == 0 ? "" : words[0])
                {
                    case "":
                        break;
                    case "browser":
                        BrowserHost.SetSize(Number(words[1]), Number(words[2]));
                        break;
                    case "open":
                        ((MediaElement)Page.FindName("media")).Open(Number(words[1]), Number(words[2]));
                        break;
                    case "enter":
                        Controls(words[1]).RaiseMouseEnter(pointer);
                        break;
                    case "leave":
                        Controls(words[1]).RaiseMouseLeave();
                        break;
                    case "press":
                        // The tile's controls hold the body overlay first and the corner handle second.
                        pointer = new Point(Number(words[3]), Number(words[4]));
                        Canvas part = (Canvas)Controls(words[1]).Children[Array.IndexOf(new string[] { "move", "rotate" }, words[2])];
                        part.Children[0].RaiseMouseLeftButtonDown(pointer);
                        break;
                    case "move":
                        pointer = new Point(Number(words[1]), Number(words[2]));
                        Page.RaiseMouseMove(pointer);
                        break;
                    case "release":
                        pointer = new Point(Number(words[1]), Number(words[2]));
                        Page.RaiseMouseLeftButtonUp(pointer);
                        break;
                    case "out":
                        Page.RaiseMouseLeave();
                        break;
                    case "show":
                        Show();
                        break;
                    default:
                        throw new ArgumentException("unknown command " + words[0]);
                }
            }
            catch (Exception e)
            {
                output.WriteLine("error: " + e.Message);
            }
            foreach (VideoBlock tile in Page.Children.OfType<VideoBlock>())
            {
                if (!Tiles.Contains(tile))
                {
                    Tiles.Add(tile);
                }
            }
        }

        private static double Number(string word)
        {
            return double.Parse(word, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The canvas that holds tile number's body overlay and corner handle.
        /// </summary>
        private Canvas Controls(string number)
        {
            return (Canvas)Tiles[int.Parse(number)].Children[1];
        }

        private void Show()
        {
            output.WriteLine(string.Format(CultureInfo.InvariantCulture, "page {0}x{1}", Page.Width, Page.Height));
            foreach (VideoBlock tile in Page.Children.OfType<VideoBlock>())
            {
                List<Transform> transforms = ((TransformGroup)tile.RenderTransform).Children;
                TranslateTransform video = (TranslateTransform)((VideoBrush)((Rectangle)tile.Children[0]).Fill).Transform;
                TranslateTransform position = (TranslateTransform)transforms[2];
                output.WriteLine(string.Format(CultureInfo.InvariantCulture,
                    "tile {0} video {1},{2} {3}x{4} at {5:0.##},{6:0.##} angle {7:0.##} scale {8:0.##} controls {9} active {10}",
                    Tiles.IndexOf(tile), -video.X, -video.Y, tile.Width, tile.Height, position.X, position.Y,
                    ((RotateTransform)transforms[0]).Angle, ((ScaleTransform)transforms[1]).ScaleX, tile.Children[1].Opacity, tile.IsActive));
            }
        }
    }
}
