/*
 * Runs a small editor window owned by an OctopusManagerWindow. Dropping an action item appends a
 * script line to the current button's command, the save button hands off to the owner, and closing
 * clears the owner's CMD reference. Normal minimizing is replaced by a collapsed 200-wide state,
 * tracked by the minimized property. That state is reached either instantly from a title-bar state
 * change or by a ten-step resize paced by a BackgroundWorker. lastWidth and lastHeight hold the
 * size to restore, and isAnimating stops the size-change handler from clearing minimized while the
 * steps run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using Autodesk.Max;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for CommandEditor.xaml
    /// </summary>
    /// 
    public partial class CommandEditor : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Held as Object and cast to OctopusManagerWindow by each handler that uses it, so a
        /// parent of any other type fails when one of those handlers runs.
        /// </summary>
        public Object ParentWindow;

        /// <summary>
        /// Shared between MinimizeAnimation and the progress handlers: To* is the target size,
        /// Duration is the step count, *Distance is the total change and *Step is the change
        /// applied per progress report.
        /// </summary>
        internal double lastWidth, lastHeight, ToWidth, ToHeight, Duration, HeightDistance, WidthDistance, HeightStep, WidthStep;
        internal bool isAnimating;

        private bool _minimized=false;

        public CommandEditor(Object parent)
        {
          
            InitializeComponent();
            ParentWindow = parent;
            // Both close events are subscribed, and each one clears the owner's CMD field.
            Closing += CommandEditor_Closing;
            Closed += CommandEditor_Closed;
        }

        void CommandEditor_Closed(object sender, EventArgs e)
        {
            OctopusManagerWindow omw = (OctopusManagerWindow)ParentWindow;
            omw.CMD = null;
        }

        void CommandEditor_Closing(object sender, CancelEventArgs e)
        {
            OctopusManagerWindow omw = (OctopusManagerWindow)ParentWindow;
            omw.CMD=null;
        }


        /// <summary>
        /// Saving is done entirely by the owner window; this button only forwards the click.
        /// </summary>
        private void SaveOctopus_Click(object sender, RoutedEventArgs e)
        {
            OctopusManagerWindow parent = (ParentWindow as OctopusManagerWindow);
            parent.SaveOctopus();
        }

        #region Properties

            #region public bool minimized

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value is unchanged, so bound elements
        /// refresh on each state switch.
        /// </summary>
        public bool minimized
            {
                get
                {
                    return _minimized;
                }

                set
                {
                    _minimized = value;
                    NotifyPropertyChanged("minimized");
                }
            }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }


        #endregion

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove requires the left button to be down, so presses of other buttons are
            // ignored.
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        /// <summary>
        /// Clears the minimized state when the size changes outside of an animation
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The animation's own step resizes must not count as user resizing, so they leave
            // minimized untouched.
            if (!isAnimating)
            {                
                minimized = false;
            }
        }

        /// <summary>
        /// Fires the minimize or maximize animation after checking the states of the buttons
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            // When collapsed, the flag is cleared first and the restore animation grows back to
            // lastWidth/lastHeight. Otherwise the current size is stored before collapsing, so a
            // later restore can return to it.
            if (minimized == true)
            {
                minimized = false;
                MinimizeAnimation(true);
            }
            else
            {
                lastWidth = ActualWidth;
                lastHeight = ActualHeight;
                MinimizeAnimation();
            }
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // An OS minimize is turned back into Normal so the window stays visible, and the
            // window snaps to 200 by 42 without animation. The prior size is saved only if the
            // window was not already collapsed, so a second minimize keeps the original size.
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                Focus();

                if (minimized == false)
                {
                    lastWidth = this.ActualWidth;
                    lastHeight = this.ActualHeight;

                    this.Height = 42;
                    this.Width = 200;
                    // minimized is set last, after the resize and layout update, because
                    // Window_SizeChanged sets it to false for any size change outside an
                    // animation.
                    UpdateLayout();
                    minimized = true;
                }
            }
            else if (this.WindowState == System.Windows.WindowState.Maximized && minimized == true)
            {
                    this.WindowState = System.Windows.WindowState.Normal;
                    this.Width = lastWidth;
                    this.Height = lastHeight;
                    minimized = false;
            }
        }

        #region MinimizeAnimation

        /// <summary>
        /// Stepwise resize animation for the minimize and restore button.
        /// </summary>
        /// <param name="reverse">Tells if it is a restore or a scale up back to its former size</param>
        private void MinimizeAnimation(bool reverse = false)
        {
            isAnimating = true;
            //so that the values are changeable while the animation is running
            //otherwise the actual width would be the start width and it would jerk to the end width during several ms
            using (BackgroundWorker Resizer = new BackgroundWorker())
            {
                Resizer.WorkerReportsProgress = true;
                Resizer.DoWork += new DoWorkEventHandler(Resizer_DoWork);

                // Restore starts from 200 by 24 and grows toward the saved size. For example, a
                // saved 600 by 400 gives steps of (600-200)/10 = 40 and (400-24)/10 = 37.6, and
                // the completion handler then sets the exact saved size.
                if (reverse == true)
                {                    
                    Duration = 10;
                    ToWidth = lastWidth;
                    ToHeight = lastHeight;
                    this.Width = 200;
                    this.Height = 24;

				    //the distance that it has to pass from the minimized to the former size
                    HeightDistance = Math.Abs(24 - ToHeight);
                    WidthDistance = Math.Abs(200 - ToWidth);
                    //to determine how much it has to change the actual value each time
				    //divide the distance that has to be passed by the number of steps
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;

                    Resizer.ProgressChanged += new ProgressChangedEventHandler(ResizerMaximize_ProgressChanged);
                    Resizer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ResizerMaximize_RunWorkerCompleted);
                }
                else
                {
                    // Collapse shrinks from the current size toward 200 by 42. For example, 600 by
                    // 400 gives WidthStep 40 and HeightStep 35.8, reaching 200 by 42 after ten
                    // reports.
                    Duration = 10;
                    ToWidth = 200;
                    ToHeight = 42;
                    HeightDistance = Math.Abs(ActualHeight - ToHeight);
                    WidthDistance = Math.Abs(ActualWidth - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;                   

                    Resizer.ProgressChanged += new ProgressChangedEventHandler(ResizerMinimize_ProgressChanged);
                    Resizer.RunWorkerCompleted += new RunWorkerCompletedEventHandler(ResizerMinimize_RunWorkerCompleted);
                }

                // The worker only paces the steps; the resizing happens in the ProgressChanged
                // handlers. BackgroundWorker raises those on the thread that started it, here the
                // UI thread, so they may set Width and Height.
                Resizer.RunWorkerAsync();
            }
        }

        private void ResizerMinimize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width -= WidthStep;
            this.Height -= HeightStep;
        }

        private void ResizerMinimize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Snaps to the exact collapsed size to absorb rounding from the fractional steps.
            // isAnimating is cleared before minimized is set, so later user resizes clear the flag
            // again.
            this.Width = 200;
            this.Height = 42;
            UpdateLayout();
            isAnimating = false;
            minimized = true;
        }

        private void ResizerMaximize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width += WidthStep;
            this.Height += HeightStep;
        }

        private void ResizerMaximize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Ends on the exact saved size rather than the sum of the steps.
            this.Width = ToWidth;
            this.Height = ToHeight;
            isAnimating = false;
            minimized = false;
            UpdateLayout();
        }

        private void Resizer_DoWork(object sender, DoWorkEventArgs e)
        {
            // Reports progress Duration times with a pause of at least 1 ms between reports. The
            // reported percentage is unused; each report simply triggers one resize step.
            for (int i = 0; i < Duration; i++)
            {
                (sender as BackgroundWorker).ReportProgress(0);
                System.Threading.Thread.Sleep(1);
            }
        }

        #endregion

        private void Window_Closed(object sender, EventArgs e)
        {
			(ParentWindow as OctopusManagerWindow).CMD=null;
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // While this window is active, the host's keyboard accelerators are disabled so
            // keystrokes are not taken as host shortcuts; Window_Deactivated turns them back on.
            GlobalInterface.Instance.DisableAccelerators();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            GlobalInterface.Instance.EnableAccelerators();
		}

        private void Action_Drop(object sender, DragEventArgs e)
        {

            // Only drops whose shared payload Common.dragData is an ActionItem are handled. The
            // target button comes from the DataContext of the element under the drop, and the line
            // is appended to the action data at the current index. A macro in category Tools named
            // Foo adds macros.run "Tools" "Foo" plus a newline, while any other item adds
            // actionMan.executeAction with its table and action values.
            if (Common.dragData is ActionItem)
            {
                LocalButtonData lbd = (e.OriginalSource as FrameworkElement).DataContext as LocalButtonData;
                ActionData ad = lbd.buttonActionData.actionDataList[lbd.buttonActionData.currentActionData_Index];
                ActionItem ai = (ActionItem)Common.dragData;

                if (ai.isMacro == true)
                {
                    ad.command += "macros.run \"" + ai.category + "\" \"" + ai.actionName + "\"\n";
                }
                else
                {
                    ad.command += "actionMan.executeAction " + ai.table.ToString() + " \"" + ai.action.ToString() + "\"\n";
                }

            }
        }

        private void TextBox_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Allowing all effects and handling the event at the preview stage keeps the TextBox's
            // own drag logic from deciding the effect for this payload.
            e.Effects = DragDropEffects.All;
            e.Handled = true;
        }
    }
}
