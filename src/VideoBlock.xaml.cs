/*
 * Builds one draggable, rotatable tile that shows a rectangular region of a named MediaElement
 * through a shifted VideoBrush. Above the video sits an overlay with a full-size translucent red
 * move area and a 25-pixel yellow rotate handle in the top-right corner, and the overlay stays
 * invisible until the pointer enters it. A left press on the tile, the move area or the handle
 * calls the owner's callback with the matching ActionType, the tile centre and the pointer
 * position. The owner then drives Translate, Rotate or Scale. The transforms are combined so
 * rotation and scale pivot on the tile centre before translation applies.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace VideoCreatedObjectTest
{
    public class VideoBlock : Canvas
    {
        #region Constants (1) 

        private const double radiansToDegrees = 180 / Math.PI;

        #endregion Constants (1) 

        #region Fields (10) 

        private Canvas allControls;

        private RotateTransform rotateTransform;
        private ScaleTransform scaleTransform;
        private TranslateTransform translateTransform;

        /// <summary>
        /// Owner callback supplied to the constructor; when it is null, presses are ignored.
        /// </summary>
        private SetActivePhoto functionPointer;

        /// <summary>
        /// True while the pointer is over the overlay. ShowControls and HideControls act only when
        /// it agrees with them, so a HideControls call from the owner leaves the overlay shown
        /// while it is hovered.
        /// </summary>
        private bool mouseOver;

        private bool _isActive;
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        #endregion Fields (10) 

        #region Constructors (1) 

        public VideoBlock(string mediaName, int offsetX, int offsetY, int rectWidth, int rectHeight, SetActivePhoto functionPointer)
        {
            allControls = new Canvas();

            rotateTransform = new RotateTransform();
            scaleTransform = new ScaleTransform();
            translateTransform = new TranslateTransform();


            this.Width = rectWidth;
            this.Height = rectHeight;

            this.functionPointer = functionPointer;


            Rectangle video = new Rectangle();


            VideoBrush vb = new VideoBrush();
            TranslateTransform translateVB = new TranslateTransform();
            // Shifting the brush by the negative offset brings the wanted region to the tile's
            // origin. With Stretch.None and top-left alignment, video pixels map one to one, so a
            // tile at offset (320,0) shows video columns from 320 onward, clipped to its own size.
            translateVB.X = -offsetX;
            translateVB.Y = -offsetY;

            vb.SourceName = mediaName;
            vb.Transform = translateVB;

            vb.Stretch = Stretch.None;
            vb.AlignmentX = AlignmentX.Left;
            vb.AlignmentY = AlignmentY.Top;

            video.Width = Width;
            video.Height = Height;
            video.Fill = vb;


            Canvas translateControls = new Canvas();
            Rectangle selectControl;
            Canvas rotateScaleControls = new Canvas();
            Rectangle rotateScaleControl;

            rotateScaleControl = new Rectangle();
            rotateScaleControl.Fill = new SolidColorBrush(Color.FromRgb(255, 255, 0));
            rotateScaleControl.StrokeThickness = 2;
            rotateScaleControl.RadiusY = rotateScaleControl.RadiusX = 2;
            rotateScaleControl.Cursor = Cursors.Hand;
            rotateScaleControl.Stroke = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            rotateScaleControl.Height = rotateScaleControl.Width = 25;
            // Pins the handle to the top-right corner: on a 320-wide tile its left edge sits at
            // 295 and its top at 0.
            rotateScaleControl.SetValue(Canvas.LeftProperty, Width - rotateScaleControl.Width);

            selectControl = new Rectangle();
            selectControl.Fill = new SolidColorBrush(Color.FromArgb(120, 255, 0, 0));
            selectControl.Stroke = new SolidColorBrush(Color.FromRgb(0, 0, 0));
            selectControl.StrokeThickness = 2;
            selectControl.Cursor = Cursors.Hand;
            allControls.Width = selectControl.Width = Width;
            allControls.Height = selectControl.Height = Height;
            // Rotation and scale pivot on the tile centre, for example (160,120) on a 320×240
            // tile.
            scaleTransform.CenterX = rotateTransform.CenterX = Width / 2;
            scaleTransform.CenterY = rotateTransform.CenterY = Height / 2;

            // Opacity 0 hides the overlay but leaves it in hit testing, so MouseEnter can still
            // fire and reveal it.
            allControls.Opacity = 0;

            this.MouseLeftButtonDown += new MouseEventHandler(root_MouseLeftButtonDown);
            allControls.MouseEnter += new MouseEventHandler(allControls_MouseEnter);
            allControls.MouseLeave += new EventHandler(allControls_MouseLeave);
            translateControls.MouseLeftButtonDown += new MouseEventHandler(translateControls_MouseLeftButtonDown);
            rotateScaleControls.MouseLeftButtonDown += new MouseEventHandler(rotateScaleControls_MouseLeftButtonDown);

            // Order matters: rotation and scale apply first about the centre, then translation, so
            // Translate moves along screen axes whatever the angle.
            TransformGroup transformGroup = new TransformGroup();
            transformGroup.Children.Add(rotateTransform);
            transformGroup.Children.Add(scaleTransform);
            transformGroup.Children.Add(translateTransform);


            allControls.Children.Add(translateControls);
            // The handle canvas is added after the move area, so it draws above it and receives
            // presses in the corner they share.
            allControls.Children.Add(rotateScaleControls);
            translateControls.Children.Add(selectControl);
            rotateScaleControls.Children.Add(rotateScaleControl);
            this.RenderTransform = transformGroup;

            Children.Add(video);
            Children.Add(allControls);
        }

        #endregion Constructors (1) 

        #region Delegates and Events (3) 

        // Delegates (1) 

        public delegate void SetActivePhoto(VideoBlock videoBlock, ActionType actionType, Point photoCenter, Point lastPosition);
        // Static Methods (1) 

        public static double GetAngle(Point p1, Point p2)
        {
            // Angle in degrees of the vector from p2 to p1, in Atan2's range of -180 to 180: p1
            // (0,1) and p2 (0,0) give 90.
            return Math.Atan2(p1.Y - p2.Y, p1.X - p2.X) * radiansToDegrees;
        }
        // Event Handlers (3) 

        private void allControls_MouseEnter(object sender, MouseEventArgs e)
        {
            mouseOver = true;
            ShowControls();
        }

        
        private void allControls_MouseLeave(object sender, EventArgs e)
        {

            mouseOver = false;
            HideControls();
        }

        private void root_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            // A press anywhere on the tile reports Selecting, for which the owner's move handler
            // applies no transform.
            HandleMouseLeftButtonDown(ActionType.Selecting, e);
        }

        private void translateControls_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            HandleMouseLeftButtonDown(ActionType.Moving, e);
        }

        private void rotateScaleControls_MouseLeftButtonDown(object sender, MouseEventArgs e)
        {
            HandleMouseLeftButtonDown(ActionType.RotatingScaling, e);
        }
        #endregion Delegates and Events (3) 

        #region Enumerations (1) 

        public enum ActionType
        {
            Selecting,
            Moving,
            RotatingScaling
        }

        #endregion Enumerations (1) 

        #region Methods (7) 

        // Public Methods (6) 

        private void HandleMouseLeftButtonDown(ActionType actionType, MouseEventArgs e)
        {
            if (functionPointer != null)
            {
                // Rotation and scale about the centre keep the centre where translation puts it.
                // With no Canvas offset set on the tile, the centre in the parent is the
                // translation plus half the size: a 320×240 tile translated by (50,30) reports
                // (210,150). The pointer position is in root coordinates.
                functionPointer(this, actionType, new Point(translateTransform.X + rotateTransform.CenterX, translateTransform.Y + rotateTransform.CenterY), e.GetPosition(null));
            }
        }

        public void ShowControls()
        {
            if (mouseOver == true)
            {
                // At 0.4 the overlay is translucent, so the video stays visible beneath it.
                allControls.Opacity = 0.4;
            }
        }

        public void Translate(double deltaX, double deltaY)
        {
            // Deltas accumulate, so a drag made of many small moves sums to the total offset.
            translateTransform.X += deltaX;
            translateTransform.Y += deltaY;
        }

        public void Rotate(double deltaAngle)
        {
            // The angle accumulates without wrapping: 350 plus 20 stays 370, which draws the same
            // as 10.
            rotateTransform.Angle += deltaAngle;
        }

        public void Scale(double deltaScale)
        {
            // Scaling compounds: two calls with 1.1 give 1.21. A factor of 0 collapses the tile,
            // and no later factor can restore it.
            scaleTransform.ScaleX *= deltaScale;
            scaleTransform.ScaleY *= deltaScale;
        }

        public void HideControls()
        {
            if (mouseOver == false)
            {
                allControls.Opacity = 0;
            }
        }

        public void Page_Loaded(object o, EventArgs e)
        {
            InitializeComponent();
        }

        // Private Methods (1) 

        #region InitializeComponent

        private void InitializeComponent()
        {
        }

        #endregion InitializeComponent

        #endregion Methods (7) 
    }
}
