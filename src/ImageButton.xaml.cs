/*
 * A Button subclass that adds three dependency properties, Text and Icon as strings and
 * IsHighlighted as a bool, so they can be set, styled and bound from XAML like built-in
 * properties. The CLR wrappers only forward to GetValue and SetValue.
 */
using System.Windows;
using System.Windows.Controls;


namespace Octopus
{
    public partial class ImageButton : Button
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(ImageButton));
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(string), typeof(ImageButton));
        /// <summary>
        /// Defaults to false; Text and Icon register no metadata and start as null.
        /// </summary>
        public static readonly DependencyProperty IsHighlightedProperty = DependencyProperty.Register("IsHighlighted", typeof(bool), typeof(ImageButton), new PropertyMetadata(false));
        public bool IsHighlighted
        {
            get { return (bool)GetValue(IsHighlightedProperty); }
            set { SetValue(IsHighlightedProperty, value); }
        }
        public string Icon
        {
            get { return (string)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public ImageButton()
        {
            InitializeComponent();
        }
    }
}
