using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Cursor = System.Windows.Forms.Cursor;

namespace Octopus
{
    internal class TrackLine
    {
        internal Line trackLine;
        internal TrackLine(Canvas parent)
        {
            this.trackLine = new Line();
            this.trackLine.StrokeThickness = 10;
            this.trackLine.Stroke = Brushes.White;
            parent.Children.Add(trackLine);

            double RelMouseX = Cursor.Position.X;
            double RelMouseY = Cursor.Position.Y;
            trackLine.X1 = RelMouseX;
            trackLine.Y1 = RelMouseY;

            trackLine.MouseMove += OctoTrackLine_MouseMove;
        }

        private void OctoTrackLine_MouseMove(object sender, MouseEventArgs e)
        {
            double RelMouseX = Cursor.Position.X;
            double RelMouseY = Cursor.Position.Y;

            ((Line)sender).X2 = RelMouseX;
            ((Line)sender).Y2 = RelMouseY;
        }
    }
}
