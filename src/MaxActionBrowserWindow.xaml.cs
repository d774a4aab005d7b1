/*
 * Hosts the action browser in a window that can roll itself up to a 200-wide strip. The
 * constructor binds the browser's table to Common.fullActionList, and closing clears the owner's
 * MAB reference and the shared list. The minimize button runs a ten-step resize: a
 * BackgroundWorker reports progress from a background thread, and the progress handlers, back on
 * the UI thread, move Width and Height by a fixed step. The completion handler then sets the exact
 * final size. isAnimating, lastWidth, lastHeight and minimized are shared by these handlers and by
 * the state and size change handlers.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Runtime.CompilerServices;
using System.ComponentModel;
using ManagedServices;
using System.Windows.Interop;
using System.Threading;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for MaxActionBrowserWindow.xaml
    /// </summary>
    public partial class MaxActionBrowserWindow : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// The Closed handler casts this to OctopusManagerWindow, so the parent passed in must be
        /// one.
        /// </summary>
        public object ParentWindow;
        private ActionManager ActMan;
        /// <summary>
        /// Size saved just before rolling up. The restore animation and a maximize while rolled up
        /// both return to it.
        /// </summary>
        internal double lastWidth = 0;
        internal double lastHeight = 0;
        /// <summary>
        /// Animation parameters written by MinimizeAnimation and read by the worker and the
        /// progress handlers. Duration is the number of steps, not a time.
        /// </summary>
        internal double ToWidth, ToHeight, Duration, HeightDistance, WidthDistance, HeightStep, WidthStep;
        /// <summary>
        /// True while a resize animation runs, so Window_SizeChanged does not treat the animation's
        /// own resizes as the user's.
        /// </summary>
        internal bool isAnimating = false;
        private bool _minimized;

        /// <summary>
        /// Loads actions through a new ActionManager and lists all of them in the browser control.
        /// </summary>
        public MaxActionBrowserWindow(object parent)
        {
            InitializeComponent();
            ParentWindow = parent;
            this.Closed += MaxActionBrowserWindow_Closed;
            ActMan = new ActionManager();
            ActionMan.TableContent = Common.fullActionList;
        }

        /// <summary>
        /// Clears the owner's MAB reference so it knows the window is gone, and empties the shared
        /// action list and drops its search filter, so the next browser lists every action.
        /// </summary>
        private void MaxActionBrowserWindow_Closed(object sender, EventArgs e)
        {
            (ParentWindow as OctopusManagerWindow).MAB = null;
            Common.fullActionList.Clear();
            System.Windows.Data.CollectionViewSource.GetDefaultView(Common.fullActionList).Filter = null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public bool minimized
        {
            get { return _minimized; }
            set
            {
                _minimized = value;
                this.NotifyPropertyChanged("minimized");
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left button to be down, hence the check.
            if (e.ChangedButton == MouseButton.Left)
                this.DragMove();

        }

        /// <summary>
        /// A resize made outside an animation, such as dragging an edge, ends the rolled-up state.
        /// The next click of the minimize button then rolls up again instead of restoring.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!isAnimating)
                minimized = false;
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
                // Leaves maximized state before the size to restore is recorded.
                this.WindowState = WindowState.Normal;
                lastWidth = this.ActualWidth;
                lastHeight = this.ActualHeight;
                MinimizeAnimation();
            }
        }

        /// <summary>
        /// A system minimize becomes an instant roll-up to 200 by 42 without animation, keeping the
        /// window visible. If the window is already rolled up, it only returns to Normal. A
        /// maximize while rolled up restores the saved size instead.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == WindowState.Minimized)
            {
                this.WindowState = WindowState.Normal;
                this.Focus();
                if (!minimized)
                {
                    lastWidth = this.ActualWidth;
                    lastHeight = this.ActualHeight;
                    this.Height = 42;
                    this.Width = 200;
                    this.UpdateLayout();
                    minimized = true;
                }
            }
            else if (this.WindowState == WindowState.Maximized && minimized)
            {
                this.WindowState = WindowState.Normal;
                this.Width = lastWidth;
                this.Height = lastHeight;
                minimized = false;
            }
        }

        /// <summary>
        /// Reverse example: with a saved size of 600 by 424, the window jumps to 200 by 24 and both
        /// distances are 400. Each of the ten steps adds 40, and the completion handler sets
        /// exactly 600 by 424. Math.Abs keeps the steps positive; the chosen handlers decide
        /// whether they are added or subtracted.
        /// </summary>
        private void MinimizeAnimation(bool reverse = false)
        {
            isAnimating = true;
            using (System.ComponentModel.BackgroundWorker Resizer = new System.ComponentModel.BackgroundWorker())
            {
                Resizer.WorkerReportsProgress = true;
                // DoWork runs on a pool thread. ProgressChanged and RunWorkerCompleted are raised
                // on the UI thread that called RunWorkerAsync, which lets those handlers change
                // Width and Height.
                Resizer.DoWork += new System.ComponentModel.DoWorkEventHandler(Resizer_DoWork);
                if (reverse)
                {
                    Duration = 10;
                    ToWidth = lastWidth;
                    ToHeight = lastHeight;
                    this.Width = 200;
                    this.Height = 24;
                    HeightDistance = Math.Abs(24 - ToHeight);
                    WidthDistance = Math.Abs(200 - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;
                    Resizer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ResizerMaximize_ProgressChanged);
                    Resizer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ResizerMaximize_RunWorkerCompleted);
                }
                else
                {
                    Duration = 10;
                    ToWidth = 200;
                    ToHeight = 42;
                    HeightDistance = Math.Abs(this.ActualHeight - ToHeight);
                    WidthDistance = Math.Abs(this.ActualWidth - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;
                    Resizer.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.ResizerMinimize_ProgressChanged);
                    Resizer.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.ResizerMinimize_RunWorkerCompleted);
                }
                Resizer.RunWorkerAsync();
            }
        }

        private void ResizerMinimize_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            this.Width -= WidthStep;
            this.Height -= HeightStep;
        }

        /// <summary>
        /// Snapping to exactly 200 by 42 removes any drift left by the steps. minimized is set
        /// last, so it ends true after the layout update.
        /// </summary>
        private void ResizerMinimize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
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

        /// <summary>
        /// Sets the exact target size, whatever the ten added steps reached.
        /// </summary>
        private void ResizerMaximize_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            this.Width = ToWidth;
            this.Height = ToHeight;
            isAnimating = false;
            minimized = false;
            this.UpdateLayout();
        }

        /// <summary>
        /// Reports Duration ticks with a pause of at least a millisecond between them. The progress
        /// value is ignored; each tick moves the window by one step.
        /// </summary>
        private void Resizer_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            for (int i = 0; i < Duration; i++)
            {
                (sender as System.ComponentModel.BackgroundWorker).ReportProgress(0);
                Thread.Sleep(1);
            }
        }
    }
}
