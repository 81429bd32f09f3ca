// Stand-in for the Silverlight 1.1 runtime: System.Windows.Input, holding plain values.
using System;

namespace System.Windows.Input
{
    public delegate void MouseEventHandler(object sender, MouseEventArgs e);

    public class MouseEventArgs : EventArgs
    {
        private Point position;

        public MouseEventArgs(Point position)
        {
            this.position = position;
        }

        /// <summary>
        /// The pointer's position on the page; the page's code always asks with null.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            return position;
        }
    }

    public class Cursor
    {
    }

    public static class Cursors
    {
        public static readonly Cursor Hand = new Cursor();
    }
}
