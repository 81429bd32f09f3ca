using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using Plugin;
using VideoCreatedObjectTest;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The jobs through Page.xaml as the plug-in stand-in loads it. BrowserHost is shared, so these run in turn.
    /// </summary>
    public class PageTests
    {
        /// <summary>
        /// xUnit creates a new PageTests for each test, so each test starts from a freshly loaded
        /// page with no tiles. Error lines from Execute go to TextWriter.Null, so only the asserts
        /// report failures.
        /// </summary>
        private Host host = new Host(System.IO.Path.Combine(AppContext.BaseDirectory, "Page.xaml"), TextWriter.Null);

        /// <summary>
        /// Host.Execute catches each exception, so a failing command does not stop the commands
        /// after it.
        /// </summary>
        private void Run(params string[] commands)
        {
            foreach (string command in commands)
            {
                host.Execute(command);
            }
        }

        /// <summary>
        /// Slot 2 is the translation that places the tile on the page. Angle reads slot 0, the
        /// rotation.
        /// </summary>
        private static TranslateTransform Position(VideoBlock tile)
        {
            return (TranslateTransform)((TransformGroup)tile.RenderTransform).Children[2];
        }

        private static double Angle(VideoBlock tile)
        {
            return ((RotateTransform)((TransformGroup)tile.RenderTransform).Children[0]).Angle;
        }

        [Fact]
        public void Start_LoadsPageFromXClassThatTakesTheBrowserArea()
        {
            Assert.IsType<Page>(host.Page);
            // SetSize raises BrowserHost.Resize, and the page is expected to take the 800x600 area
            // as its own size.
            Run("browser 800 600");
            Assert.Equal(800, host.Page.Width);
            Assert.Equal(600, host.Page.Height);
        }

        [Fact]
        public void VideoOpens_BuildsFourQuarterTilesInsideTheAreaOnce()
        {
            // The second open raises MediaOpened again, and the test expects four tiles, not
            // eight.
            Run("browser 800 600", "open 640 480", "open 640 480");
            Assert.Equal(4, host.Page.Children.OfType<VideoBlock>().Count());
            // A VideoBrush shifted by -X,-Y shows the video from X,Y onward, so negating the shift
            // gives each tile's source offset.
            var offsets = host.Tiles.Select(tile => (TranslateTransform)((VideoBrush)((Rectangle)tile.Children[0]).Fill).Transform)
                .Select(shift => new Point(-shift.X, -shift.Y));
            // A 640x480 video cut into quarters gives 320x240 pieces, listed column by column in
            // the order the page made them.
            Assert.Equal(new[] { new Point(0, 0), new Point(0, 240), new Point(320, 0), new Point(320, 240) }, offsets);
            foreach (VideoBlock tile in host.Tiles)
            {
                Assert.Equal(320, tile.Width);
                Assert.Equal(240, tile.Height);
                // Each tile must fit inside the area: 800-320=480 and 600-240=360.
                Assert.InRange(Position(tile).X, 0, 480);
                Assert.InRange(Position(tile).Y, 0, 360);
                Assert.InRange(Angle(tile), -180, 180);
            }
        }

        [Fact]
        public void BrowserAreaSmallerThanATile_StillBuildsFourTilesAtZero()
        {
            // 300 is less than the tile width of 320, so no X keeps a tile inside the area, and
            // position 0 is expected.
            Run("browser 300 200", "open 640 480");
            Assert.Equal(4, host.Tiles.Count);
            Assert.All(host.Tiles, tile => Assert.Equal(0, Position(tile).X));
            Assert.All(host.Tiles, tile => Assert.Equal(0, Position(tile).Y));
        }

        [Fact]
        public void Hover_ShowsControlsWhileOverThem()
        {
            Run("browser 800 600", "open 640 480", "enter 2");
            // Children[1] is the controls canvas: hovering sets its opacity to 0.4 and leaving
            // sets it to 0.
            Assert.Equal(0.4, host.Tiles[2].Children[1].Opacity);
            Run("leave 2");
            Assert.Equal(0, host.Tiles[2].Children[1].Opacity);
        }

        [Fact]
        public void Move_BringsTileToFrontAndFollowsEachPointerStep()
        {
            Run("browser 800 600", "open 640 480");
            VideoBlock tile = host.Tiles[1];
            double x = Position(tile).X, y = Position(tile).Y;
            // Execute splits on spaces, so this presses the body overlay of tile 1 with the
            // pointer at (100,100).
            Run("press 1 move 100 100");
            Assert.True(tile.IsActive);
            // The last child is drawn on top.
            Assert.Same(tile, host.Page.Children.Last());
            // The pointer moves from (100,100) to (130,90) and then to (140,100), a net change of
            // +40 in X and 0 in Y, and the tile should follow that sum.
            Run("move 130 90", "move 140 100");
            Assert.Equal(x + 40, Position(tile).X);
            Assert.Equal(y, Position(tile).Y);
        }

        [Fact]
        public void Rotate_TurnsAboutTheCentreAndStartsNoMove()
        {
            Run("browser 800 600", "open 640 480");
            VideoBlock tile = host.Tiles[0];
            double x = Position(tile).X, y = Position(tile).Y, angle = Angle(tile);
            // An unturned 320x240 tile has its centre 160,120 from its position.
            double centreX = x + 160, centreY = y + 120;
            // The press is at 0 degrees from the centre and the move ends at 90 degrees, with
            // screen y growing downward, so the expected turn is +90.
            Run(FormattableString.Invariant($"press 0 rotate {centreX + 100} {centreY}"),
                FormattableString.Invariant($"move {centreX} {centreY + 100}"));
            // The angle comes from floating-point trigonometry, so it is compared to six decimal
            // places.
            Assert.Equal(angle + 90, Angle(tile), 6);
            // The rotate handle must not move the tile.
            Assert.Equal(x, Position(tile).X);
            Assert.Equal(y, Position(tile).Y);
        }

        [Fact]
        public void End_ReleaseOrLeavingThePageEndsTheDragAndKeepsHoveredControls()
        {
            Run("browser 800 600", "open 640 480", "enter 3", "press 3 move 100 100", "release 100 100");
            VideoBlock tile = host.Tiles[3];
            // Releasing the button ends the drag.
            Assert.False(tile.IsActive);
            // The pointer never left the controls, so they stay at 0.4.
            Assert.Equal(0.4, tile.Children[1].Opacity);
            double x = Position(tile).X;
            // After the release, moving the pointer must not drag the tile.
            Run("move 150 100");
            Assert.Equal(x, Position(tile).X);
            // This drag is ended by the pointer leaving the page, and then leave hides the
            // controls.
            Run("press 3 move 150 100", "out", "leave 3");
            Assert.False(tile.IsActive);
            Assert.Equal(0, tile.Children[1].Opacity);
        }
    }

    public class VideoBlockTests
    {
        [Fact]
        public void TileCalls_AddTurnMultiplyAndShowControlsOnlyWhenHovered()
        {
            VideoBlock tile = new VideoBlock("media", 0, 0, 320, 240, null);
            TransformGroup transforms = (TransformGroup)tile.RenderTransform;
            // Translate adds: 10+5=15 and 20-5=15. Rotate adds: 30+15=45. Scale multiplies:
            // 2x1.5=3.
            tile.Translate(10, 20);
            tile.Translate(5, -5);
            tile.Rotate(30);
            tile.Rotate(15);
            tile.Scale(2);
            tile.Scale(1.5);
            Assert.Equal(15, ((TranslateTransform)transforms.Children[2]).X);
            Assert.Equal(15, ((TranslateTransform)transforms.Children[2]).Y);
            Assert.Equal(45, ((RotateTransform)transforms.Children[0]).Angle);
            Assert.Equal(3, ((ScaleTransform)transforms.Children[1]).ScaleY);
            // From (0,0) to (0,1) points straight down on the screen, which should give 90.
            Assert.Equal(90, VideoBlock.GetAngle(new Point(0, 1), new Point(0, 0)));

            tile.ShowControls();
            // ShowControls alone leaves the opacity at 0.
            Assert.Equal(0, tile.Children[1].Opacity);
            tile.Children[1].RaiseMouseEnter(new Point());
            tile.HideControls();
            // While the pointer is over the controls, HideControls still leaves them at 0.4.
            Assert.Equal(0.4, tile.Children[1].Opacity);
        }
    }
}
