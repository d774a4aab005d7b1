using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;
using Autodesk.Max;
using ManagedServices;

namespace Octopus
{
    /// <summary>
    /// One pie menu: a preset's eight buttons around the cursor in a borderless window over the
    /// screen. StartOctopus shows it and returns only when it is closed, so a button's script can
    /// open another menu while this one is open.
    /// </summary>
    public class octopus
    {
        #region VARS

        public octopus callerOctopus { get; set; }
        public StartState StartState { get; set; } = StartState.DEFAULT;
        public ButtonState ButtonState { get; set; } = ButtonState.NONE;
        public ButtonState ReleaseState { get; set; } = ButtonState.NONE;
        public SessionState SessionState { get; set; } = SessionState.NONE;
        public CommitState CommitState { get; set; } = CommitState.COMMITTED;

        private readonly GlobalButtonData gbd = new GlobalButtonData();
        private readonly ButtonColorData bcd = new ButtonColorData();
        private readonly List<ButtonDataContext> bdcList = new List<ButtonDataContext>();
        private readonly Array actionButtons = new actionButton[8];
        private exitButton exitBtn;
        private Window window;
        private Canvas canvas;
        private TrackLine trackLine;
        private DispatcherFrame frame;

        // The press that is being handled: its button, the point it started at, and the spinner
        // it became once the mouse moved.
        private actionButton pressedButton;
        private EchoView.POINT pressPoint;
        private SpinnerCommand spinnerCommand;
        private ActionData spinnerAction;
        private SpinnerValueIndicator spinnerIndicator;
        private actionButton hotButton;

        #endregion

        public octopus(string name)
        {
            for (int i = 0; i < 8; i++)
            {
                bdcList.Add(new ButtonDataContext { globalButtonData = gbd, buttonColorData = bcd, localButtonData = new LocalButtonData() });
            }
        }

        #region Events

        public class OctopusExecutedEventArgs : EventArgs
        {
            public CommandData CommandData { get; set; }
        }

        public event OctopusInspector.OctopusExecutedEventHandler OnOctopusExecuted;

        private void Executed(CommandData commandData)
        {
            OnOctopusExecuted?.Invoke(this, new OctopusExecutedEventArgs { CommandData = commandData });
        }

        #endregion

        #region Start and Close

        /// <summary>
        /// Loads the preset (an empty name shows again what is loaded), places the menu at the
        /// cursor and shows it until Close ends it.
        /// </summary>
        public void StartOctopus(string name, octopus previous, StartState state)
        {
            StartState = state;
            callerOctopus = previous;

            // The buttons exist before the preset loads, so its colours and sizes reach them.
            if (window == null)
            {
                BuildWindow();
            }

            if (!string.IsNullOrEmpty(name))
            {
                OctopusManagerWindow.LoadPreset(name, gbd, bcd, bdcList);
                OctopusManagerWindow.SelectIcons(bdcList, Icon.GenIconList());
            }

            ButtonState = ButtonState.NONE;
            ReleaseState = ButtonState.NONE;
            pressedButton = null;
            hotButton?.FadeMouseLeave();
            hotButton = null;

            window.Left = SystemParameters.VirtualScreenLeft;
            window.Top = SystemParameters.VirtualScreenTop;
            window.Width = SystemParameters.VirtualScreenWidth;
            window.Height = SystemParameters.VirtualScreenHeight;

            // The cursor is in screen pixels, the canvas in window units.
            EchoView.GetCursorPos(out EchoView.POINT cursor);
            gbd.ButtonXOrigin = cursor.X / ScaleFactor.scaleFactor - window.Left;
            gbd.ButtonYOrigin = cursor.Y / ScaleFactor.scaleFactor - window.Top;
            Canvas.SetLeft(exitBtn, gbd.ButtonXOrigin - 10);
            Canvas.SetTop(exitBtn, gbd.ButtonYOrigin - 10);

            foreach (actionButton button in actionButtons)
            {
                button.Visibility = ((ButtonDataContext)button.DataContext).localButtonData.IsActive ? Visibility.Visible : Visibility.Hidden;
            }

            if (trackLine != null)
            {
                canvas.Children.Remove(trackLine.trackLine);
                trackLine = null;
            }
            if (gbd.TrackLine)
            {
                trackLine = new TrackLine(canvas, new Point(gbd.ButtonXOrigin, gbd.ButtonYOrigin));
            }

            SessionState = SessionState.OPEN;
            window.Show();
            window.Activate();

            frame = new DispatcherFrame();
            Dispatcher.PushFrame(frame);
        }

        /// <summary>
        /// Hides the menu and ends its StartOctopus. A spinner hold that is still open is
        /// cancelled.
        /// </summary>
        public void Close(CloseState state)
        {
            if (CommitState == CommitState.OPEN)
            {
                pressedButton?.FadeToDefault();
                EndSpinner();
                TheHold.BulkHoldCancel();
            }

            pressedButton = null;
            SessionState = SessionState.NONE;
            if (window != null)
            {
                window.ReleaseMouseCapture();
                window.Hide();
            }
            if (frame != null)
            {
                frame.Continue = false;
                frame = null;
            }
        }

