/*
 * Shows a list of actions that can be searched and dragged. Dependency properties carry the texts
 * and brushes of its labels and the table content from the hosting window. Pressing the left
 * button on a row looks up the item under the pointer, stores it in Common.dragData and starts a
 * move drag with it. Each change of the search text rebinds the list to Common.fullActionList and
 * installs a case-insensitive substring filter on that collection's default view, which every
 * other user of that view shares.
 */
using ManagedServices;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for MAXActionBrowser.xaml
    /// </summary>
    public partial class MAXActionBrowser : UserControl, INotifyPropertyChanged
    {
        private Point startPoint;
        private ListView dragSource;
        public event PropertyChangedEventHandler PropertyChanged;
        public delegate Point GetDragDropPosition(IInputElement theElement);
        public static readonly DependencyProperty TableLabelTextProperty = DependencyProperty.Register("TableLabelText", typeof(string), typeof(MAXActionBrowser));
        public static readonly DependencyProperty TableLabelColorProperty = DependencyProperty.Register("TableLabelColor", typeof(Brush), typeof(MAXActionBrowser));
        public static readonly DependencyProperty CategLabelTextProperty = DependencyProperty.Register("CategLabelText", typeof(string), typeof(MAXActionBrowser));
        public static readonly DependencyProperty CategLabelColorProperty = DependencyProperty.Register("CategLabelColor", typeof(Brush), typeof(MAXActionBrowser));
        public static readonly DependencyProperty SearchBarLabelTextProperty = DependencyProperty.Register("SearchBarLabelText", typeof(string), typeof(MAXActionBrowser));
        public static readonly DependencyProperty SearchBarLabelColorProperty = DependencyProperty.Register("SearchBarLabelColor", typeof(Brush), typeof(MAXActionBrowser));
        /// <summary>
        /// Typed as object so any collection can be assigned; MaxActionBrowserWindow sets it to
        /// Common.fullActionList.
        /// </summary>
        public static readonly DependencyProperty TableContentProperty = DependencyProperty.Register("TableContent", typeof(object), typeof(MAXActionBrowser));

        public string TableLabelText
        {
            get { return (string)GetValue(TableLabelTextProperty); }
            set { SetValue(TableLabelTextProperty, value); }
        }
        public Brush TableLabelColor
        {
            get { return (Brush)GetValue(TableLabelColorProperty); }
            set { SetValue(TableLabelColorProperty, value); }
        }
        public string CategLabelText
        {
            get { return (string)GetValue(CategLabelTextProperty); }
            set { SetValue(CategLabelTextProperty, value); }
        }
        public Brush CategLabelColor
        {
            get { return (Brush)GetValue(CategLabelColorProperty); }
            set { SetValue(CategLabelColorProperty, value); }
        }

        public object SearchBarLabelText
        {
            get { return GetValue(SearchBarLabelTextProperty); }
            set { SetValue(SearchBarLabelTextProperty, value); }
        }
        public Brush SearchBarLabelColor
        {
            get { return (Brush)GetValue(SearchBarLabelColorProperty); }
            set { SetValue(SearchBarLabelColorProperty, value); }
        }
        public object TableContent
        {
            get { return GetValue(TableContentProperty); }
            set { SetValue(TableContentProperty, value); }
        }

        public MAXActionBrowser()
        {
            InitializeComponent();
        }

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Handles the preview press, so it sees the click before the list's own handling.
        /// Common.dragData is overwritten on every press, so a press on empty space sets it to
        /// null. DoDragDrop blocks until the drop ends.
        /// </summary>
        private void Tree_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            startPoint = e.GetPosition(null);
            ListView _sender = (ListView)sender;
            dragSource = _sender;
            // The point is taken relative to the list because InputHitTest works in the list's own
            // coordinates.
            object data = GetDataFromListView(dragSource, e.GetPosition(_sender));
            Common.dragData = (ActionItem)data;
            if (data != null)
            {
                DragDrop.DoDragDrop(_sender, data, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Hit-tests the point, then climbs the visual tree until ItemContainerGenerator recognises
        /// an element as an item container, and returns that container's bound item. For example, a
        /// click on a text block inside a row climbs to the row and returns the row's item.
        /// Reaching the list itself means the press was outside every row, so null is returned.
        /// </summary>
        private static object GetDataFromListView(ListView source, Point point)
        {
            UIElement element = source.InputHitTest(point) as UIElement;

            if (element != null)
            {
                object data = DependencyProperty.UnsetValue;
                while (data == DependencyProperty.UnsetValue)
                {
                    data = source.ItemContainerGenerator.ItemFromContainer(element);

                    if (data == DependencyProperty.UnsetValue)
                    {
                        element = VisualTreeHelper.GetParent(element) as UIElement;
                    }

                    if (element == source)
                    {
                        return null;
                    }
                }

                if (data != DependencyProperty.UnsetValue)
                {
                    return data;
                }
            }
            return null;
        }

        /// <summary>
        /// Filter predicate: an empty search shows everything; otherwise buttonText must contain
        /// the search text regardless of case, so "mode" matches "Snap Mode".
        /// </summary>
        private bool UserFilter(object item)
        {
            if (String.IsNullOrEmpty(ActionSearchBar.Text))
                return true;
            else
                return ((item as ActionItem).buttonText.IndexOf(ActionSearchBar.Text, StringComparison.OrdinalIgnoreCase) >= 0);
        }

        /// <summary>
        /// Setting Filter refreshes the view, so the results update on each keystroke. The filter
        /// stays on the shared default view until something clears it, as the browser window does
        /// when it closes.
        /// </summary>
        private void ActionSearchBar_TextChanged(object sender, TextChangedEventArgs e)
        {
            Actions.ItemsSource = Common.fullActionList;
            CollectionViewSource.GetDefaultView(Actions.ItemsSource).Filter = UserFilter;
        }
    }
}
