using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Octopus
{
    /// <summary>
    /// The manager preview's switch for one button: a ring sector between InnerRadius and
    /// OuterRadius, Angle degrees wide, around the point it is placed at. RotationAngle 0 points
    /// up and grows clockwise. The fill shows whether the button in its ButtonDataContext is
    /// active.
    /// </summary>
    public class PieSwitch : Shape
    {
        public static readonly DependencyProperty InnerRadiusProperty = DependencyProperty.Register("InnerRadius", typeof(double), typeof(PieSwitch), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty OuterRadiusProperty = DependencyProperty.Register("OuterRadius", typeof(double), typeof(PieSwitch), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty AngleProperty = DependencyProperty.Register("Angle", typeof(double), typeof(PieSwitch), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));
        public static readonly DependencyProperty RotationAngleProperty = DependencyProperty.Register("RotationAngle", typeof(double), typeof(PieSwitch), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public double InnerRadius
        {
            get { return (double)GetValue(InnerRadiusProperty); }
            set { SetValue(InnerRadiusProperty, value); }
        }

        public double OuterRadius
        {
            get { return (double)GetValue(OuterRadiusProperty); }
            set { SetValue(OuterRadiusProperty, value); }
        }

        public double Angle
        {
            get { return (double)GetValue(AngleProperty); }
            set { SetValue(AngleProperty, value); }
        }

        public double RotationAngle
        {
            get { return (double)GetValue(RotationAngleProperty); }
            set { SetValue(RotationAngleProperty, value); }
        }

        public PieSwitch()
        {
            Stroke = Brushes.Black;
            StrokeThickness = 1;
            SetBinding(FillProperty, new Binding("localButtonData.IsActive") { Converter = new ActiveBrushConverter() });
        }

        protected override Geometry DefiningGeometry
        {
            get
            {
                double start = RotationAngle - Angle / 2;
                double end = RotationAngle + Angle / 2;
                bool isLarge = Angle > 180;

                StreamGeometry geometry = new StreamGeometry();
                using (StreamGeometryContext context = geometry.Open())
                {
                    context.BeginFigure(PointAt(start, OuterRadius), true, true);
                    context.ArcTo(PointAt(end, OuterRadius), new Size(OuterRadius, OuterRadius), 0, isLarge, SweepDirection.Clockwise, true, false);
                    context.LineTo(PointAt(end, InnerRadius), true, false);
                    context.ArcTo(PointAt(start, InnerRadius), new Size(InnerRadius, InnerRadius), 0, isLarge, SweepDirection.Counterclockwise, true, false);
                }
                geometry.Freeze();
                return geometry;
            }
        }

        private static Point PointAt(double degrees, double radius)
        {
            double rad = Common.degToRad(degrees);
            return new Point(radius * Math.Sin(rad), -radius * Math.Cos(rad));
        }

        private class ActiveBrushConverter : IValueConverter
        {
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return value is bool active && active ? Brushes.LimeGreen : Brushes.DimGray;
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }
    }
}
