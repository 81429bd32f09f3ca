// Stand-in for the Silverlight 1.1 runtime: System.Windows.Controls, holding plain values. No video decoding:
// the plug-in stand-in says when the video opens and how large it is.
using System;
using System.Collections.ObjectModel;

namespace System.Windows.Controls
{
    public class Canvas : UIElement
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();

        private UIElementCollection children;

        public Canvas()
        {
            children = new UIElementCollection(this);
        }

        public UIElementCollection Children
        {
            get { return children; }
        }
    }

    /// <summary>
    /// A canvas's children in drawing order; each child knows the canvas as its parent.
    /// </summary>
    public class UIElementCollection : Collection<UIElement>
    {
        private Canvas owner;

        internal UIElementCollection(Canvas owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
        }
    }

    public class MediaElement : UIElement
    {
        public string Source { get; set; }
        public double NaturalVideoWidth { get; private set; }
        public double NaturalVideoHeight { get; private set; }

        public event EventHandler MediaOpened;

        /// <summary>
        /// Host side: the video opens with the given natural size.
        /// </summary>
        public void Open(double naturalVideoWidth, double naturalVideoHeight)
        {
            NaturalVideoWidth = naturalVideoWidth;
            NaturalVideoHeight = naturalVideoHeight;
            if (MediaOpened != null)
            {
                MediaOpened(this, EventArgs.Empty);
            }
        }
    }
}
