// Stand-in for the Silverlight 1.1 runtime: System.Windows, holding plain values. No drawing or hit testing;
// events are raised when the plug-in stand-in asks, as the runtime would raise them.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        private Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

        /// <summary>
        /// Stored values are never read back and change no layout. In Silverlight, setting an
        /// attached property such as Canvas.Left moves the element.
        /// </summary>
        public void SetValue(DependencyProperty property, object value)
        {
            values[property] = value;
        }
    }

    public class UIElement : DependencyObject
    {
        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public double Opacity { get; set; }
        public Cursor Cursor { get; set; }
        public Transform RenderTransform { get; set; }
        public Canvas Parent { get; internal set; }

        public event MouseEventHandler MouseLeftButtonDown;
        public event MouseEventHandler MouseLeftButtonUp;
        public event MouseEventHandler MouseMove;
        public event MouseEventHandler MouseEnter;
        public event EventHandler MouseLeave;
        public event EventHandler Loaded;

        public UIElement()
        {
            Opacity = 1;
        }

        /// <summary>
        /// Searches this element and the elements below it for the given Name.
        /// </summary>
        public object FindName(string name)
        {
            if (Name == name)
            {
                return this;
            }
            Canvas canvas = this as Canvas;
            if (canvas != null)
            {
                foreach (UIElement child in canvas.Children)
                {
                    object found = child.FindName(name);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        #region Host side

        // Button and move events bubble from this element through its parents; enter, leave and
        // Loaded go to this element alone.

        public void RaiseMouseLeftButtonDown(Point position)
        {
            Bubble(delegate(UIElement element) { return element.MouseLeftButtonDown; }, position);
        }

        public void RaiseMouseLeftButtonUp(Point position)
        {
            Bubble(delegate(UIElement element) { return element.MouseLeftButtonUp; }, position);
        }

        public void RaiseMouseMove(Point position)
        {
            Bubble(delegate(UIElement element) { return element.MouseMove; }, position);
        }

        public void RaiseMouseEnter(Point position)
        {
            if (MouseEnter != null)
            {
                MouseEnter(this, new MouseEventArgs(position));
            }
        }

        public void RaiseMouseLeave()
        {
            if (MouseLeave != null)
            {
                MouseLeave(this, EventArgs.Empty);
            }
        }

        public void RaiseLoaded()
        {
            if (Loaded != null)
            {
                Loaded(this, EventArgs.Empty);
            }
        }

        private void Bubble(Func<UIElement, MouseEventHandler> handlerOf, Point position)
        {
            MouseEventArgs e = new MouseEventArgs(position);
            // The stub does no hit testing: the event starts at whichever element the caller picks
            // and runs every handler up to the root.
            for (UIElement element = this; element != null; element = element.Parent)
            {
                MouseEventHandler handler = handlerOf(element);
                if (handler != null)
                {
                    handler(element, e);
                }
            }
        }

        #endregion Host side
    }
}
