/*
 * A WPF about window that sets five string dependency properties in its constructor for its XAML
 * to show, opens clicked hyperlinks through Process.Start, and replaces the title-bar minimize
 * with a collapse to a small strip. MinimizeButton_Click saves the current size and calls
 * MinimizeAnimation, which fills the shared To/Distance/Step fields and starts a BackgroundWorker.
 * That worker's DoWork reports progress Duration times, and the ProgressChanged handlers step
 * Width and Height each time. The completion handlers then snap to the final size and set
 * minimized. Window_StateChanged does the same collapse and restore at once when the system
 * minimizes or maximizes the window.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace Octopus
{
    public partial class About : Window, INotifyPropertyChanged
    {
        #region Notify
        /// <summary>
        /// Size saved just before a collapse; the reverse animation and the maximize branch of
        /// Window_StateChanged restore it.
        /// </summary>
        internal double lastWidth;
        internal double lastHeight;

        /// <summary>
        /// Parameters shared between MinimizeAnimation and the progress and completion handlers:
        /// Duration is the tick count, Distance the total change per axis, and Step is Distance
        /// divided by Duration.
        /// </summary>
        internal double ToWidth;
        internal double ToHeight;
        internal double Duration;
        internal double HeightDistance;
        internal double WidthDistance;
        internal double HeightStep;
        internal double WidthStep;
        /// <summary>
        /// True from the start of an animation until its completion handler runs.
        /// </summary>
        internal bool isAnimating = false;

        private bool _minimized = false;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The minimized setter is the only caller, so this event reports just that property.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion

        #region Properties
        public string Copyright
        {
            get { return (string)this.GetValue(CopyrightProperty); }
            set { this.SetValue(CopyrightProperty, value); }
        }
        public string Product
        {
            get { return (string)this.GetValue(ProductProperty); }
            set { this.SetValue(ProductProperty, value); }
        }
        public string Creator
        {
            get { return (string)this.GetValue(CreatorProperty); }
            set { this.SetValue(CreatorProperty, value); }
        }
        public string Description
        {
            get { return (string)this.GetValue(DescriptionProperty); }
            set { this.SetValue(DescriptionProperty, value); }
        }
        public string VersionInfo
        {
            get { return (string)this.GetValue(VersionInfoProperty); }
            set { this.SetValue(VersionInfoProperty, value); }
        }

        /// <summary>
        /// Each default is null, and the constructor assigns them before InitializeComponent so
        /// bindings already have values when the XAML loads.
        /// </summary>
        public static readonly DependencyProperty CopyrightProperty = DependencyProperty.Register("Copyright", typeof(string), typeof(About), new PropertyMetadata(null));
        public static readonly DependencyProperty ProductProperty = DependencyProperty.Register("Product", typeof(string), typeof(About), new PropertyMetadata(null));
        public static readonly DependencyProperty CreatorProperty = DependencyProperty.Register("Creator", typeof(string), typeof(About), new PropertyMetadata(null));
        public static readonly DependencyProperty VersionInfoProperty = DependencyProperty.Register("VersionInfo", typeof(string), typeof(About), new PropertyMetadata(null));
        public static readonly DependencyProperty DescriptionProperty = DependencyProperty.Register("Description", typeof(string), typeof(About), new PropertyMetadata(null));
        #endregion

        public About()
        {
            Copyright = "Alex Sample | Sampletown | 2019";
            Creator = "Created by Alex Sample";
            Product = "Octopus 2.0 Smart Menu for 3dsmax";
            Description = "Octopus 2.0 smart menu system has several features, which makes modeling easier, with integrated Axis support. The button can be modified by using maxscript scripting language.";
            VersionInfo = ReleaseInfo.VersionString;

            InitializeComponent();
        }

        /// <summary>
        /// Passes the link's absolute URI to Process.Start; marking the event handled stops the
        /// window from navigating to it itself.
        /// </summary>
        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Raises PropertyChanged so XAML bound to the collapsed state can update.
        /// </summary>
        public bool minimized
        {
            get { return _minimized; }
            set
            {
                _minimized = value;
                this.NotifyPropertyChanged("minimized");
            }
        }

        #region TitleButton

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// DragMove is only valid while the left button is down, so other buttons are ignored.
        /// </summary>
        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
            {
                this.DragMove();
            }
        }

        /// <summary>
        /// Any size change clears the collapsed flag.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.minimized = false;
        }

        /// <summary>
        /// A second click on a collapsed window grows it back. Otherwise the size is recorded
        /// first, after any state is forced back to Normal, because the restore animation reads
        /// lastWidth and lastHeight.
        /// </summary>
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (this.minimized == true)
            {
                this.minimized = false;
                MinimizeAnimation(true);
                return;
            }

            this.WindowState = System.Windows.WindowState.Normal;
            this.lastWidth = this.ActualWidth;
            this.lastHeight = this.ActualHeight;
            MinimizeAnimation();
        }

        /// <summary>
        /// A system minimize is turned back into Normal and the window shrinks to the same 200 by
        /// 42 size the animation ends at, with no animation. A maximize while collapsed restores
        /// the saved size instead.
        /// </summary>
        private void Window_StateChanged(Object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                this.Focus();
                // Only the first collapse records the size, so a repeated minimize does not
                // overwrite the full size with the strip size.
                if (this.minimized == false)
                {
                    this.lastWidth = this.ActualWidth;
                    this.lastHeight = this.ActualHeight;
                    this.Height = 0x2A;
                    this.Width = 0xC8;
                    this.UpdateLayout();

                    this.minimized = true;
                }
            }
            else if (this.WindowState == System.Windows.WindowState.Maximized && this.minimized == true)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                this.Width = this.lastWidth;
                this.Height = this.lastHeight;

                this.minimized = false;
            }
        }

        /// <summary>
        /// With reverse set, the window starts from a 200 by 24 strip and grows to the saved size.
        /// With lastWidth 600 and lastHeight 400, each of the 10 ticks adds (600-200)/10 = 40 to
        /// Width and (400-24)/10 = 37.6 to Height.
        /// </summary>
        private void MinimizeAnimation(bool reverse = false)
        {
            this.isAnimating = true;

            using (BackgroundWorker Resizer = new BackgroundWorker())
            {
                Resizer.WorkerReportsProgress = true;
                Resizer.DoWork += Resizer_DoWork;


                if (reverse)
                {
                    this.Duration = 10;
                    this.ToWidth = this.lastWidth;
                    this.ToHeight = this.lastHeight;
                    this.Width = 200;
                    this.Height = 24;

                    this.HeightDistance = Math.Abs(24 - this.ToHeight);
                    this.WidthDistance = Math.Abs(200 - this.ToWidth);
                    this.HeightStep = this.HeightDistance / this.Duration;
                    this.WidthStep = this.WidthDistance / this.Duration;

                    Resizer.ProgressChanged += ResizerMaximize_ProgressChanged;
                    Resizer.RunWorkerCompleted += ResizerMaximize_RunWorkerCompleted;
                }
                else
                {
                    // Shrinking from 600 by 400 gives WidthStep (600-200)/10 = 40 and HeightStep
                    // (400-42)/10 = 35.8, so ten ticks land on 200 by 42.
                    this.Duration = 10;
                    //hardcoded to speedup the process by getting rid of extra calculations
                    this.ToWidth = 200;
                    this.ToHeight = 42;


                    this.HeightDistance = Math.Abs(this.ActualHeight - this.ToHeight);
                    this.WidthDistance = Math.Abs(this.ActualWidth - this.ToWidth);
                    this.HeightStep = this.HeightDistance / this.Duration;
                    this.WidthStep = this.WidthDistance / this.Duration;

                    Resizer.ProgressChanged += ResizerMinimize_ProgressChanged;
                    Resizer.RunWorkerCompleted += ResizerMinimize_RunWorkerCompleted;
                }
                // The worker only times the ticks; BackgroundWorker raises ProgressChanged and
                // RunWorkerCompleted on the thread that started it, so the size changes run on the
                // UI thread.
                Resizer.RunWorkerAsync();
            }
        }

        private void ResizerMinimize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width -= this.WidthStep;
            this.Height -= this.HeightStep;
        }

        /// <summary>
        /// Snaps to the exact strip size in case the summed steps drift from the target.
        /// </summary>
        private void ResizerMinimize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Width = 200;
            this.Height = 42;
            this.isAnimating = false;

            this.minimized = true;

            this.UpdateLayout();
        }

        private void ResizerMaximize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width += this.WidthStep;
            this.Height += this.HeightStep;
        }

        /// <summary>
        /// Sets the exact saved size rather than relying on ten added steps.
        /// </summary>
        private void ResizerMaximize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            this.Width = this.ToWidth;
            this.Height = this.ToHeight;
            this.isAnimating = false;

            this.minimized = false;

            this.UpdateLayout();
        }

        /// <summary>
        /// Each loop pass reports one tick and sleeps 1 ms to spread the resize over time; the
        /// progress value is unused, since every step is the same size.
        /// </summary>
        private void Resizer_DoWork(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < this.Duration; i++)
            {
                (sender as BackgroundWorker).ReportProgress(0);
                System.Threading.Thread.Sleep(1);
            }
        }

        #endregion
    }
}
