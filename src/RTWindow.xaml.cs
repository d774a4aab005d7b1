/*
 * Window that can be dragged with the left mouse button, and that shrinks to a 200 by 42 strip or
 * grows back to its remembered size in a short stepped animation. MinimizeAnimation fills the
 * shared size and step fields, then starts a BackgroundWorker whose DoWork reports progress ten
 * times. The ProgressChanged handlers step Width and Height, and the completion handlers set the
 * exact final size and the minimized flag. isAnimating stops the SizeChanged handler from clearing
 * minimized while these steps resize the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for RTWindow.xaml
    /// </summary>
    public partial class RTWindow : Window, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        bool _minimized = false;

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged.
        /// </summary>
        public bool minimized
        {
            get { return _minimized; }
            set { _minimized = value; NotifyPropertyChanged("minimized"); }
        }

        public RTWindow()
        {
            InitializeComponent();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                DragMove();
            }
        }


        /// <summary>
        /// MinimizeAnimation sets these and the progress and completion handlers read them.
        /// lastWidth and lastHeight persist while minimized, so a restore can return to them.
        /// </summary>
        internal double lastWidth;
        internal double lastHeight;
        internal double ToWidth;
        internal double ToHeight;
        internal double Duration;
        internal double HeightDistance;
        internal double WidthDistance;
        internal double HeightStep;
        internal double WidthStep;

        /// <summary>
        /// Any resize outside the animation, such as dragging an edge, counts as leaving the
        /// minimized state.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (isAnimating == false)
            {
                minimized = false;
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (minimized)
            {
                minimized = false;
                MinimizeAnimation(true);
            }
            else
            {
                // The size recorded next is what a later restore grows back to.
                this.WindowState = WindowState.Normal;
                lastWidth = this.ActualWidth;
                lastHeight = this.ActualHeight;
                MinimizeAnimation(false);
            }
        }

        internal bool isAnimating = false;

        private void MinimizeAnimation(bool reverse = false)
        {
            isAnimating = true;
            using (var resizeWorker = new System.ComponentModel.BackgroundWorker())
            {
                resizeWorker.WorkerReportsProgress = true;

                resizeWorker.DoWork += Resizer_DoWork;
                if (reverse)
                {
                    // Restoring first sets the window to 200 by 24 and measures the growth from
                    // there; the caller has already cleared minimized.
                    Duration = 10;
                    ToWidth = lastWidth;
                    ToHeight = lastHeight;
                    this.Width = 200;
                    this.Height = 24;
                    HeightDistance = Math.Abs(24 - ToHeight);
                    WidthDistance = Math.Abs(200 - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;
                    resizeWorker.ProgressChanged += ResizerMaximize_ProgressChanged;
                    resizeWorker.RunWorkerCompleted += ResizerMaximize_RunWorkerCompleted;
                }
                else
                {
                    Duration = 10;
                    ToWidth = 200;
                    ToHeight = 42;
                    // Distances are absolute, so steps are always subtracted. From 600 by 400 the
                    // steps are 40 and 35.8, and ten of them reach 200 by 42. From a width of 150
                    // the width step is 5, which would shrink the window to 100 before the
                    // completion handler sets 200.
                    HeightDistance = Math.Abs(this.ActualHeight - ToHeight);
                    WidthDistance = Math.Abs(this.ActualWidth - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;
                    resizeWorker.ProgressChanged += ResizerMinimize_ProgressChanged;
                    resizeWorker.RunWorkerCompleted += ResizerMinimize_RunWorkerCompleted;
                }
                resizeWorker.RunWorkerAsync();
            }
        }

        private void ResizerMinimize_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.Width -= WidthStep;
            this.Height -= HeightStep;

        }


        private void ResizerMinimize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // The exact size removes drift from the repeated floating-point subtraction; only then
            // is the animation marked finished.
            this.Width = 200;
            this.Height = 42;
            this.UpdateLayout();
            isAnimating = false;
            minimized = true;
        }

        private void ResizerMaximize_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.Width += WidthStep;
            this.Height += HeightStep;
        }
        private void ResizerMaximize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Width = ToWidth;
            this.Height = ToHeight;
            isAnimating = false;
            minimized = false;
            this.UpdateLayout();
        }

        /// <summary>
        /// Runs on a worker thread and only counts, so it must not touch the window. Each
        /// ReportProgress call is posted to the ProgressChanged handler on the thread that started
        /// the worker, here the UI thread from a click handler. A Duration of 10 gives ten ticks,
        /// each followed by a sleep of at least one millisecond.
        /// </summary>
        private void Resizer_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            
            for (int i = 0; i < Duration; i++)
            {
                (sender as System.ComponentModel.BackgroundWorker).ReportProgress(0);

                System.Threading.Thread.Sleep(1);
            }

        }


    }
}
