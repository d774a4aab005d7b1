/*
 * Hosts a WPF tool window inside Max that lists recorded commands and saved macros, replays them,
 * and lets a spinner command be driven by mouse drag or wheel. SpinCommand_On opens undo holds and
 * captures the mouse. Each move or wheel tick then cancels the last hold, updates the spinner from
 * the cursor's offset against a fixed anchor, and re-evaluates every selected command with scene
 * redraw suspended. SpinCommand_Commit accepts the holds and SpinCommand_Off detaches the
 * handlers. SaveMacros writes macros to .chronos XML files and LoadMacros reads them back, so the
 * two must agree on element and attribute names. Closing only hides the window, and a
 * BackgroundWorker-driven animation collapses it to a small strip and back, with isAnimating
 * guarding the minimized flag.
 */
#pragma warning disable CS8981

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;

using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Interop;

using ManagedServices;
using Autodesk.Max;
using Autodesk.Max.Wrappers;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for EchoView.xaml
    /// </summary>
    public partial class EchoView : Window, INotifyPropertyChanged
    {
        // CONSTANTS
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public struct POINT
        {
            /// <summary>
            /// Sequential layout with X before Y matches the native POINT that the user32 cursor
            /// calls fill in.
            /// </summary>
            public int X;
            public int Y;
            /// <summary>
            /// Lets a native cursor position be returned as a WPF Point, as GetCursorPosition does.
            /// The values stay in raw screen coordinates with no unit conversion.
            /// </summary>
            public static implicit operator System.Windows.Point(POINT point)
            {
                return new System.Windows.Point(point.X, point.Y);
            }
        }

        /// <summary>
        /// Fills POS_DYN and POS_FIX in screen coordinates, so drag offsets are measured against
        /// the screen rather than the element.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern bool GetCursorPos(out POINT lpPoint);

        [System.Runtime.InteropServices.DllImport("User32.dll")]
        static extern bool SetCursorPos(int X, int Y);

        /// <summary>
        /// Declared with a bool wParam so SuspendDrawing and ResumeDrawing can pass false and true
        /// directly. Both ignore the int result.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(System.IntPtr hWnd, int wMsg, bool wParam, int lParam);
        const int WM_SETREDRAW = 0x000B;


        /// <summary>
        /// Resolved once when the class is first used and shared by all instances. GetAdaptiveValue
        /// and TrackWheel_MouseWheel fetch their core interface again on each call instead.
        /// </summary>
        public static IGlobal Global = GlobalInterface.Instance;
        public static IInterface13 ip = GlobalInterface.Instance.COREInterface13;


        // ANIMATION VARIABLES
        private bool spinning;
        /// <summary>
        /// The element pressed in SpinCommand_On. SpinCommand_Off needs this same reference to
        /// unhook the handlers and release capture.
        /// </summary>
        private FrameworkElement fwe;
        /// <summary>
        /// Anchor of the current drag, static and so shared by every instance. The value (0,0)
        /// means "not set": the next tracked move captures a new anchor, and SpinCommand_Off writes
        /// (0,0) back.
        /// </summary>
        private static POINT POS_FIX;
        /// <summary>
        /// Latest cursor position, rewritten on every tracked move.
        /// </summary>
        private static POINT POS_DYN;

        // COMMANDS
        private void SpinCommand_On(object sender = null, MouseButtonEventArgs e = null)
        {
            // Drops any pending holds, then opens a super hold and an inner hold, so every drag
            // starts from a fresh hold stack that SpinCommand_Commit later accepts.
            TheHold.BulkHoldCancel();
            TheHold.BeginSuperHold();
            TheHold.BeginHold();

            spinning = true;
            fwe = sender as FrameworkElement;
            // The handlers stay attached only for the duration of the drag. Capturing the mouse
            // keeps move and wheel events routed to this element while the cursor leaves its
            // bounds.
            fwe.MouseMove += TrackCursor_MouseMove;
            fwe.MouseWheel += TrackWheel_MouseWheel;
            fwe.CaptureMouse();

            // Runs one tracking pass immediately. With POS_FIX at (0,0), that pass anchors the
            // drag at the current cursor, so the first Track call gets an offset of about zero.
            TrackCursor_MouseMove(sender);
        }

        private void SpinCommand_Off(object sender = null, MouseButtonEventArgs e = null)
        {
            // The guard makes a repeated call, or a call without a prior SpinCommand_On, do
            // nothing, so fwe is never unhooked twice or used while null.
            if (spinning)
            {
                // Resetting POS_FIX to (0,0) makes the next drag capture its own anchor instead of
                // measuring from this one.
                spinning = false;
                (POS_FIX.X, POS_FIX.Y) = (0, 0);
                fwe.MouseMove -= TrackCursor_MouseMove;
                fwe.MouseWheel -= TrackWheel_MouseWheel;
                fwe.ReleaseMouseCapture();
            }
        }

        /// <summary>
        /// Accepts the holds gathered during the drag. SpinCommand_Off only ends tracking and does
        /// not touch the holds.
        /// </summary>
        private void SpinCommand_Commit(object sender = null, MouseButtonEventArgs e = null)
        {
            TheHold.BulkHoldAccept();
        }

        private void TrackCursor_MouseMove(object sender = null, System.Windows.Input.MouseEventArgs e = null)
        {
            // Each pass cancels the previous pass's hold and opens a new one before evaluating, so
            // only the latest pass remains pending when the drag is committed.
            TheHold.BulkHoldCancel();
            TheHold.BeginHold();
            // The sender's DataContext must be a Command. The cursor offset is applied only when
            // its data is a SpinnerCommand, but the selected commands are evaluated either way.
            Command command = (Command)((FrameworkElement)sender).DataContext;

            if (command.CommandData is SpinnerCommand)
            {
                SpinnerCommand spinner_command = command.CommandData as SpinnerCommand;
                GetCursorPos(out POS_DYN);

                if (POS_FIX.X == 0 && POS_FIX.Y == 0)
                {
                    POS_FIX = new POINT();
                    GetCursorPos(out POS_FIX);
                }

                // The horizontal offset is current minus anchor. The vertical offset is anchor
                // minus current, because screen Y grows downward, so moving up is positive.
                // Example: anchor (500,300) and cursor (520,280) give Track(20, 20, factor/100),
                // where factor is the viewport scale from GetAdaptiveValue.
                spinner_command.Track(POS_DYN.X - POS_FIX.X, POS_FIX.Y - POS_DYN.Y, GetAdaptiveValue() / 100);
            }

            // Scene redraw is switched off while all selected commands run, then switched back on.
            // One forced full redraw then shows the combined result instead of one redraw per
            // command.
            ip.DisableSceneRedraw();
            foreach (var item in ActionStack.SelectedItems)
            {
                (item as Command).Eval();
            }
            ip.EnableSceneRedraw();
            ip.ForceCompleteRedraw(true);
        }

        private void TrackWheel_MouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // Fetched from the global instance on every wheel event rather than taken from the
            // static ip field.
            IInterface14 ip14 = GlobalInterface.Instance.COREInterface14;

            TheHold.BulkHoldCancel();
            TheHold.BeginHold();
            Command command = (Command)((FrameworkElement)sender).DataContext;

            if (command.CommandData is SpinnerCommand)
            {
                SpinnerCommand spinner_command = command.CommandData as SpinnerCommand;
                // e.Delta is the raw wheel amount, positive when turned away from the user. No
                // adaptive scale is passed here, unlike cursor tracking.
                spinner_command.TrackWheel(e.Delta);
            }

            ip14.DisableSceneRedraw();
            foreach (var item in ActionStack.SelectedItems)
            {
                (item as Command).Eval();
            }
            ip14.EnableSceneRedraw();
            ip14.ForceCompleteRedraw(true);
        }

        Point GetScreenCanvasOffset()
        {
            int screenscount = Screen.AllScreens.Length;
            int screenCanvas_X = 2;
            int screenCanvas_Y = 0;

            for (int i = 0; i < screenscount; i++)
            {
                int current_x = Screen.AllScreens[i].Bounds.X;
                int current_y = Screen.AllScreens[i].Bounds.Y;

                if (current_x < screenCanvas_X)
                {
                    screenCanvas_X = current_x;
                }

                if (current_y < screenCanvas_Y)
                {
                    screenCanvas_Y = current_y;
                }
            }

            // The result is the top-left corner of the screen rectangle that AppSDK reports for
            // the Max main window's current screen.
            System.Windows.Rect maxscreen = AppSDK.GetMainWindowCurrentScreenPosition();
            return maxscreen.TopLeft;
        }
        /// <summary>
        /// Returns the active viewport's screen scale factor at the first selected node's position,
        /// or at the world origin when nothing is selected. TrackCursor_MouseMove divides this by
        /// 100 so the drag step follows the viewport scale at that point.
        /// </summary>
        internal static float GetAdaptiveValue()
        {
            IInterface13 ip = Global.COREInterface13;
            IViewExp vpt = ip.ActiveViewExp;

            if (ip.SelNodeCount > 0)
            {
                // Uses the node transform at time 0 and only the first selected node, whatever the
                // selection count.
                IMatrix3 selectionMatrix = ip.GetSelNode(0).GetNodeTM(0, null);
                float screenFact = vpt.GetScreenScaleFactor(selectionMatrix.Trans);
                return screenFact;
            }
            else
            {
                // An identity matrix has zero translation, so the scale is sampled at the world
                // origin.
                IMatrix3 centerMatrix = Global.Matrix3.Create();
                centerMatrix.IdentityMatrix();
                float screenFact = vpt.GetScreenScaleFactor(centerMatrix.Trans);
                return screenFact;
            }
        }

        /// <summary>
        /// Converts through the implicit POINT-to-Point operator declared above.
        /// </summary>
        public static Point GetCursorPosition()
        {
            POINT lpPoint;
            GetCursorPos(out lpPoint);
            return lpPoint;
        }

        /// <summary>
        /// Stops the window behind handle from repainting until ResumeDrawing sends the matching
        /// true message.
        /// </summary>
        public static void SuspendDrawing(IntPtr handle)
        {
            SendMessage(handle, WM_SETREDRAW, false, 0);
        }

        public static void ResumeDrawing(IntPtr handle)
        {
            SendMessage(handle, WM_SETREDRAW, true, 0);
        }



        // VARIABLES
        public static readonly DependencyProperty ActionListProperty =
            DependencyProperty.Register("ActionList", typeof(ObservableCollection<CommandEvaluator>),
                typeof(EchoView), new PropertyMetadata(new ObservableCollection<CommandEvaluator>()));

        /// <summary>
        /// The default collection in each metadata is a single instance shared by every EchoView
        /// that never assigns the property. The constructor replaces ActionList, but MacroList
        /// keeps that default.
        /// </summary>
        public static readonly DependencyProperty MacroListProperty =
            DependencyProperty.Register("MacroList", typeof(ObservableCollection<Macro>),
                typeof(EchoView), new PropertyMetadata(new ObservableCollection<Macro>()));

        /// <summary>
        /// Record_Click forwards this value to Chronos.IsRecording. Setting it here alone does not
        /// change recording.
        /// </summary>
        public static readonly DependencyProperty IsRecordingProperty =
            DependencyProperty.Register("IsRecording", typeof(bool),
                typeof(EchoView), new PropertyMetadata(false));

        /// <summary>
        /// After construction this is the same collection object as chronos.ActionList, so commands
        /// recorded by Chronos and removals made in this window act on one list.
        /// </summary>
        public ObservableCollection<CommandEvaluator> ActionList
        {
            get { return (ObservableCollection<CommandEvaluator>)GetValue(ActionListProperty); }
            set { SetValue(ActionListProperty, value); }
        }

        public ObservableCollection<Macro> MacroList
        {
            get { return (ObservableCollection<Macro>)GetValue(MacroListProperty); }
            set { SetValue(MacroListProperty, value); }
        }

        public bool IsRecording
        {
            get { return (bool)GetValue(IsRecordingProperty); }
            set { SetValue(IsRecordingProperty, value); }
        }

        /// <summary>
        /// Given to the constructor. It supplies the command list and receives the recording flag.
        /// </summary>
        public Chronos Chronos;
        /// <summary>
        /// Set to true once the window has loaded. Nothing in this class sets it back.
        /// </summary>
        internal bool running;



        // INIT
        public EchoView(Chronos chronos)
        {
            // InitializeComponent must run first so the named controls exist before LoadMacros and
            // later handlers use them.
            InitializeComponent();
            this.Chronos = chronos;
            ActionList = chronos.ActionList;

            LoadMacros();

            // Making the Max main window the owner keeps this window above it and ties minimizing
            // to it. Only the owner handle is set here, so the window need not be shown yet.
            WindowInteropHelper helper = new WindowInteropHelper(this);
            helper.Owner = AppSDK.GetMaxHWND();
            AppSDK.ConfigureWindowForMax(this);
        }



        // METHODS
        public void LoadMacros()
        {
            // Emptying the list first means repeated calls, such as each time the window becomes
            // visible, do not duplicate macros.
            MacroList.Clear();
            string macrosdir = Dir.getChronosMacrosDir();
            if (!Directory.Exists(macrosdir))
            {
                Directory.CreateDirectory(macrosdir);
            }


            // The listing is taken once, before any migration. A renamed file is therefore loaded
            // through new_file in the same pass rather than from a new listing entry.
            List<String> files = Directory.GetFiles(macrosdir).ToList<String>();
            foreach (var file in files)
            {
                // Only an extension of exactly ".xml" in lower case is migrated. Any other file
                // keeps its listed path and is tried as it is.
                String new_file = file;
                // Migrates older XML files to .chronos
                if(Path.GetExtension(file) == ".xml")
                {
                    // A legacy .xml file is renamed only when no .chronos file of the same name
                    // exists. Otherwise the .xml file stays in place and the existing .chronos
                    // file is loaded from its own entry.
                    new_file = Path.GetDirectoryName(file) + "\\" + Path.GetFileNameWithoutExtension(file) + ".chronos";
                    if(!File.Exists(new_file))
                        File.Move(file, new_file);
                    else
                        continue;
                }

                // A file is parsed only when it exists and both Xml checks accept it. Anything
                // else in the folder is skipped without a message.
                if (File.Exists(new_file) && Xml.IsValidXml(new_file) && Xml.IsValidChronos(new_file))
                {
                    XElement root = XDocument.Load(new_file).Root;
                    List<XElement> stack = root.Elements().ToList<XElement>();
                    Macro macro = new Macro();

                    // The name comes from the root attribute, not the file name, so a file renamed
                    // on disk keeps its stored macro name.
                    macro.MacroName = root.Attribute("MacroName").Value;

                    // Only SingleCommand and SpinnerCommand children become commands, in file
                    // order. Other child elements are ignored.
                    foreach (XElement element in stack)
                    {
                        if (element.Name == "SingleCommand")
                        {
                            // Script text is read from child elements and the name from a required
                            // attribute. Numeric and flag values go through the Xml helpers with
                            // the fallback values given here.
                            Command ce = new Command(new SingleCommand
                            {
                                ActionName = element.Attribute("ActionName").Value,
                                SubSelectionLevel = Xml.GetIValue(element, "SubSelectionLevel", 0),
                                ActionBlock = element.Element("Action").Value
                            });
                            macro.CommandStack.Add(ce);
                        }
                        else if (element.Name == "SpinnerCommand")
                        {
                            Command ce = new Command(new SpinnerCommand
                            {
                                ActionName = element.Attribute("ActionName").Value,
                                DistH = Xml.GetFValue(element, "DistH", 0.0f),
                                DistV = Xml.GetFValue(element, "DistV", 0.0f),
                                Wheel = Xml.GetFValue(element, "Wheel", 0.0f),
                                AxisH = Xml.GetIValue(element, "AxisH", 0),
                                AxisV = Xml.GetIValue(element, "AxisV", 0),
                                AxisD = Xml.GetIValue(element, "AxisD", 0),
                                DirH = Xml.GetIValue(element, "DirH", 0),
                                DirV = Xml.GetIValue(element, "DirV", 0),
                                DirD = Xml.GetIValue(element, "DirD", 0),
                                SubSelectionLevel = Xml.GetIValue(element, "SubSelectionLevel", 0),
                                XStepping = Xml.GetDValue(element, "XStepping", 0.0),
                                YStepping = Xml.GetDValue(element, "YStepping", 0.0),
                                XIntensity = Xml.GetDValue(element, "XIntensity", 0.0),
                                YIntensity = Xml.GetDValue(element, "YIntensity", 0.0),
                                isXAdaptive = Xml.GetBValue(element, "isXAdaptive", false),
                                isYAdaptive = Xml.GetBValue(element, "isYAdaptive", false),
                                XMin = Xml.GetDValue(element, "XMin", 0.0),
                                XMax = Xml.GetDValue(element, "XMax", 0.0),
                                YMin = Xml.GetDValue(element, "YMin", 0.0),
                                YMax = Xml.GetDValue(element, "YMax", 0.0),
                                WheelMin = Xml.GetDValue(element, "WheelMin", 0.0),
                                WheelMax = Xml.GetDValue(element, "WheelMax", 0.0),
                                PreActionBlock = element.Element("PreAction").Value,
                                ActionBlock = element.Element("Action").Value,
                                PostActionBlock = element.Element("PostAction").Value
                            });
                            macro.CommandStack.Add(ce);
                        }
                    }
                    // The macro is added even when none of its children were recognized, leaving
                    // it with an empty CommandStack.
                    MacroList.Add(macro);

                }

            }
        }

        public void SaveMacros(string MacroName, string Category = "")
        {
            // This is the same dir + name + ".chronos" path that AddToStack_Click and
            // RemoveFromStack_Click build, so the directory string has to end with a separator.
            string filesdir = Dir.getChronosMacrosDir() + MacroName + ".chronos";

            if (File.Exists(filesdir))
            {
                System.IO.FileInfo file = new System.IO.FileInfo(filesdir);
                // Clearing the read-only flag lets xdoc.Save overwrite a file that was marked
                // read-only.
                file.IsReadOnly = false;
            }

            XDocument xdoc = new XDocument();
            XElement stack = new XElement("ChronosMacro");
            xdoc.Add(stack);
            stack.Add(new XAttribute("MacroName", MacroName));

            // Writes the commands currently selected in ActionStack, not the CommandStack of any
            // Macro. AddToStack_Click fills its new macro from the same selection, so the file and
            // the list entry match.
            foreach (Command command in ActionStack.SelectedItems)
            {
                CommandData ce = command.CommandData;
                if (ce is SingleCommand)
                {
                    SingleCommand command_se = ce as SingleCommand;
                    XElement xSingleCommand = new XElement("SingleCommand");
                    xSingleCommand.Add(new XAttribute("ActionName", command_se.ActionName));

                    XElement xAction = new XElement("Action"); xAction.Value = command_se.ActionBlock;
                    xSingleCommand.Add(xAction);

                    // The level is stored as an attribute while the script text is a child
                    // element, the same split LoadMacros reads back.
                    xSingleCommand.Add(new XAttribute("SubSelectionLevel", command_se.SubSelectionLevel.ToString()));
                    stack.Add(xSingleCommand);
                }
                else if (ce is SpinnerCommand)
                {
                    SpinnerCommand command_ce = ce as SpinnerCommand;
                    XElement xSpinnerCommand = new XElement("SpinnerCommand");
                    xSpinnerCommand.Add(new XAttribute("ActionName", command_ce.ActionName));

                    XElement xPreAction = new XElement("PreAction");
                    XElement xAction = new XElement("Action");
                    XElement xPostAction = new XElement("PostAction");

                    xPreAction.Value = command_ce.PreActionBlock;
                    xAction.Value = command_ce.ActionBlock;
                    xPostAction.Value = command_ce.PostActionBlock;

                    xSpinnerCommand.Add(xPreAction);
                    xSpinnerCommand.Add(xAction);
                    xSpinnerCommand.Add(xPostAction);
                    // Every attribute name here must match the name LoadMacros reads, or that
                    // value is not found on load. Numbers use the default ToString, so their
                    // format follows the current culture.
                    xSpinnerCommand.Add(new XAttribute("DistH", command_ce.DistH.ToString()));
                    xSpinnerCommand.Add(new XAttribute("DistV", command_ce.DistV.ToString()));
                    xSpinnerCommand.Add(new XAttribute("Wheel", command_ce.Wheel.ToString()));
                    xSpinnerCommand.Add(new XAttribute("AxisH", command_ce.AxisH.ToString()));
                    xSpinnerCommand.Add(new XAttribute("AxisV", command_ce.AxisV.ToString()));
                    xSpinnerCommand.Add(new XAttribute("AxisD", command_ce.AxisD.ToString()));
                    xSpinnerCommand.Add(new XAttribute("DirH", command_ce.DirH.ToString()));
                    xSpinnerCommand.Add(new XAttribute("DirV", command_ce.DirV.ToString()));
                    xSpinnerCommand.Add(new XAttribute("DirD", command_ce.DirD.ToString()));
                    xSpinnerCommand.Add(new XAttribute("SubSelectionLevel", command_ce.SubSelectionLevel.ToString()));
                    xSpinnerCommand.Add(new XAttribute("XStepping", command_ce.XStepping.ToString()));
                    xSpinnerCommand.Add(new XAttribute("YStepping", command_ce.YStepping.ToString()));
                    xSpinnerCommand.Add(new XAttribute("XIntensity", command_ce.XIntensity.ToString()));
                    xSpinnerCommand.Add(new XAttribute("YIntensity", command_ce.YIntensity.ToString()));
                    xSpinnerCommand.Add(new XAttribute("isXAdaptive", command_ce.isXAdaptive.ToString()));
                    xSpinnerCommand.Add(new XAttribute("isYAdaptive", command_ce.isYAdaptive.ToString()));
                    xSpinnerCommand.Add(new XAttribute("XMin", command_ce.XMin.ToString()));
                    xSpinnerCommand.Add(new XAttribute("XMax", command_ce.XMax.ToString()));
                    xSpinnerCommand.Add(new XAttribute("YMin", command_ce.YMin.ToString()));
                    xSpinnerCommand.Add(new XAttribute("YMax", command_ce.YMax.ToString()));
                    xSpinnerCommand.Add(new XAttribute("WheelMin", command_ce.WheelMin.ToString()));
                    xSpinnerCommand.Add(new XAttribute("WheelMax", command_ce.WheelMax.ToString()));
                    stack.Add(xSpinnerCommand);
                }


            }

            // Save writes the whole document in one call and replaces any existing file of that
            // name.
            xdoc.Save(filesdir);
        }

        public void ExtractMacro()
        {
            // Appends the selected macro's commands to ActionList in order. These are the same
            // Command objects, not copies, so a spinner tracked from the list also changes inside
            // the macro.
            var macroSelected = MacroStack.SelectedItem;

            if (macroSelected != null)
            {
                foreach (Command commandEvaluator in (macroSelected as Macro).CommandStack)
                {
                    ActionList.Add(commandEvaluator);
                }
            }
        }


        private static void EventBasedMouseDoubleClickHandler(object sender, RoutedEventArgs e)
        {
            // Takes the Command from the element the event came from and evaluates it without
            // opening a hold, unlike ActionStack_MouseDoubleClick.
            Command action = (Command)((FrameworkElement)e.Source).DataContext;
            action.Eval();
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding instead keeps this window object alive, so it can be
            // shown again with its lists intact. CloseButton_Click ends up here too.
            Visibility = Visibility.Hidden;
            e.Cancel = true;
        }




        private void Window_Loaded(object sender, EventArgs e)
        {
            running = true;
        }

        private void EchoViewWindow_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Reloads macros from disk each time the window becomes visible, so files added or
            // removed in the folder appear when the window is reopened.
            if ((bool)e.NewValue == true)
            {
                MacroList.Clear();
                LoadMacros();
            }
        }

        private void ActionStack_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // The sender is the double-clicked ListViewItem. Its Command runs inside one hold that
            // is accepted at once, which makes it a single undo step.
            if (sender != null)
            {
                TheHold.BulkHoldCancel();
                TheHold.BeginHold();
                ((sender as System.Windows.Controls.ListViewItem).DataContext as Command).Eval();
                TheHold.AcceptHold();
            }
        }

        private void RepeatSelected_Click(object sender, RoutedEventArgs e)
        {
            // All selected commands run inside one hold, so a single undo reverts the whole
            // repeat.
            TheHold.BulkHoldCancel();
            TheHold.BeginHold();

            foreach (Command item in (ActionStack.SelectedItems))
            {
                item.Eval();
            }

            TheHold.AcceptHold();
        }

        private void ClearSelected_Click(object sender, RoutedEventArgs e)
        {
            // Removing the item at SelectedIndex also drops it from the selection, and
            // SelectedIndex moves to the next selected item. Example: with rows 1 and 3 selected,
            // row 1 goes, the old row 3 becomes row 2 and is still selected, it goes, and
            // SelectedIndex becomes -1.
            while (ActionStack.SelectedIndex != -1)
            {
                ActionList.RemoveAt(ActionStack.SelectedIndex);
            }
        }

        private void ClearAll_Click(object sender, RoutedEventArgs e)
        {
            // This clears the list shared with Chronos, not only this view's copy of it.
            ActionList.Clear();
        }

        private void AddToStack_Click(object sender, RoutedEventArgs e)
        {
            // The macro is built in memory and reaches disk only through SaveMacros at the end.
            Macro macro = new Macro();

            CreateDialog createDialog = new CreateDialog(SaveType.OCTOPUS_PRESET);
            createDialog.ShowDialog();

            if (createDialog.Ok)
            {
                // An empty name, or none from a dialog closed by its title bar, aborts without
                // saving or changing anything.
                if (string.IsNullOrEmpty(createDialog.PresetName))
                {
                    return;
                }

                string macrosdir = Dir.getChronosMacrosDir();
                if (!Directory.Exists(macrosdir))
                {
                    Directory.CreateDirectory(macrosdir);
                }
            
                // Builds the same path SaveMacros writes to, so the existence check matches the
                // file about to be written.
                string filesdir = macrosdir + createDialog.PresetName + ".chronos";
                if (File.Exists(filesdir))
                {
                    // Answering No leaves both the file and MacroList unchanged.
                    if (System.Windows.MessageBox.Show(
                        "Preset already exists. Do you want to overwrite?", "Preset already exists",
                        MessageBoxButton.YesNo
                        ) == MessageBoxResult.No)
                    {
                        return;
                    }
                    else
                    {
                        // The old file and its list entry are removed only after the user
                        // confirms. SaveMacros then writes a new file under the same name.
                        File.Delete(filesdir);
                        // FirstOrDefault picks the first macro with that name. When there is none,
                        // Remove receives null and changes nothing.
                        MacroList.Remove(MacroList.FirstOrDefault(m => m.MacroName == createDialog.PresetName));
                    }
                }

                macro.MacroName = createDialog.PresetName;

                // The selected objects themselves are added, matching what SaveMacros writes from
                // the same selection.
                foreach (CommandEvaluator commandEvaluator in ActionStack.SelectedItems)
                {
                    macro.CommandStack.Add(commandEvaluator);
                }

                // The macro is listed before its file is written.
                MacroList.Add(macro);
                SaveMacros(macro.MacroName);
            }
        }

        private void RemoveFromStack_Click(object sender, RoutedEventArgs e)
        {
            // Removal runs only when the dialog's Ok flag is true. Otherwise nothing is deleted.
            DeleteDialog deleteDialog = new DeleteDialog("Selected Macors");
            Boolean ok = deleteDialog.Ok;

            string macrosdir = Dir.getChronosMacrosDir();

            if (ok)
            {
                // Each pass handles the first selected macro. Removing it at SelectedIndex shrinks
                // the selection, so the loop ends once every selected macro is gone. This assumes
                // MacroStack shows MacroList in the same order.
                while (MacroStack.SelectedIndex != -1)
                {
                    string MacroName = (MacroStack.SelectedItem as Macro).MacroName;
                    string filesdir = macrosdir + MacroName + ".chronos";
                    if (File.Exists(filesdir))
                    {
                        System.IO.FileInfo fileinfo = new System.IO.FileInfo(filesdir);
                        // Clearing the read-only flag lets File.Delete remove the file.
                        // File.Delete does not fail when the file is already gone.
                        fileinfo.IsReadOnly = false;
                    }

                    File.Delete(filesdir);
                    MacroList.RemoveAt(MacroStack.SelectedIndex);
                }
            }
        }

        private void MacroStack_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Runs the whole macro through Macro.Eval, with no hold opened here.
            if (sender != null)
            {
                ((sender as System.Windows.Controls.ListViewItem).DataContext as Macro).Eval();
            }
        }

        private void OpenMacros_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Dir.getChronosMacrosDir());
        }
        private void ExtractMacro_Click(object sender, RoutedEventArgs e)
        {
            ExtractMacro();
        }


        private void Record_Click(object sender, RoutedEventArgs e)
        {
            // Both branches together amount to assigning IsRecording to Chronos.IsRecording.
            if (IsRecording == true)
            {
                Chronos.IsRecording = true;
            }
            else
            {
                Chronos.IsRecording = false;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged so bindings on minimized update. minimized is a plain property,
        /// not a dependency property, so it needs this call.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Tells whether the window is collapsed to its small strip. Window_StateChanged and the
        /// resize animation set it, and any resize outside an animation clears it.
        /// </summary>
        private bool _minimized = false;
        public bool minimized { 
            set {
                _minimized = value;
                NotifyPropertyChanged("minimized");
            } get { 
                return _minimized; 
            } 
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove is called only for the left button, the button it requires to be held down.
            if (e.ChangedButton == MouseButton.Left) { this.DragMove(); } // For single left click forever grabbing
        }
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // A size change that is not part of the animation counts as leaving the collapsed
            // state. During the animation, isAnimating keeps the flag as it is.
            if (!isAnimating)
            {
                minimized = false;
            }
        }

        // Minimize, Maximize and Close buttons
        internal double lastWidth;
        /// <summary>
        /// Together with lastWidth, this is the size saved before collapsing.
        /// MinimizeAnimation(true) and Window_StateChanged restore it.
        /// </summary>
        internal double lastHeight;
        /// <summary>
        /// Target size of the running animation.
        /// </summary>
        internal double ToWidth;
        internal double ToHeight;
        /// <summary>
        /// Number of resize steps, and the divisor that turns each distance into a per-step amount.
        /// </summary>
        internal double Duration;
        internal double HeightDistance;
        internal double WidthDistance;
        /// <summary>
        /// Amount added or subtracted on each progress report.
        /// </summary>
        internal double HeightStep;
        internal double WidthStep;
        /// <summary>
        /// True from the start of MinimizeAnimation until its completion handler runs.
        /// </summary>
        internal bool isAnimating = false;

        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            // Acts as a toggle. When collapsed, it animates back to the saved size. Otherwise it
            // saves the current size and collapses.
            if (minimized)
            {
                minimized = false;

                MinimizeAnimation(true);
                return;
            }

            lastWidth = this.ActualWidth;
            lastHeight = this.ActualHeight;

            MinimizeAnimation(false);
        }

        private void Window_StateChanged(object sender, EventArgs e)
        {
            // A system minimize becomes the custom collapse: the window returns to Normal and
            // shrinks to 200 by 42 instead of leaving the screen. The saved size is overwritten
            // only when not already collapsed, so a second minimize keeps the original size.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
                Focus();
                if (!minimized)
                {
                    this.lastWidth = this.ActualWidth;
                    this.lastHeight = this.ActualHeight;

                    this.Height = 42;
                    this.Width = 200;
                    minimized = true;
                }
            }
            else if (WindowState == WindowState.Maximized && minimized)
            {
                // Maximizing while collapsed restores the saved size in the Normal state rather
                // than filling the screen.
                WindowState = WindowState.Normal;

                this.Width = lastWidth;
                this.Height = lastHeight;

                minimized = false;
            }
        }

        private void MinimizeAnimation(bool reverse = false)
        {
            this.isAnimating = true;
            // DoWork runs on a pool thread and only reports progress. ProgressChanged and
            // RunWorkerCompleted are raised back on the UI thread that started the worker, which
            // is why those handlers may set Width and Height.
            using (System.ComponentModel.BackgroundWorker resizer = new System.ComponentModel.BackgroundWorker())
            {
                resizer.WorkerReportsProgress = true;
                resizer.DoWork += Resizer_DoWork;
                if (reverse)
                {
                    // Restoring first snaps to 200 by 24, then grows over ten steps. Example: a
                    // saved size of 600 by 424 gives distances of 400 and 400, so each step adds
                    // 40 to each.
                    Duration = 10;

                    ToWidth = lastWidth;
                    ToHeight = lastHeight;

                    this.Width = 200;
                    this.Height = 24;
                    HeightDistance = Math.Abs(24 - ToHeight);
                    WidthDistance = Math.Abs(200 - ToWidth);

                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;

                    resizer.ProgressChanged += ResizerMaximize_ProgressChanged;
                    resizer.RunWorkerCompleted += ResizerMaximize_RunWorkerCompleted;
                }
                else
                {
                    Duration = 10;

                    ToWidth = 200;
                    ToHeight = 42;
                    // Collapsing starts from the current size. Example: 600 by 442 down to 200 by
                    // 42 gives distances of 400 and 400, so each of the ten steps removes 40 from
                    // each.
                    HeightDistance = Math.Abs(this.ActualHeight - ToHeight);
                    WidthDistance = Math.Abs(this.ActualWidth - ToWidth);

                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;

                    resizer.ProgressChanged += ResizerMinimize_ProgressChanged;
                    resizer.RunWorkerCompleted += ResizerMinimize_RunWorkerCompleted;
                }
                resizer.RunWorkerAsync();
            }
        }

        private void ResizerMinimize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width -= WidthStep;
            this.Height -= HeightStep;
        }

        private void ResizerMinimize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Snaps to the exact collapsed size in case the progress steps did not land on it,
            // then clears isAnimating and marks the window collapsed.
            this.Width = 200;
            this.Height = 42;
            this.UpdateLayout();
            this.isAnimating = false;
            this.minimized = true;
        }

        private void ResizerMaximize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.Width += WidthStep;
            this.Height += HeightStep;
        }

        private void ResizerMaximize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Snaps to the saved size in case the steps fell short of it or overshot it.
            this.Width = ToWidth;
            this.Height = ToHeight;
            this.isAnimating = false;
            this.minimized = false;

            this.UpdateLayout();
        }

        private void Resizer_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // Reports once per step with a 1 ms pause between reports. The progress value 0 is
            // unused, since each handler applies a fixed step.
            for (int i = 0; i < Duration; i++)
            {
                (sender as System.ComponentModel.BackgroundWorker).ReportProgress(0);
                System.Threading.Thread.Sleep(1);
            }
        }
    }
}