        /// <summary>
        /// Builds the window once; Close only hides it, so it is shown again next time.
        /// </summary>
        private void BuildWindow()
        {
            window = new Window
            {
                WindowStyle = WindowStyle.None,
                AllowsTransparency = true,
                // Not fully transparent, so that a press or release anywhere over the screen
                // reaches the menu.
                Background = new SolidColorBrush(Color.FromArgb(1, 0, 0, 0)),
                Topmost = true,
                ShowInTaskbar = false,
                ResizeMode = ResizeMode.NoResize
            };
            WindowInteropHelper helper = new WindowInteropHelper(window);
            helper.Owner = AppSDK.GetMaxHWND();
            AppSDK.ConfigureWindowForMax(window);

            canvas = new Canvas();
            window.Content = canvas;

            exitBtn = new exitButton();
            canvas.Children.Add(exitBtn);

            for (int i = 0; i < 8; i++)
            {
                actionButton button = new actionButton(this);
                button.DataContext = bdcList[i];
                // The button's own enter and leave handlers read HotZones from it.
                button.BtnDatGlobal = gbd;
                actionButtons.SetValue(button, i);
                canvas.Children.Add(button);
            }

            gbd.actionButtons = actionButtons;
            bcd.actionButtons = actionButtons;
            gbd.exitBtn = exitBtn;
            bcd.exitBtn = exitBtn;
            exitBtn.BtnColorData = bcd;
            exitBtn.BtnDatGlobal = gbd;

            spinnerIndicator = new SpinnerValueIndicator { Visibility = Visibility.Hidden, IsHitTestVisible = false };
            canvas.Children.Add(spinnerIndicator);

            exitBtn.MouseLeftButtonUp += (sender, e) => { e.Handled = true; Close(CloseState.CLOSE); };
            window.PreviewMouseDown += Window_PreviewMouseDown;
            window.MouseMove += Window_MouseMove;
            window.MouseUp += Window_MouseUp;
            window.MouseWheel += Window_MouseWheel;
            window.KeyUp += Window_KeyUp;
        }

        #endregion

        #region Mouse and keys

        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (IsInside<exitButton>(e.OriginalSource as DependencyObject) != null || spinnerCommand != null)
            {
                return;
            }

            pressedButton = gbd.HotZones ? hotButton : IsInside<actionButton>(e.OriginalSource as DependencyObject);
            if (pressedButton != null)
            {
                ButtonState = ActionStates.GetSingleActionState();
                EchoView.GetCursorPos(out pressPoint);
                window.CaptureMouse();
            }
        }

        private void Window_MouseMove(object sender, MouseEventArgs e)
        {
            Point position = e.GetPosition(canvas);
            trackLine?.Track(position);
            if (gbd.HotZones && pressedButton == null)
            {
                int zone = ActionStates.GetHotZone(position.X - gbd.ButtonXOrigin, position.Y - gbd.ButtonYOrigin, gbd.ButtonXPosMod, gbd.ButtonYPosMod, 10);
                actionButton button = zone < 0 ? null : (actionButton)actionButtons.GetValue(zone);
                if (button != null && !((ButtonDataContext)button.DataContext).localButtonData.IsActive)
                {
                    button = null;
                }
                if (button != hotButton)
                {
                    hotButton?.FadeMouseLeave();
                    button?.FadeMouseEnter();
                    hotButton = button;
                }
            }

            if (pressedButton == null)
            {
                return;
            }

            EchoView.GetCursorPos(out EchoView.POINT cursor);
            if (spinnerCommand == null)
            {
                bool moved = Math.Abs(cursor.X - pressPoint.X) > SystemParameters.MinimumHorizontalDragDistance
                    || Math.Abs(cursor.Y - pressPoint.Y) > SystemParameters.MinimumVerticalDragDistance;
                if (!moved || !StartSpinner())
                {
                    return;
                }
            }

            // Screen Y grows downward, so Y is flipped to make upward drags positive.
            spinnerCommand.Track(cursor.X - pressPoint.X, pressPoint.Y - cursor.Y, EchoView.GetAdaptiveValue() / 100);
            Canvas.SetLeft(spinnerIndicator, position.X + 16);
            Canvas.SetTop(spinnerIndicator, position.Y + 16);
            EvalSpinner();
        }

        private void Window_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (spinnerCommand != null)
            {
                spinnerCommand.TrackWheel(e.Delta);
                EvalSpinner();
                return;
            }

