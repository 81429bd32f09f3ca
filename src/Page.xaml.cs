/*
 * Cuts the playing video into a 2×2 grid of VideoBlock tiles once the media opens, then scatters
 * and tilts them at random over the browser area so the user can drag or spin one tile at a time.
 * A tile reports a press through the SetActivePhoto callback. That call records the active tile,
 * the kind of action, the tile centre and the pointer position. The mouse-move handler then
 * applies deltas from those values until the button is released or the pointer leaves. The page
 * also follows the browser size through BrowserHost.Resize.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Interop;

namespace VideoCreatedObjectTest
{
    public class Page : Canvas
    {
        #region Fields (3) 

        MediaElement media;
        /// <summary>
        /// Guards prepVideoObjects so the tiles are built only on the first MediaOpened and a
        /// repeat event adds no duplicates.
        /// </summary>
        private bool _photosLoaded=false;

        /// <summary>
        /// The tile being dragged or rotated, null when no press is in progress; set only by
        /// SetActivePhoto and cleared on button-up or leave.
        /// </summary>
        private VideoBlock activeVideoBlock;

        private VideoBlock pendingVideoBlock;

        #endregion Fields (3) 

        #region Functions (14) 

        public void Page_Loaded(object o, EventArgs e)
        {
            // Required to initialize variables
            InitializeComponent();

            // Now we want to be informed when the page/app has been resized
            BrowserHost.Resize += new EventHandler(BrowserHost_Resize);

        }

        #region Page_MouseMove

        private void Page_MouseMove(object sender, MouseEventArgs e)
        {
            if (activeVideoBlock != null)
            {
                // Taken relative to the root, the same space as the press position stored in
                // currentLastPosition, so their differences are plain screen deltas.
                Point position = e.GetPosition(null);
                switch (currentActionType)
                {
                    case VideoBlock.ActionType.Moving:
                        activeVideoBlock.Translate(position.X - currentLastPosition.X, position.Y - currentLastPosition.Y);
                        break;
                    case VideoBlock.ActionType.RotatingScaling:
                        double radiansToDegrees=180.0/Math.PI;
                        // The turn is the change in the pointer's angle about the tile centre:
                        // with the centre at (100,100), a last point of (200,100) gives 0°, a new
                        // point of (100,200) gives 90°, so the tile turns +90°. Atan2 wraps at
                        // ±180°, so crossing that line yields a delta near ±360°, which draws the
                        // same.
                        double angleToCenterOld = Math.Atan2(currentLastPosition.Y - currentVideoCenter.Y, currentLastPosition.X - currentVideoCenter.X) * radiansToDegrees;
                        double angleToCenterNew = Math.Atan2(position.Y - currentVideoCenter.Y, position.X - currentVideoCenter.X) * radiansToDegrees;
                        activeVideoBlock.Rotate(angleToCenterNew - angleToCenterOld);
                        break;
                }

                // Updated on every move, even for Selecting, so each delta is measured from the
                // previous event, not from the press.
                currentLastPosition = position;
            }
            
        }

        #endregion Page_MouseMove

        #region Page_MouseLeftButtonUpOrLeave

        private void Page_MouseLeftButtonUpOrLeave(object sender, EventArgs e)
        {
            if (activeVideoBlock != null)
            {
                // HideControls leaves the overlay shown if the pointer is still over it.
                activeVideoBlock.HideControls();
                activeVideoBlock.IsActive = false;
                activeVideoBlock = null;

            }
        }

        #endregion Page_MouseLeftButtonUpOrLeave

        private void media_MediaOpened(object sender, EventArgs e)
        {
            prepVideoObjects();
        }

        void prepVideoObjects()
        {
            if (_photosLoaded==false)
            {

            int countX = 2;
            int countY = 2;
            // Integer division: a 640×480 video gives 320×240 tiles at offsets (0,0), (0,240),
            // (320,0) and (320,240), and an odd dimension drops its last pixel.
            int rectWidth = (int)media.NaturalVideoWidth / countX;
            int rectHeight = (int)media.NaturalVideoHeight / countY;
            // One Random is shared by all four tiles, so their placements come from a single
            // sequence.
            Random random = new Random();

            for (int i = 0; i < countX; i++)
            {
                for (int j = 0; j < countY; j++)
                {

                    // Each tile paints the region of the named MediaElement that starts at its
                    // offset, and calls SetActivePhoto when pressed.
                    VideoBlock videoBlock = new VideoBlock(media.Name, i * rectWidth, j * rectHeight, rectWidth, rectHeight, SetActivePhoto);
                    shuffle(videoBlock, random);
                    Children.Add(videoBlock);
                }
            }

            _photosLoaded = true;
            }
        }

        /// <summary>
        /// The offset is drawn below the free space so the unrotated box starts inside the host: a
        /// host 800 wide and a tile 320 wide give Next(480), an x from 0 to 479. Next(-180,180)
        /// then gives whole degrees from -180 to 179.
        /// </summary>
        void shuffle(VideoBlock vb, Random random)
        {
            // Random.Next needs a non-negative bound, so an axis with no room for the tile places
            // it at 0.
            vb.Translate(random.Next(Math.Max(0, (int)(BrowserHost.ActualWidth - vb.Width))), random.Next(Math.Max(0, (int)(BrowserHost.ActualHeight - vb.Height))));
            vb.Rotate(random.Next(-180, 180));
        }

        private void BrowserHost_Resize(object sender, EventArgs e)
        {
            // Resize the page to the size of the browser area
            this.Width = BrowserHost.ActualWidth;
            this.Height = BrowserHost.ActualHeight;

        }

        #region Fields

        private Point currentLastPosition;
        /// <summary>
        /// Tile centre captured at press time; rotation turns the tile about it.
        /// </summary>
        private Point currentVideoCenter;
        private VideoBlock.ActionType currentActionType;

        #endregion Fields

        #region SetActivePhoto

        private void SetActivePhoto(VideoBlock videoBlock, VideoBlock.ActionType actionType, Point videoCenter, Point lastPosition)
        {
            // Only a report that arrives while no tile is active is taken. Later ones are ignored
            // until release clears activeVideoBlock, so one press drives one tile and one action.
            if (activeVideoBlock == null)
            {
                activeVideoBlock = videoBlock;
                currentActionType = actionType;
                currentVideoCenter = videoCenter;
                currentLastPosition = lastPosition;

                activeVideoBlock.IsActive = true;
                // Removing and re-adding puts the tile last in Children, so it draws above its
                // siblings.
                Children.Remove(activeVideoBlock);
                Children.Add(activeVideoBlock);
            }


        }

        #endregion SetActivePhoto

        #region InitializeComponent

        private void InitializeComponent()
        {
            media = FindName("media") as MediaElement;
        }

        #endregion InitializeComponent

        #endregion Functions (14) 
    }
}