            if (gbd.OctopusFriendActive)
            {
                string friend = e.Delta > 0 ? gbd.OctopusFriendTop : gbd.OctopusFriendBottom;
                if (!string.IsNullOrEmpty(friend))
                {
                    Close(CloseState.CLOSE);
                    OctopusInspector.OI.ShiftOctopus(friend);
                }
            }
        }

        private void Window_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (pressedButton == null)
            {
                return;
            }

            actionButton button = pressedButton;
            pressedButton = null;
            window.ReleaseMouseCapture();
            ReleaseState = ButtonState;
            LocalButtonData localButtonData = ((ButtonDataContext)button.DataContext).localButtonData;

            ActionData action;
            if (spinnerCommand != null)
            {
                action = spinnerAction;
                SpinnerCommand command = spinnerCommand;
                EndSpinner();
                TheHold.BulkHoldAccept();
                button.FadeToDefault();
                Executed(command);
            }
            else
            {
                int slot = ActionStates.GetActionSlot(ButtonState);
                if (slot < 0 || !localButtonData.buttonActionData.actionDataList[slot].active)
                {
                    return;
                }
                action = localButtonData.buttonActionData.actionDataList[slot];
                SingleCommand command = new SingleCommand { ActionName = localButtonData.ButtonText, ActionBlock = action.command };
                command.ExecutePreprocessor();
                TheHold.BeginHold();
                new Command(command).Eval();
                TheHold.AcceptHold();
                Executed(command);
            }

            if (gbd.CloseOnCommit || action.InstantClose)
            {
                Close(CloseState.CLOSE);
            }
        }

        /// <summary>
        /// With OnHold the menu lives only while the key that opened it is held.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (gbd.OnHold)
            {
                Close(CloseState.CLOSE);
            }
        }

        #endregion

        #region Spinner

        /// <summary>
        /// Turns the press into a drag of the spinner slot of its mouse button, as Echo's
        /// spinner drag does. False when that slot is not active, and the press stays a click.
        /// </summary>
        private bool StartSpinner()
        {
            ButtonState spinnerState = ActionStates.GetSpinnerActionState();
            LocalButtonData localButtonData = ((ButtonDataContext)pressedButton.DataContext).localButtonData;
            int slot = ActionStates.GetActionSlot(spinnerState);
            if (slot < 0 || !localButtonData.buttonActionData.actionDataList[slot].active)
            {
                return false;
            }
            ButtonState = spinnerState;

            ActionData action = localButtonData.buttonActionData.actionDataList[slot];
            AxisHelper axis = new AxisHelper();
            spinnerAction = action;
            spinnerCommand = new SpinnerCommand
            {
                ActionName = localButtonData.ButtonText,
                PreActionBlock = action.command_pre,
                ActionBlock = action.command,
                PostActionBlock = action.command_post,
                XStepping = action.XStepping,
                YStepping = action.YStepping,
                XIntensity = action.XIntensity,
                YIntensity = action.YIntensity,
                isXAdaptive = action.isXAdaptive,
                isYAdaptive = action.isYAdaptive,
                XMin = action.XMin,
                XMax = action.XMax,
                YMin = action.YMin,
                YMax = action.YMax,
                WheelMin = action.WheelMin,
                WheelMax = action.WheelMax,
                Wheel = (float)action.WheelDef,
                AxisH = axis.Axis_H,
                AxisV = axis.Axis_V,
                AxisD = axis.Axis_D,
                DirH = axis.Dir_H,
                DirV = axis.Dir_V,
                DirD = axis.Dir_D
            };
            spinnerCommand.ExecutePreprocessor();

            pressedButton.FadeToSpinner();
            // The super hold wraps the whole drag, so it is undone in one step once accepted.
            TheHold.BulkHoldCancel();
            TheHold.BeginSuperHold();
            TheHold.BeginHold();
            CommitState = CommitState.OPEN;
            spinnerIndicator.Visibility = Visibility.Visible;
            return true;
        }

        /// <summary>
        /// Each evaluation replaces the previous one: its hold is cancelled and a new one opened.
        /// </summary>
        private void EvalSpinner()
        {
            TheHold.BulkHoldCancel();
            TheHold.BeginHold();

            spinnerIndicator.XValue = spinnerCommand.DistH;
            spinnerIndicator.YValue = spinnerCommand.DistV;
            spinnerIndicator.WheelValue = spinnerCommand.Wheel;

            IInterface13 ip = GlobalInterface.Instance.COREInterface13;
            if (spinnerAction.SceneRedraw)
            {
                ip.DisableSceneRedraw();
            }
            new Command(spinnerCommand).Eval();
            if (spinnerAction.SceneRedraw)
            {
                ip.EnableSceneRedraw();
            }
            ip.ForceCompleteRedraw(true);
        }

        private void EndSpinner()
        {
            spinnerCommand = null;
            spinnerAction = null;
            spinnerIndicator.Visibility = Visibility.Hidden;
            CommitState = CommitState.COMMITTED;
        }

        #endregion

        /// <summary>
        /// The element of type T that holds the given element, or null.
        /// </summary>
        private static T IsInside<T>(DependencyObject element) where T : DependencyObject
        {
            while (element != null && !(element is T))
            {
                element = element is Visual ? VisualTreeHelper.GetParent(element) : LogicalTreeHelper.GetParent(element);
            }
            return element as T;
        }
    }
}
