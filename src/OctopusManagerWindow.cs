/*
 * Runs the preset manager window. It builds an eight-button radial preview on prevCanvas, loads a
 * named preset file from the template directory into the shared gbd, bcd and per-button data, and
 * writes those same objects back out as XML on save. Each preview button, its pie switch and its
 * grid row are wired to one ButtonDataContext, so an edit made through any of them shows in the
 * others and is what SaveOctopus writes. Common.DataChanged and Common.DataCheckActive drive the
 * unsaved-changes prompt: create, load, duplicate and close call IsDataChanged before replacing
 * data, and most flows clear DataChanged afterwards. The command editor, action browser and
 * settings windows are each created on first use and kept in fields. Closing the window saves the
 * Checker setting and disposes bindings and shared static state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using static ManagedServices.AppSDK;
using System.Windows.Interop;
using System.Collections.ObjectModel;
using System.Windows.Documents;
using System.Diagnostics;
using System.Windows.Input;
using Autodesk.Max;
using Octopus;
using System.Runtime.CompilerServices;
using System.CodeDom.Compiler;
using System.Windows.Markup;
using System.ComponentModel;
using System.Windows.Data;

namespace Octopus
{
    public partial class OctopusManagerWindow : Window, INotifyPropertyChanged, IDisposable
    {
        #region VARS

        /// <summary>
        /// Preset-wide settings shared by all eight buttons: shape, shadow, layout, animation,
        /// behavior, friend, flash and icon hue values. InitOctopusManager puts this one instance
        /// into every button context. LoadOctopus passes it to LoadPreset to be filled, and
        /// SaveOctopus reads it back, so replacing the instance would split what is shown from what
        /// is saved.
        /// </summary>
        public GlobalButtonData gbd{ get; set; } = new GlobalButtonData();
        /// <summary>
        /// Base and mouse-over colors of the preset, one instance shared by every button context.
        /// The copy/paste color handlers read and write it directly, and SaveOctopus turns each
        /// byte channel into an attribute.
        /// </summary>
        public ButtonColorData bcd { get; set; } = new ButtonColorData();
        /// <summary>
        /// The eight per-button data objects. The grid binds to this list, and SaveOctopus writes
        /// its entries in list order. ActionSwap_Drop exchanges entries, so after a swap the saved
        /// order follows the new positions on the canvas.
        /// </summary>
        public ButtonDataList btnsData { get; set; } = new ButtonDataList();
        /// <summary>
        /// Eight preview buttons, filled by PreviewOctopus. The field is typed as System.Array, so
        /// access goes through GetValue/SetValue with casts. Slot i is the button whose pie switch
        /// is rotated by 90 + 45·i degrees.
        /// </summary>
        internal Array actionButtons = new actionButton[8];
        /// <summary>
        /// Pie switches parallel to actionButtons: index i belongs to button i. The MouseEnter
        /// handler finds a switch's slot by its position here.
        /// </summary>
        internal Array actionButtonPieSwitches = new PieSwitch[8];
        /// <summary>
        /// Template folder of this window. Paths built here append the preset name and ".octopus"
        /// directly to it, while LoadPreset inserts a backslash between folder and name.
        /// </summary>
        private string octopusTemplateDir = Dir.getOctopusTemplateDir();

        /// <summary>
        /// One command editor is reused for all buttons. Once it exists, the edit handlers only
        /// swap its DataContext instead of opening another window.
        /// </summary>
        internal CommandEditor CMD;
        /// <summary>
        /// Created by the first MAB_Click; while it is set, further clicks do nothing.
        /// </summary>
        internal MaxActionBrowserWindow MAB;
        /// <summary>
        /// Created by the first SAL_Click. File_Drop asks it to reload layout presets when .layout
        /// files are dropped while it is open.
        /// </summary>
        internal OctopusSettingsWindow SAL;
        /// <summary>
        /// Owning manager, assigned after initialization. The close handler clears its OMW
        /// reference.
        /// </summary>
        public OctopusManager OM;

        #region CopyPaste
        /// <summary>
        /// Snapshots for the toolbar copy/paste of whole-preset sections. Each stays null until its
        /// copy handler runs, and each paste handler skips a null snapshot, so pasting before
        /// copying does nothing.
        /// </summary>
        internal ColorCopyObject ColorCopyObject;
        internal LayoutCopyObject LayoutCopyObject;
        internal AnimationCopyObject AnimationCopyObject;
        internal BehaviorCopyObject BehaviorCopyObject;
        internal IconColorCopyObject IconColorCopyObject;
        internal ShadowCopyObject ShadowCopyObject;

        /// <summary>
        /// Holders for per-button copy/paste from a preview button's context menu. Global holds
        /// copies of the clicked button's global and color data, Local one LocalButtonData copy,
        /// Single one click action and Spinner one spinner action. Every copy handler clears its
        /// list first, so a list holds only the latest copy.
        /// </summary>
        private List<ICopyPaste> _CopyPasteListGlobal = new List<ICopyPaste>();
        private List<ICopyPaste> _CopyPasteListLocal = new List<ICopyPaste>();
        private List<ICopyPaste> _CopyPasteListSingle = new List<ICopyPaste>();
        private List<ICopyPaste> _CopyPasteListSpinner = new List<ICopyPaste>();

        public List<ICopyPaste> CopyPasteListGlobal
        {
            get { return _CopyPasteListGlobal; }
            set { _CopyPasteListGlobal = value; }
        }
        public List<ICopyPaste> CopyPasteListLocal
        {
            get { return _CopyPasteListLocal; }
            set { _CopyPasteListLocal = value; }
        }
        public List<ICopyPaste> CopyPasteListSingle
        {
            get { return _CopyPasteListSingle; }
            set { _CopyPasteListSingle = value; }
        }      
        public List<ICopyPaste> CopyPasteListSpinner
        {
            get { return _CopyPasteListSpinner; }
            set { _CopyPasteListSpinner = value; }
        }
        #endregion

        /// <summary>
        /// Centre button of the preview. It is created once in PreviewOctopus and placed at the
        /// canvas centre after the first render.
        /// </summary>
        internal exitButton exitBtn;

        /// <summary>
        /// Icon choices offered in every button's left, right and centre icon lists. ExtractIcons
        /// rebuilds it from disk. File_Drop appends dropped PNGs with an ID equal to the count
        /// before the add.
        /// </summary>
        private ObservableCollection<Icon> _iconList = Octopus.Icon.GenIconList();
        public ObservableCollection<Icon> iconList
        {
            get { return _iconList; }
            // Raising the notification lets bindings pick up a replaced list, as happens when
            // ExtractIcons assigns a freshly generated one.
            set
            {
                _iconList = value;
                NotifyPropertyChanged("iconList");
            }
        }

        /// <summary>
        /// Backed by CheckerProperty. The constructor loads it from the "Manager" config section,
        /// and the close handler writes it back; Checker_Click toggles it.
        /// </summary>
        public bool Checker
        {
            get { return (bool)GetValue(CheckerProperty); }
            set { SetValue(CheckerProperty, value); }
        }

        public static readonly DependencyProperty CheckerProperty = DependencyProperty.Register("Checker", typeof(bool), typeof(OctopusManagerWindow));

        #endregion

        #region Methods

        #region Octopus Preset PreView
        /// <summary>
        /// Converts degrees to radians; for example, 45 gives π/4 ≈ 0.785.
        /// </summary>
        public double degToRad(double angle)
        {
            return Math.PI * angle / 180.0;
        }
        /// <summary>
        /// Inverse of degToRad; for example, π/2 gives 90.
        /// </summary>
        public double radToDeg(double angle)
        {
            return (angle * (180.0 / Math.PI));
        }

        /// <summary>
        /// Prompts only when data checks are active and something changed. Yes saves under the name
        /// now in OctopusTemplate.Text. No does not clear DataChanged; the callers clear it
        /// themselves after they replace or reload the data.
        /// </summary>
        public void IsDataChanged()
        {
            if (Common.DataCheckActive && Common.DataChanged)
            {
                if (MessageBox.Show("You forgot to save you changes. Do you want to save now?", "Data change has occured", MessageBoxButton.YesNo) == MessageBoxResult.Yes)
                {
                    SaveOctopus();
                }
            }
        }

        #endregion

        #region Main Methodes

        #region Octopus Preset PreView

        /// <summary>
        /// Creates the eight buttons and switches for empty slots and adds them to the canvas.
        /// Positions are not set here: the ContentRendered handler subscribed first does that once
        /// ActualWidth and ActualHeight are known. The canvas stays hidden until then, so the user
        /// never sees unplaced buttons.
        /// </summary>
        public void PreviewOctopus()
        {
            ContentRendered += OctopusManagerWindow_ContentRendered;
            prevCanvas.Visibility = Visibility.Hidden;

            // The exit button is created once. An existing one is taken off the canvas before the
            // Add below, because a WPF element cannot be added to the same panel twice.
            if (exitBtn == null)
            {
                exitBtn = new exitButton();
            }
            else
                prevCanvas.Children.Remove(exitBtn);

            prevCanvas.Children.Add(exitBtn);

            // One pass per slot. Slot i gets Id i+1, a switch and a context menu the first time
            // through.
            for (int i = 0; i < 8; i++)
            {
                // Add Octopus to Canvas in Manager
                if (actionButtons.GetValue(i) == null)
                {
                    // Each button is both a drag source, started on left mouse down, and a drop
                    // target. Both Drop handlers run on every drop; each checks the type held in
                    // Common.dragData, so only the one for an action item or for another button
                    // acts.
                    actionButton tmpBtn = new actionButton(null);
                    tmpBtn.PreviewMouseLeftButtonDown += ActionButton_PreviewMouseLeftButtonDown;
                    tmpBtn.AllowDrop = true;
                    tmpBtn.Drop += Action_Drop;
                    tmpBtn.Drop += ActionSwap_Drop;
                    tmpBtn.MouseEnter += ActionButton_MouseEnter;

                    // A ring segment from radius 12 to 22 spanning 45°, one eighth of a circle, so
                    // the eight switches form a full ring around the centre. Releasing the left
                    // mouse on it toggles the button's IsActive.
                    PieSwitch isActiveSwitch = new PieSwitch();
                    isActiveSwitch.InnerRadius = 12;
                    isActiveSwitch.OuterRadius = 22;
                    isActiveSwitch.Angle = 45;
                    isActiveSwitch.PreviewMouseLeftButtonUp += IsActive_Click;
                    isActiveSwitch.MouseEnter += PieSwitch_MouseEnter;
                    // Stored at the same index as its button so the two arrays stay aligned.
                    actionButtonPieSwitches.SetValue(isActiveSwitch, i);

                    actionButtons.SetValue(tmpBtn, i);
                    // The button's own local data gets a 1-based Id string: slot 0 is "1" and slot
                    // 7 is "8".
                    tmpBtn.BtnDatLocal.Parent = tmpBtn;
                    tmpBtn.BtnDatLocal.Id = (i + 1).ToString();

                    prevCanvas.Children.Add(tmpBtn);
                    prevCanvas.Children.Add(isActiveSwitch);
                    #region ActionButton ContextMenu
                    // The four edit entries choose the action slot the command editor opens on:
                    // left click 0, left spinner 1, right click 2, right spinner 3. Their handlers
                    // set currentActionData_Index to that value before the editor shows.
                    MenuItem mnuLC = new MenuItem();
                    MenuItem mnuRC = new MenuItem();
                    MenuItem mnuLCS = new MenuItem();
                    MenuItem mnuRCS = new MenuItem();

                    mnuLC.Header = "Edit Left Click";
                    mnuRC.Header = "Edit Right Click";
                    mnuLCS.Header = "Edit Left Click Spinner";
                    mnuRCS.Header = "Edit Right Click Spinner";

                    // The same two bitmaps serve as icons for the click and spinner entries of
                    // each mouse side.
                    BitmapImage icon_lmb = new BitmapImage(new Uri("../Resources/mouse_icons/mouse_left.png", UriKind.Relative));
                    BitmapImage icon_rmb = new BitmapImage(new Uri("../Resources/mouse_icons/mouse_right.png", UriKind.Relative));

                    mnuLC.Icon = new System.Windows.Controls.Image { Source = icon_lmb };
                    mnuRC.Icon = new System.Windows.Controls.Image { Source = icon_rmb };
                    mnuLCS.Icon = new System.Windows.Controls.Image { Source = icon_lmb };
                    mnuRCS.Icon = new System.Windows.Controls.Image { Source = icon_rmb };

                    // Copy and paste entries go through the CopyPasteList fields. Single covers
                    // slots 0 and 2 and Spinner covers slots 1 and 3. Because left and right share
                    // one list, an action copied from one side can be pasted onto the other.
                    MenuItem mnuCopyGlobal = new MenuItem();
                    MenuItem mnuPasteGlobal = new MenuItem();

                    mnuCopyGlobal.Header = "Copy Global";
                    mnuPasteGlobal.Header = "Paste Global";

                    MenuItem mnuCopyLocal = new MenuItem();
                    MenuItem mnuPasteLocal = new MenuItem();

                    mnuCopyLocal.Header = "Copy Local";
                    mnuPasteLocal.Header = "Paste Local";

                    MenuItem mnuCopyActionLC = new MenuItem();
                    MenuItem mnuPasteActionLC = new MenuItem();

                    mnuCopyActionLC.Header = "Copy Left Single";
                    mnuPasteActionLC.Header = "Paste Left Single";

                    MenuItem mnuCopyActionRC = new MenuItem();
                    MenuItem mnuPasteActionRC = new MenuItem();

                    mnuCopyActionRC.Header = "Copy Right Single";
                    mnuPasteActionRC.Header = "Paste Right Single";

                    MenuItem mnuCopyActionLCS = new MenuItem();
                    MenuItem mnuPasteActionLCS = new MenuItem();

                    mnuCopyActionLCS.Header = "Copy Left Spinner";
                    mnuPasteActionLCS.Header = "Paste Left Spinner";

                    MenuItem mnuCopyActionRCS = new MenuItem();
                    MenuItem mnuPasteActionRCS = new MenuItem();

                    mnuCopyActionRCS.Header = "Copy Rgiht Spinner";
                    mnuPasteActionRCS.Header = "Paste Right Spinner";

                    // The edit entries are attached through explicit RoutedEventHandler delegates.
                    // The copy/paste entries below use method group conversion, which has the same
                    // effect.
                    mnuLC.Click += new RoutedEventHandler(this.ActionButtonLC_Click);
                    mnuRC.Click += new RoutedEventHandler(this.ActionButtonRC_Click);
                    mnuLCS.Click += new RoutedEventHandler(this.ActionButtonLCS_Click);
                    mnuRCS.Click += new RoutedEventHandler(this.ActionButtonRCS_Click);

                    mnuCopyGlobal.Click += ICopyPaste_CopyGlobal_Click;
                    mnuPasteGlobal.Click += ICopyPaste_PasteGlobal_Click;

                    mnuCopyLocal.Click += ICopyPaste_CopyLocal_Click;
                    mnuPasteLocal.Click += ICopyPaste_PasteLocal_Click;

                    mnuCopyActionLC.Click += ICopyPaste_CopyAction_SingleL_Click;
                    mnuPasteActionLC.Click += ICopyPaste_PasteAction_SingleL_Click;

                    mnuCopyActionRC.Click += ICopyPaste_CopyAction_SingleR_Click;
                    mnuPasteActionRC.Click += ICopyPaste_PasteAction_SingleR_Click;

                    mnuCopyActionLCS.Click += ICopyPaste_CopyAction_SpinnerL_Click;
                    mnuPasteActionLCS.Click += ICopyPaste_PasteAction_SpinnerL_Click;

                    mnuCopyActionRCS.Click += ICopyPaste_CopyAction_SpinnerR_Click;
                    mnuPasteActionRCS.Click += ICopyPaste_PasteAction_SpinnerR_Click;

                    // Menu order: the four edit entries first, then one separator-delimited
                    // copy/paste pair per group.
                    ContextMenu cmActionButton = new ContextMenu();
                    cmActionButton.Items.Add(mnuLC);
                    cmActionButton.Items.Add(mnuLCS);
                    cmActionButton.Items.Add(mnuRC);
                    cmActionButton.Items.Add(mnuRCS);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyGlobal);
                    cmActionButton.Items.Add(mnuPasteGlobal);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyLocal);
                    cmActionButton.Items.Add(mnuPasteLocal);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyActionLC);
                    cmActionButton.Items.Add(mnuPasteActionLC);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyActionRC);
                    cmActionButton.Items.Add(mnuPasteActionRC);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyActionLCS);
                    cmActionButton.Items.Add(mnuPasteActionLCS);
                    cmActionButton.Items.Add(new Separator());
                    cmActionButton.Items.Add(mnuCopyActionRCS);
                    cmActionButton.Items.Add(mnuPasteActionRCS);

                    // The menu's PlacementTarget becomes this button. The edit handlers use it to
                    // find the button's data, and the menu items inherit the button's DataContext
                    // through it.
                    tmpBtn.ContextMenu = cmActionButton;
                    #endregion
                }
                else
                {
                    prevCanvas.Children.Remove(((actionButton)actionButtons.GetValue(i)));
                } // end if
            } // end for
        }
        /// <summary>
        /// Runs once after the first render, when the canvas has real size. For example, a 400 ×
        /// 300 canvas gives a centre of (200, 150), and the exit button's corner goes to (190,
        /// 140).
        /// </summary>
        private void OctopusManagerWindow_ContentRendered(object sender, EventArgs e)
        {
            #region Button Position
            double iPlacementDeg = 45;
            double curDeg = 0;

            double X = prevCanvas.ActualWidth / 2;
            double Y = prevCanvas.ActualHeight / 2;


            Canvas.SetLeft(exitBtn, X - 10);
            Canvas.SetTop(exitBtn, Y - 10);

            // Slot i's switch is rotated by 90 + 45·i degrees: slot 0 at 90°, slot 1 at 135°, and
            // slot 7 at 405°, which is the same as 45°. Every switch shares the centre as its
            // anchor.
            for (int i = 0; i < 8; i++)
            {
                actionButton _btn = (actionButton)actionButtons.GetValue(i);
                PieSwitch _switch = (PieSwitch)actionButtonPieSwitches.GetValue(i);
                double iX = Math.Sin(degToRad(curDeg));
                double iY = Math.Cos(degToRad(curDeg));

                Canvas.SetLeft(_switch, X);
                Canvas.SetTop(_switch, Y);
                _switch.RotationAngle = curDeg+90;

                curDeg += iPlacementDeg;

                // The button context comes from InitOctopusManager, which runs in the constructor
                // before any render. Every context holds the window's single gbd, so each pass
                // writes the same centre into it.
                GlobalButtonData btnDataGlobal = ((ButtonDataContext)_btn.DataContext).globalButtonData;

                btnDataGlobal.ButtonXOrigin = X;
                btnDataGlobal.ButtonYOrigin = Y;
            }

            // Shown only after all switches are placed. The handler then removes itself so later
            // renders do not reposition anything. DataChanged is cleared so these layout writes do
            // not count as user edits.
            prevCanvas.Visibility = Visibility.Visible;

            ContentRendered -= OctopusManagerWindow_ContentRendered;
            Common.DataChanged = false;
            #endregion
        }

        #endregion

        #region Preset Handling
        /// <summary>
        /// Writes a new preset file filled with the default values below, reloads the preset list,
        /// points it at the new entry and registers its macro. If a file with that name already
        /// exists, it is left untouched and nothing else happens. Cancelling the dialog or
        /// returning a null name also skips all of this. DataChanged is cleared in every case.
        /// </summary>
        private void CreateNewOctopus()
        {
            IsDataChanged();
            var createWin = new CreateDialog(SaveType.OCTOPUS_PRESET);
            createWin.ShowDialog();

            if (createWin.Ok)
            {
                string independantPresetName = createWin.PresetName;

                if (independantPresetName != null)
                {
                    XDocument xDoc;

                    // The name is appended to the template folder as typed, with ".octopus" added.
                    string filePath = octopusTemplateDir + independantPresetName + ".octopus";

                    if (!File.Exists(filePath))
                    {
                        // The element and attribute names here match the ones SaveOctopus writes
                        // and LoadPreset reads. SaveOctopus also writes hotZones, closeOnCommit
                        // and KeepFlashDefault, which are absent from a freshly created file.
                        xDoc = new XDocument();
                        XElement xOcto = new XElement("Octopus");
                        xDoc.Add(xOcto);
                        // Version
                        xOcto.Add(new XAttribute("Version", ReleaseInfo.Version));
                        #region Colorus
                        XElement xColorProperties = new XElement("ColorProperties");
                        xOcto.Add(xColorProperties);
                        XElement xMouseOver = new XElement("MouseOver");
                        xColorProperties.Add(xMouseOver);
                        // Mouse-over colors are stored as one attribute per channel (R, G, B, A)
                        // for each of background top and bottom, border top and bottom, text and
                        // shadow. All values are 0–255 as decimal strings.
                        xMouseOver.Add(new XAttribute("ColorR_BG_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorG_BG_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorB_BG_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorA_BG_Top_Highlight", "210"));
                        xMouseOver.Add(new XAttribute("ColorR_BG_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorG_BG_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorB_BG_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorA_BG_Bottom_Highlight", "210"));
                        xMouseOver.Add(new XAttribute("ColorR_Border_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorG_Border_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorB_Border_Top_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorA_Border_Top_Highlight", "255"));
                        xMouseOver.Add(new XAttribute("ColorR_Border_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorG_Border_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorB_Border_Bottom_Highlight", "61"));
                        xMouseOver.Add(new XAttribute("ColorA_Border_Bottom_Highlight", "255"));
                        xMouseOver.Add(new XAttribute("ColorR_Text_Highlight", "20"));
                        xMouseOver.Add(new XAttribute("ColorG_Text_Highlight", "20"));
                        xMouseOver.Add(new XAttribute("ColorB_Text_Highlight", "20"));
                        xMouseOver.Add(new XAttribute("ColorA_Text_Highlight", "255"));
                        xMouseOver.Add(new XAttribute("ColorR_Shadow_Highlight", "0"));
                        xMouseOver.Add(new XAttribute("ColorG_Shadow_Highlight", "0"));
                        xMouseOver.Add(new XAttribute("ColorB_Shadow_Highlight", "0"));
                        xMouseOver.Add(new XAttribute("ColorA_Shadow_Highlight", "255"));

                        XElement xBaseColors = new XElement("BaseColors");
                        xColorProperties.Add(xBaseColors);
                        // Base colors use the same channel layout as the mouse-over group, with
                        // names that have no _Highlight suffix.
                        xBaseColors.Add(new XAttribute("ColorR_BG_Top", "51"));
                        xBaseColors.Add(new XAttribute("ColorG_BG_Top", "51"));
                        xBaseColors.Add(new XAttribute("ColorB_BG_Top", "51"));
                        xBaseColors.Add(new XAttribute("ColorA_BG_Top", "170"));
                        xBaseColors.Add(new XAttribute("ColorR_BG_Bottom", "35"));
                        xBaseColors.Add(new XAttribute("ColorG_BG_Bottom", "35"));
                        xBaseColors.Add(new XAttribute("ColorB_BG_Bottom", "35"));
                        xBaseColors.Add(new XAttribute("ColorA_BG_Bottom", "150"));
                        xBaseColors.Add(new XAttribute("ColorR_Border_Top", "61"));
                        xBaseColors.Add(new XAttribute("ColorG_Border_Top", "61"));
                        xBaseColors.Add(new XAttribute("ColorB_Border_Top", "61"));
                        xBaseColors.Add(new XAttribute("ColorA_Border_Top", "255"));
                        xBaseColors.Add(new XAttribute("ColorR_Border_Bottom", "61"));
                        xBaseColors.Add(new XAttribute("ColorG_Border_Bottom", "61"));
                        xBaseColors.Add(new XAttribute("ColorB_Border_Bottom", "61"));
                        xBaseColors.Add(new XAttribute("ColorA_Border_Bottom", "255"));
                        xBaseColors.Add(new XAttribute("ColorR_Text_Base", "230"));
                        xBaseColors.Add(new XAttribute("ColorG_Text_Base", "230" ));
                        xBaseColors.Add(new XAttribute("ColorB_Text_Base", "230"));
                        xBaseColors.Add(new XAttribute("ColorA_Text_Base", "255"));
                        xBaseColors.Add(new XAttribute("ColorR_Shadow_Base", "0"));
                        xBaseColors.Add(new XAttribute("ColorG_Shadow_Base", "0" ));
                        xBaseColors.Add(new XAttribute("ColorB_Shadow_Base", "0"));
                        xBaseColors.Add(new XAttribute("ColorA_Shadow_Base", "255"));

                        XElement xIconProperties = new XElement("IconProperties");
                        xColorProperties.Add(xIconProperties);
                        // A hue shift of 0 and a saturation factor of 1 give the defaults for icon
                        // tinting.
                        xIconProperties.Add(new XAttribute("IconHueShift","0"));
                        xIconProperties.Add(new XAttribute("IconSaturation","1"));

                        #endregion
                        #region Shape Properties
                        XElement xSP = new XElement("ShapeProperties");
                        xOcto.Add(xSP);
                        // Integer attributes such as these are written through XAttribute's own
                        // invariant conversion, so 7 becomes "7".
                        xSP.Add(new XAttribute("roundness", 7));
                        xSP.Add(new XAttribute("borderThickness", 1));
                        xSP.Add(new XAttribute("width", 160));
                        xSP.Add(new XAttribute("height", 24));
                        xSP.Add(new XAttribute("buttonTextSize", 12));
                        xSP.Add(new XAttribute("iconSize", 16));

                        #endregion
                        #region Shadow Properties
                        XElement xShadP = new XElement("ShadowProperties");
                        xOcto.Add(xShadP);
                        xShadP.Add(new XAttribute("shadowRadius", 5));
                        xShadP.Add(new XAttribute("shadowOpacity", "0.33"));
                        xShadP.Add(new XAttribute("shadowDepth", 2));
                        xShadP.Add(new XAttribute("shadowDirection", 315));
                        xShadP.Add(new XAttribute("shadowRadiusHighlighted", 5));
                        xShadP.Add(new XAttribute("shadowOpacityHighlighted", "0.5"));
                        xShadP.Add(new XAttribute("shadowDepthHighlighted", 10));
                        xShadP.Add(new XAttribute("shadows", bool.FalseString));
                        #endregion
                        #region Layout Properties
                        XElement xLP = new XElement("LayoutProperties");
                        xOcto.Add(xLP);
                        // Layout modifiers that gbd later receives as ButtonHPosMod,
                        // ButtonVPosMod, ButtonXPosMod, ButtonYPosMod, ButtonRadiusMod and CRMod.
                        xLP.Add(new XAttribute("hPosMod", 50));
                        xLP.Add(new XAttribute("vPosMod", 0));
                        xLP.Add(new XAttribute("xPosMod", "0.75"));
                        xLP.Add(new XAttribute("yPosMod", 2));
                        xLP.Add(new XAttribute("radiusMod", 140));
                        xLP.Add(new XAttribute("CRMod", 0));
                        #endregion
                        #region Animation Properties
                        XElement xAP = new XElement("AnimationProperties");
                        xOcto.Add(xAP);
                        xAP.Add(new XAttribute("fadeAnimations", bool.TrueString));
                        xAP.Add(new XAttribute("backgroundAnimations", bool.TrueString));
                        xAP.Add(new XAttribute("borderAnimations", bool.FalseString));
                        xAP.Add(new XAttribute("shadowAnimations", bool.FalseString));
                        xAP.Add(new XAttribute("textAnimations", bool.FalseString));
                        // Animation times as whole numbers; LoadPreset reads them back as integers
                        // with GetIValue.
                        xAP.Add(new XAttribute("FadeInLength", 200));
                        xAP.Add(new XAttribute("FadeOutLength", 200));
                        xAP.Add(new XAttribute("SpinnerDelay", 50));
                        xAP.Add(new XAttribute("HighlightFadeLength", 100));
                        #endregion
                        #region Track Line Properties
                        XElement xTrackLineP = new XElement("TrackLineProperties");
                        xOcto.Add(xTrackLineP);
                        xTrackLineP.Add(new XAttribute("isActive", bool.TrueString));
                        #endregion
                        #region Behavior Properties
                        XElement xBP = new XElement("BehaviorProperties");
                        xOcto.Add(xBP);
                        xBP.Add(new XAttribute("onHold", bool.TrueString));
                        #endregion
                        #region Octopus Friend Properties
                        // Friend presets start inactive with empty top and bottom names.
                        XElement xFP = new XElement("FriendProperties");
                        xOcto.Add(xFP);
                        xFP.Add(new XAttribute("isActive", bool.FalseString));
                        xFP.Add(new XAttribute("TopFriend", ""));
                        xFP.Add(new XAttribute("BottomFriend", ""));
                        #endregion
                        #region Flash Properties
                        XElement xFlashP = new XElement("FlashProperties");
                        xOcto.Add(xFlashP);
                        // Flash starts active, with button 0 and action 0 as its defaults.
                        xFlashP.Add(new XAttribute("isActive", bool.TrueString));
                        xFlashP.Add(new XAttribute("FlashDelay", "50"));
                        xFlashP.Add(new XAttribute("DefaultButton", 0));
                        xFlashP.Add(new XAttribute("DefaultAction", 0));
                        #endregion
                        #region Octopus Template
                        XElement xOT = new XElement("OctopusTemplate");
                        xOcto.Add(xOT);

                        // Eight OctopusProperties elements, one per button, each with four
                        // ActionData children of types 0 to 3 in order. Only type 0 starts active.
                        // With exactly four children and a current Version, LoadPreset stores them
                        // in order without the old-order remap.
                        for (int i = 0; i < 8; i++)
                        {
                            var xOP = new XElement("OctopusProperties");
                            xOT.Add(xOP);
                            xOP.Add(new XAttribute("isActive", bool.TrueString));
                            xOP.Add(new XAttribute("leftIcon", "None"));
                            xOP.Add(new XAttribute("rightIcon", "None"));
                            xOP.Add(new XAttribute("iconOnly", bool.FalseString));
                            xOP.Add(new XAttribute("buttonText", ""));

                            for (int j = 0; j < 4; j++)
                            {
                                var xAD = new XElement("ActionData");
                                xOP.Add(xAD);

                                if( j == 0)
                                {
                                    xAD.Add(new XAttribute("active", bool.TrueString));
                                }
                                else
                                {
                                    xAD.Add(new XAttribute("active", bool.FalseString));
                                }

                                xAD.Add(new XAttribute("type", j));
                                // Command texts are child elements rather than attributes, the
                                // same layout SaveOctopus writes, so multi-line text fits.
                                xAD.Add(new XElement("Command", ""));
                                xAD.Add(new XElement("CommandPre", ""));
                                xAD.Add(new XElement("CommandPost", ""));
                                xAD.Add(new XElement("CommandIsChecked", ""));
                                xAD.Add(new XAttribute("XIntensity", 1));
                                xAD.Add(new XAttribute("YIntensity", 1));
                                xAD.Add(new XAttribute("XStepping", 1));
                                xAD.Add(new XAttribute("YStepping", 1));
                                xAD.Add(new XAttribute("SceneRedraw", bool.TrueString));
                                xAD.Add(new XAttribute("PreviewMode", bool.FalseString));
                                xAD.Add(new XAttribute("InstantClose", bool.FalseString));
                                xAD.Add(new XAttribute("isXAdaptive", bool.FalseString));
                                xAD.Add(new XAttribute("isYAdaptive", bool.FalseString));
                                // Axis ranges start at −999 to 999, and the wheel at −100 to 100
                                // with a default of 0.
                                xAD.Add(new XAttribute("XMin", -999));
                                xAD.Add(new XAttribute("XMax", 999));
                                xAD.Add(new XAttribute("YMin", -999));
                                xAD.Add(new XAttribute("YMax", 999));
                                xAD.Add(new XAttribute("WheelMin", -100));
                                xAD.Add(new XAttribute("WheelMax", 100));
                                xAD.Add(new XAttribute("WheelDef", 0));
                            }
                        }

                        // Eight empty icon entries. They carry no name attributes, so LoadPreset
                        // and ExtractIcons find nothing to extract from them.
                        XElement xOI = new XElement("OctopusIcons");
                        xOcto.Add(xOI);

                        for (int i = 0; i < 8; i++)
                        {
                            var xIcon = new XElement("OctopusIcon");
                            xOI.Add(xIcon);
                        }

                        xDoc.Save(filePath);

                        // Rebuilding the preset list picks up the new file. The loop finds the new
                        // name's position by exact, case-sensitive match and uses 0 if it is not
                        // found; the list object's current index is then set to it.
                        OctopusPresets _presetS = new OctopusPresets(false); // no override
                        OctopusTemplate.DataContext = _presetS;
                        int _length = _presetS.octoPresets.Count();
                        int iAddValue = 0;
                        for (int x = 0; x < _length; x++)
                        {
                            var _preset = _presetS.octoPresets[x]; // if preset found now get index
                            if (_preset == independantPresetName)
                            {
                                iAddValue = x;
                                break; // as I have got my values brreak and exit
                            }
                        }
                        _presetS.currentOctoPreset_Index = iAddValue;
                        // Registers the macro for the new preset by name rather than through the
                        // current list item.
                        GenerateMCRFile(independantPresetName);
                        #endregion
                    }
                }
            }
            Common.DataChanged = false;
        }

        /// <summary>
        /// Builds the macro script for the preset currently held by the list object and runs it in
        /// the host through FileinScriptEx. The result is ignored here, unlike
        /// GenerateMCRFile_Click, which reports success.
        /// </summary>
        private void GenerateMCRFile()
        {
            string presetName = ((OctopusPresets)OctopusTemplate.DataContext).currentOctoPreset_Item;

            string outputscript;
            string macroContent;

            MacroGenerator.GenMCR(presetName, out outputscript, out macroContent);

            GlobalInterface.Instance.FileinScriptEx(outputscript, IntPtr.Zero, false);

        }

        /// <summary>
        /// Same as the parameterless overload, but for an explicit name, so it can run before the
        /// selection reflects a newly created or duplicated preset.
        /// </summary>
        private void GenerateMCRFile(string presetName)
        {
            string outputscript;
            string macroContent;

            MacroGenerator.GenMCR(presetName, out outputscript, out macroContent);

            GlobalInterface.Instance.FileinScriptEx(outputscript, IntPtr.Zero, false);

        }

        /// <summary>
        /// Writes the current gbd, bcd and btnsData to the template folder under the combo box
        /// text, replacing any file of that name. Each selected icon's image is embedded in the
        /// preset, so LoadPreset and ExtractIcons can recreate icon files that are missing on disk.
        /// The file is rebuilt from scratch on each save, so nothing else that was in the old file
        /// survives.
        /// </summary>
        public void SaveOctopus()
        {
            // The name comes from the combo box text, not from the list object that
            // GenerateMCRFile and DuplicateOctopus read.
            string presetName = OctopusTemplate.Text;
            string filePath = octopusTemplateDir + presetName + ".octopus";
            // Does nothing when the folder already exists, so saving works on a first run with no
            // template folder.
            Directory.CreateDirectory(octopusTemplateDir);
            XDocument xDoc = new XDocument();
            XElement xOcto = new XElement("Octopus");
            xDoc.Add(xOcto);
            xOcto.Add(new XAttribute("Version", ReleaseInfo.Version));
            #region Colorus
            XElement xColorProperties = new XElement("ColorProperties");
            xOcto.Add(xColorProperties);
            XElement xMouseOver = new XElement("MouseOver");
            xColorProperties.Add(xMouseOver);

            // Numbers are formatted with Common.CI so the file reads back the same whatever the
            // user's locale. The bool fields further down use plain ToString, which gives "True"
            // or "False" regardless of culture.
            string ColorR_BG_Top_Highlight = bcd.ColorR_BG_Top_Highlight.ToString(Common.CI);
            string ColorG_BG_Top_Highlight = bcd.ColorG_BG_Top_Highlight.ToString(Common.CI);
            string ColorB_BG_Top_Highlight = bcd.ColorB_BG_Top_Highlight.ToString(Common.CI);
            string ColorA_BG_Top_Highlight = bcd.ColorA_BG_Top_Highlight.ToString(Common.CI);

            string ColorR_BG_Bottom_Highlight = bcd.ColorR_BG_Bottom_Highlight.ToString(Common.CI);
            string ColorG_BG_Bottom_Highlight = bcd.ColorG_BG_Bottom_Highlight.ToString(Common.CI);
            string ColorB_BG_Bottom_Highlight = bcd.ColorB_BG_Bottom_Highlight.ToString(Common.CI);
            string ColorA_BG_Bottom_Highlight = bcd.ColorA_BG_Bottom_Highlight.ToString(Common.CI);

            xMouseOver.Add(new XAttribute("ColorR_BG_Top_Highlight", ColorR_BG_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_BG_Top_Highlight", ColorG_BG_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_BG_Top_Highlight", ColorB_BG_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_BG_Top_Highlight", ColorA_BG_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorR_BG_Bottom_Highlight", ColorR_BG_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_BG_Bottom_Highlight", ColorG_BG_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_BG_Bottom_Highlight", ColorB_BG_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_BG_Bottom_Highlight", ColorA_BG_Bottom_Highlight));

            string ColorR_Border_Top_Highlight = bcd.ColorR_Border_Top_Highlight.ToString(Common.CI);
            string ColorG_Border_Top_Highlight = bcd.ColorG_Border_Top_Highlight.ToString(Common.CI);
            string ColorB_Border_Top_Highlight = bcd.ColorB_Border_Top_Highlight.ToString(Common.CI);
            string ColorA_Border_Top_Highlight = bcd.ColorA_Border_Top_Highlight.ToString(Common.CI);

            string ColorR_Border_Bottom_Highlight = bcd.ColorR_Border_Bottom_Highlight.ToString(Common.CI);
            string ColorG_Border_Bottom_Highlight = bcd.ColorG_Border_Bottom_Highlight.ToString(Common.CI);
            string ColorB_Border_Bottom_Highlight = bcd.ColorB_Border_Bottom_Highlight.ToString(Common.CI);
            string ColorA_Border_Bottom_Highlight = bcd.ColorA_Border_Bottom_Highlight.ToString(Common.CI);

            xMouseOver.Add(new XAttribute("ColorR_Border_Top_Highlight", ColorR_Border_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_Border_Top_Highlight", ColorG_Border_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_Border_Top_Highlight", ColorB_Border_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_Border_Top_Highlight", ColorA_Border_Top_Highlight));
            xMouseOver.Add(new XAttribute("ColorR_Border_Bottom_Highlight", ColorR_Border_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_Border_Bottom_Highlight", ColorG_Border_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_Border_Bottom_Highlight", ColorB_Border_Bottom_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_Border_Bottom_Highlight", ColorA_Border_Bottom_Highlight));

            string ColorR_Text_Highlight = bcd.ColorR_Text_Highlight.ToString(Common.CI);
            string ColorG_Text_Highlight = bcd.ColorG_Text_Highlight.ToString(Common.CI);
            string ColorB_Text_Highlight = bcd.ColorB_Text_Highlight.ToString(Common.CI);
            string ColorA_Text_Highlight = bcd.ColorA_Text_Highlight.ToString(Common.CI);

            xMouseOver.Add(new XAttribute("ColorR_Text_Highlight", ColorR_Text_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_Text_Highlight", ColorG_Text_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_Text_Highlight", ColorB_Text_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_Text_Highlight", ColorA_Text_Highlight));

            string ColorR_Shadow_Highlight = bcd.ColorR_Shadow_Highlight.ToString(Common.CI);
            string ColorG_Shadow_Highlight = bcd.ColorG_Shadow_Highlight.ToString(Common.CI);
            string ColorB_Shadow_Highlight = bcd.ColorB_Shadow_Highlight.ToString(Common.CI);
            string ColorA_Shadow_Highlight = bcd.ColorA_Shadow_Highlight.ToString(Common.CI);

            xMouseOver.Add(new XAttribute("ColorR_Shadow_Highlight", ColorR_Shadow_Highlight));
            xMouseOver.Add(new XAttribute("ColorG_Shadow_Highlight", ColorG_Shadow_Highlight));
            xMouseOver.Add(new XAttribute("ColorB_Shadow_Highlight", ColorB_Shadow_Highlight));
            xMouseOver.Add(new XAttribute("ColorA_Shadow_Highlight", ColorA_Shadow_Highlight));

            XElement xBaseColors = new XElement("BaseColors");
            xColorProperties.Add(xBaseColors);

            string ColorR_BG_Top = bcd.ColorR_BG_Top.ToString(Common.CI);
            string ColorG_BG_Top = bcd.ColorG_BG_Top.ToString(Common.CI);
            string ColorB_BG_Top = bcd.ColorB_BG_Top.ToString(Common.CI);
            string ColorA_BG_Top = bcd.ColorA_BG_Top.ToString(Common.CI);

            string ColorR_BG_Bottom = bcd.ColorR_BG_Bottom.ToString(Common.CI);
            string ColorG_BG_Bottom = bcd.ColorG_BG_Bottom.ToString(Common.CI);
            string ColorB_BG_Bottom = bcd.ColorB_BG_Bottom.ToString(Common.CI);
            string ColorA_BG_Bottom = bcd.ColorA_BG_Bottom.ToString(Common.CI);

            xBaseColors.Add(new XAttribute("ColorR_BG_Top", ColorR_BG_Top));
            xBaseColors.Add(new XAttribute("ColorG_BG_Top", ColorG_BG_Top));
            xBaseColors.Add(new XAttribute("ColorB_BG_Top", ColorB_BG_Top));
            xBaseColors.Add(new XAttribute("ColorA_BG_Top", ColorA_BG_Top));
            xBaseColors.Add(new XAttribute("ColorR_BG_Bottom", ColorR_BG_Bottom));
            xBaseColors.Add(new XAttribute("ColorG_BG_Bottom", ColorG_BG_Bottom));
            xBaseColors.Add(new XAttribute("ColorB_BG_Bottom", ColorB_BG_Bottom));
            xBaseColors.Add(new XAttribute("ColorA_BG_Bottom", ColorA_BG_Bottom));

            string ColorR_Border_Top = bcd.ColorR_Border_Top.ToString(Common.CI);
            string ColorG_Border_Top = bcd.ColorG_Border_Top.ToString(Common.CI);
            string ColorB_Border_Top = bcd.ColorB_Border_Top.ToString(Common.CI);
            string ColorA_Border_Top = bcd.ColorA_Border_Top.ToString(Common.CI);

            string ColorR_Border_Bottom = bcd.ColorR_Border_Bottom.ToString(Common.CI);
            string ColorG_Border_Bottom = bcd.ColorG_Border_Bottom.ToString(Common.CI);
            string ColorB_Border_Bottom = bcd.ColorB_Border_Bottom.ToString(Common.CI);
            string ColorA_Border_Bottom = bcd.ColorA_Border_Bottom.ToString(Common.CI);

            xBaseColors.Add(new XAttribute("ColorR_Border_Top", ColorR_Border_Top));
            xBaseColors.Add(new XAttribute("ColorG_Border_Top", ColorG_Border_Top));
            xBaseColors.Add(new XAttribute("ColorB_Border_Top", ColorB_Border_Top));
            xBaseColors.Add(new XAttribute("ColorA_Border_Top", ColorA_Border_Top));
            xBaseColors.Add(new XAttribute("ColorR_Border_Bottom", ColorR_Border_Bottom));
            xBaseColors.Add(new XAttribute("ColorG_Border_Bottom", ColorG_Border_Bottom));
            xBaseColors.Add(new XAttribute("ColorB_Border_Bottom", ColorB_Border_Bottom));
            xBaseColors.Add(new XAttribute("ColorA_Border_Bottom", ColorA_Border_Bottom));

            string ColorR_Text_Base = bcd.ColorR_Text_Base.ToString(Common.CI);
            string ColorG_Text_Base = bcd.ColorG_Text_Base.ToString(Common.CI);
            string ColorB_Text_Base = bcd.ColorB_Text_Base.ToString(Common.CI);
            string ColorA_Text_Base = bcd.ColorA_Text_Base.ToString(Common.CI);

            xBaseColors.Add(new XAttribute("ColorR_Text_Base", ColorR_Text_Base));
            xBaseColors.Add(new XAttribute("ColorG_Text_Base", ColorG_Text_Base));
            xBaseColors.Add(new XAttribute("ColorB_Text_Base", ColorB_Text_Base));
            xBaseColors.Add(new XAttribute("ColorA_Text_Base", ColorA_Text_Base));

            string ColorR_Shadow_Base = bcd.ColorR_Shadow_Base.ToString(Common.CI);
            string ColorG_Shadow_Base = bcd.ColorG_Shadow_Base.ToString(Common.CI);
            string ColorB_Shadow_Base = bcd.ColorB_Shadow_Base.ToString(Common.CI);
            string ColorA_Shadow_Base = bcd.ColorA_Shadow_Base.ToString(Common.CI);

            xBaseColors.Add(new XAttribute("ColorR_Shadow_Base", ColorR_Shadow_Base));
            xBaseColors.Add(new XAttribute("ColorG_Shadow_Base", ColorG_Shadow_Base));
            xBaseColors.Add(new XAttribute("ColorB_Shadow_Base", ColorB_Shadow_Base));
            xBaseColors.Add(new XAttribute("ColorA_Shadow_Base", ColorA_Shadow_Base));

            XElement xIconProperties = new XElement("IconProperties");
            xColorProperties.Add(xIconProperties);

            // Icon hue and saturation live in gbd but are written under ColorProperties, which is
            // where LoadPreset looks for them.
            string IconHueShift = gbd.HueShift.ToString(Common.CI);
            string IconSaturation = gbd.SaturationMultiplyer.ToString(Common.CI);

            xIconProperties.Add(new XAttribute("IconHueShift", IconHueShift));
            xIconProperties.Add(new XAttribute("IconSaturation", IconSaturation));
            #endregion
            #region Shape Properties
            XElement xShapeProperties = new XElement("ShapeProperties");
            xOcto.Add(xShapeProperties);

            string roundness = gbd.ButtonRoundness.ToString(Common.CI);
            string borderThickness = gbd.ButtonBorderThickness.ToString(Common.CI);
            string width = gbd.ButtonWidth.ToString(Common.CI);
            string height = gbd.ButtonHeight.ToString(Common.CI);
            string textSize = gbd.ButtonTextSize.ToString(Common.CI);
            string iconSize = gbd.IconSize.ToString(Common.CI);

            xShapeProperties.Add(new XAttribute("roundness", roundness));
            xShapeProperties.Add(new XAttribute("borderThickness", borderThickness));
            xShapeProperties.Add(new XAttribute("width", width));
            xShapeProperties.Add(new XAttribute("height", height));
            xShapeProperties.Add(new XAttribute("buttonTextSize", textSize));
            xShapeProperties.Add(new XAttribute("iconSize", iconSize));
            #endregion
            #region Shadow Properties
            XElement xShadowProperties = new XElement("ShadowProperties");
            xOcto.Add(xShadowProperties);

            // Normal and highlighted shadow values are written side by side. LoadPreset reads each
            // highlighted value independently of its normal counterpart.
            string ShadowRadius = gbd.ShadowRadius.ToString(Common.CI);
            string ShadowOpacity = gbd.ShadowOpacity.ToString(Common.CI);
            string ShadowDepth = gbd.ShadowDepth.ToString(Common.CI);
            string ShadowDirection = gbd.ShadowDirection.ToString(Common.CI);
            xShadowProperties.Add(new XAttribute("shadowRadius", ShadowRadius));
            xShadowProperties.Add(new XAttribute("shadowOpacity", ShadowOpacity));
            xShadowProperties.Add(new XAttribute("shadowDepth", ShadowDepth));
            xShadowProperties.Add(new XAttribute("shadowDirection", ShadowDirection));

            string ShadowRadiusHighlighted = gbd.ShadowRadiusHighlighted.ToString(Common.CI);
            string ShadowOpacityHighlighted = gbd.ShadowOpacityHighlighted.ToString(Common.CI);
            string ShadowDepthHighlighted = gbd.ShadowDepthHighlighted.ToString(Common.CI);
            xShadowProperties.Add(new XAttribute("shadowRadiusHighlighted", ShadowRadiusHighlighted));
            xShadowProperties.Add(new XAttribute("shadowOpacityHighlighted", ShadowOpacityHighlighted));
            xShadowProperties.Add(new XAttribute("shadowDepthHighlighted", ShadowDepthHighlighted));

            string Shadows = gbd.Shadows.ToString(Common.CI);
            xShadowProperties.Add(new XAttribute("shadows", Shadows));
            #endregion
            #region Layout Properties
            XElement xLayoutProperties = new XElement("LayoutProperties");
            xOcto.Add(xLayoutProperties);

            string hPosMod = gbd.ButtonHPosMod.ToString(Common.CI);
            string vPosMod = gbd.ButtonVPosMod.ToString(Common.CI);
            string xPosMod = gbd.ButtonXPosMod.ToString(Common.CI);
            string yPosMod = gbd.ButtonYPosMod.ToString(Common.CI);
            string radiusMod = gbd.ButtonRadiusMod.ToString(Common.CI);
            string CRMod = gbd.CRMod.ToString(Common.CI);

            xLayoutProperties.Add(new XAttribute("hPosMod", hPosMod));
            xLayoutProperties.Add(new XAttribute("vPosMod", vPosMod));
            xLayoutProperties.Add(new XAttribute("xPosMod", xPosMod));
            xLayoutProperties.Add(new XAttribute("yPosMod", yPosMod));
            xLayoutProperties.Add(new XAttribute("radiusMod", radiusMod));
            xLayoutProperties.Add(new XAttribute("CRMod", CRMod));
            #endregion
            #region Animation Properties
            XElement xAnimationProperties = new XElement("AnimationProperties");
            xOcto.Add(xAnimationProperties);

            string fadeAnimations = gbd.FadeAnimations.ToString(Common.CI);
            string backgroundAnimations = gbd.BackgroundAnimations.ToString(Common.CI);
            string borderAnimations = gbd.BorderAnimations.ToString(Common.CI);
            string shadowAnimations = gbd.ShadowAnimations.ToString(Common.CI);
            string textAnimations = gbd.TextAnimations.ToString(Common.CI);

            xAnimationProperties.Add(new XAttribute("fadeAnimations", fadeAnimations));
            xAnimationProperties.Add(new XAttribute("backgroundAnimations", backgroundAnimations));
            xAnimationProperties.Add(new XAttribute("borderAnimations", borderAnimations));
            xAnimationProperties.Add(new XAttribute("shadowAnimations", shadowAnimations));
            xAnimationProperties.Add(new XAttribute("textAnimations", textAnimations));

            string fadeInLength = gbd.FadeInLength.ToString(Common.CI);
            string fadeOutLength = gbd.FadeOutLength.ToString(Common.CI);
            string spinnerRCDelay = gbd.SpinnerDelay.ToString(Common.CI);
            string highlightFadeLength = gbd.HighlightFadeLength.ToString(Common.CI);

            xAnimationProperties.Add(new XAttribute("FadeInLength", fadeInLength));
            xAnimationProperties.Add(new XAttribute("FadeOutLength", fadeOutLength));
            xAnimationProperties.Add(new XAttribute("SpinnerDelay", spinnerRCDelay));
            xAnimationProperties.Add(new XAttribute("HighlightFadeLength", highlightFadeLength));
            #endregion
            #region Track Line Properties
            XElement xTrackLineProperties = new XElement("TrackLineProperties");
            xOcto.Add(xTrackLineProperties);

            string trackLine = gbd.TrackLine.ToString(Common.CI);
            xTrackLineProperties.Add(new XAttribute("isActive", trackLine));
            #endregion
            #region Behavior Properties
            XElement xBehaviorProperties = new XElement("BehaviorProperties");
            xOcto.Add(xBehaviorProperties);

            // hotZones and closeOnCommit are written here but not by CreateNewOctopus, so they
            // first appear in a preset's file after its first save.
            string onHold = gbd.OnHold.ToString(Common.CI);
            string hotZones = gbd.HotZones.ToString(Common.CI);
            string closeOnCommit = gbd.CloseOnCommit.ToString(Common.CI);
            xBehaviorProperties.Add(new XAttribute("onHold", onHold));
            xBehaviorProperties.Add(new XAttribute("hotZones", hotZones));
            xBehaviorProperties.Add(new XAttribute("closeOnCommit", closeOnCommit));
            #endregion
            #region Octopus Friend Properties
            XElement xFriendProperties = new XElement("FriendProperties");
            xOcto.Add(xFriendProperties);

            string isActive = gbd.OctopusFriendActive.ToString(Common.CI);
            string topFriend = gbd.OctopusFriendTop.ToString(Common.CI);
            string bottomFriend = gbd.OctopusFriendBottom.ToString(Common.CI);

            xFriendProperties.Add(new XAttribute("isActive", isActive));
            xFriendProperties.Add(new XAttribute("TopFriend", topFriend));
            xFriendProperties.Add(new XAttribute("BottomFriend", bottomFriend));
            #endregion
            #region Flash Properties
            XElement xFlashProperties = new XElement("FlashProperties");
            xOcto.Add(xFlashProperties);
            
            // KeepFlashDefault is saved alongside the flash defaults. LoadPreset clamps negative
            // default button and action values to 0 on read.
            string FlashEngineActive = gbd.FlashActive.ToString(Common.CI);
            string FlashDelay = gbd.FlashDelay.ToString(Common.CI);
            string DefaultFlashButton = gbd.DefaultFlashButton.ToString(Common.CI);
            string DefaultFlashAction = gbd.DefaultFlashAction.ToString(Common.CI);
            string KeepFlashDefault = gbd.KeepFlashDefault.ToString(Common.CI);
            
            xFlashProperties.Add(new XAttribute("isActive", FlashEngineActive));
            xFlashProperties.Add(new XAttribute("FlashDelay", FlashDelay));
            xFlashProperties.Add(new XAttribute("DefaultButton", DefaultFlashButton));
            xFlashProperties.Add(new XAttribute("DefaultAction", DefaultFlashAction));
            xFlashProperties.Add(new XAttribute("KeepFlashDefault", KeepFlashDefault));
            #endregion
            #region Octopus Template
            XElement xOT = new XElement("OctopusTemplate");
            xOcto.Add(xOT);

            // Buttons are written in btnsData order, not canvas slot order. After a swap the list
            // holds the exchanged entries, so the file follows the new positions.
            for (int i = 0; i < 8; i++)
            {
                var btnDat = btnsData[i];

                var xOP = new XElement("OctopusProperties");
                xOT.Add(xOP);

                string xIsActive = btnDat.IsActive.ToString();
                // Only the file-name part of each icon name is stored; for example, a name of
                // "set\\left.png" is written as "left.png".
                string leftIcon = Path.GetFileName(btnDat.SelectedLeftIcon_Item.Name);
                string rightIcon = Path.GetFileName(btnDat.SelectedRightIcon_Item.Name);
                string iconOnly = btnDat.IconOnly.ToString();
                string buttonText = btnDat.ButtonText;

                xOP.Add(new XAttribute("isActive", xIsActive));
                xOP.Add(new XAttribute("leftIcon", leftIcon));
                xOP.Add(new XAttribute("rightIcon", rightIcon));
                xOP.Add(new XAttribute("iconOnly", iconOnly));
                xOP.Add(new XAttribute("buttonText", buttonText));

                // One ActionData element per entry, in list order, with its type attribute. A
                // four-entry list therefore reloads in order without the old-order remap.
                foreach(ActionData data in btnDat.buttonActionData.actionDataList)
                {
                    var xAD = new XElement("ActionData");
                    xOP.Add(xAD);

                    string active = data.active.ToString();
                    string type = data.type.ToString();

                    xAD.Add(new XAttribute("active", active));
                    xAD.Add(new XAttribute("type", type));

                    // Command texts go in as element content; XElement escapes characters such as
                    // < and & when saving.
                    string cmd = data.command;
                    string cmdPre = data.command_pre;
                    string cmdPost = data.command_post;
                    string cmdIsChecked = data.command_isChecked;

                    xAD.Add(new XElement("Command", cmd));
                    xAD.Add(new XElement("CommandPre", cmdPre));
                    xAD.Add(new XElement("CommandPost", cmdPost));
                    xAD.Add(new XElement("CommandIsChecked", cmdIsChecked));

                    string XIntensity = data.XIntensity.ToString(Common.CI);
                    string YIntensity = data.YIntensity.ToString(Common.CI);
                    string XStepping = data.XStepping.ToString(Common.CI);
                    string YStepping = data.YStepping.ToString(Common.CI);
                    string SceneRedraw = data.SceneRedraw.ToString();
                    string PreviewMode = data.PreviewMode.ToString();
                    string InstantClose = data.InstantClose.ToString();
                    string isXAdaptive = data.isXAdaptive.ToString();
                    string isYAdaptive = data.isYAdaptive.ToString();
                    string XMin = data.XMin.ToString(Common.CI);
                    string XMax = data.XMax.ToString(Common.CI);
                    string YMin = data.YMin.ToString(Common.CI);
                    string YMax = data.YMax.ToString(Common.CI);
                    string WheelMin = data.WheelMin.ToString(Common.CI);
                    string WheelMax = data.WheelMax.ToString(Common.CI);
                    string WheelDef = data.WheelDef.ToString(Common.CI);

                    xAD.Add(new XAttribute("XIntensity", XIntensity));
                    xAD.Add(new XAttribute("YIntensity", YIntensity));
                    xAD.Add(new XAttribute("XStepping", XStepping));
                    xAD.Add(new XAttribute("YStepping", YStepping));
                    xAD.Add(new XAttribute("SceneRedraw", SceneRedraw));
                    xAD.Add(new XAttribute("PreviewMode", PreviewMode));
                    xAD.Add(new XAttribute("InstantClose", InstantClose));
                    xAD.Add(new XAttribute("isXAdaptive", isXAdaptive));
                    xAD.Add(new XAttribute("isYAdaptive", isYAdaptive));
                    xAD.Add(new XAttribute("XMin", XMin));
                    xAD.Add(new XAttribute("XMax", XMax));
                    xAD.Add(new XAttribute("YMin", YMin));
                    xAD.Add(new XAttribute("YMax", YMax));
                    xAD.Add(new XAttribute("WheelMin", WheelMin));
                    xAD.Add(new XAttribute("WheelMax", WheelMax));
                    xAD.Add(new XAttribute("WheelDef", WheelDef));
                }

            }

            XElement xOI = new XElement("OctopusIcons");
            xOcto.Add(xOI);

            for (int i = 0; i < 8; i++)
            {
                var btnDat = btnsData[i];

                var xIcon = new XElement("OctopusIcon");
                xOI.Add(xIcon);

                // The selected icon items supply both the name stored with the image and the image
                // path that is read from disk.
                Icon iconSLeft = btnDat._SelectedLeftIcon_Item;
                Icon iconSRight = btnDat._SelectedRightIcon_Item;

                string iconNameLeft = iconSLeft.Name;
                string iconNameRight = iconSRight.Name;
                string iconPathL = iconSLeft.Image;
                string iconPathR = iconSRight.Image;

                // Only icons with an image path are embedded. Each bitmap is encoded to a string
                // by ImageStream and disposed straight away, because a System.Drawing.Bitmap built
                // from a file keeps that file locked until it is disposed.
                if(iconPathL != null)
                {
                    System.Drawing.Bitmap iconImageLeft = new System.Drawing.Bitmap(iconPathL);

                    ImageStream iconILStream = new ImageStream();
                    iconILStream.encode(iconImageLeft);
                    iconImageLeft.Dispose();

                    // The name goes in an attribute and the encoded data in a child element; these
                    // are the exact names LoadPreset and ExtractIcons look for.
                    xIcon.Add(new XAttribute("leftIconName", iconNameLeft));
                    xIcon.Add(new XElement("leftIcon", iconILStream.bitmapString));
                }

                if(iconPathR != null)
                {
                    System.Drawing.Bitmap iconImageRight = new System.Drawing.Bitmap(iconPathR);

                    ImageStream iconIRStream = new ImageStream();
                    iconIRStream.encode(iconImageRight);
                    iconImageRight.Dispose();

                    xIcon.Add(new XAttribute("rightIconName", iconNameRight));
                    xIcon.Add(new XElement("rightIcon", iconIRStream.bitmapString));
                }
            }
            #endregion

            // XDocument.Save cannot overwrite a read-only file, so the flag is cleared first when
            // the file exists.
            if (File.Exists(filePath))
            {
                FileInfo fInfo = new FileInfo(filePath);

                if (fInfo.IsReadOnly)
                {
                    fInfo.IsReadOnly = false;
                }
            }

            xDoc.Save(filePath);

            // After the write, the preset's entry is removed from OctopusInspector.OctopusDict and
            // the change flag is cleared, since disk now matches the window.
            OctopusInspector.OctopusDict.Remove(presetName);
            Common.DataChanged = false;
        }
        #endregion

        /// <summary>
        /// Selection handler of the preset box. It offers to save pending changes, then loads the
        /// selected preset into the objects the preview is bound to. With no selection the name is
        /// empty; no file matches it, so the current data stays as it is.
        /// </summary>
        private void LoadOctopus(object sender, SelectionChangedEventArgs e)
        {
            IsDataChanged();
            string presetName = "";

            if (OctopusTemplate.SelectedItem != null)
            {
                presetName = (string)OctopusTemplate.SelectedItem;
            }

            // Contexts are collected in canvas slot order, so the first OctopusProperties in the
            // file goes to slot 0, the second to slot 1, and so on.
            List<ButtonDataContext> bdcList = new List<ButtonDataContext>();
            for (int i = 0; i < 8; i++)
            {
                ButtonDataContext bdc = (ButtonDataContext)((actionButton)actionButtons.GetValue(i)).DataContext;
                bdcList.Add(bdc);
            }

            // Passes the window's own gbd and bcd so that loaded values land in the instances the
            // controls are bound to, instead of in new objects.
            Octopus.OctopusManagerWindow.LoadPreset(presetName, gbd, bcd, bdcList);

            // Icon names read from the file are turned into list indexes only after the load,
            // against the current iconList.
            SelectIcons(bdcList, iconList);
            GetFlashDefaults();
            Common.DataChanged = false;
        }

        /// <summary>
        /// Gives each button iconList as its icon lists and selects its left and right icon by
        /// name, ignoring case. A name with no match in iconList, or none, falls back to index 0.
        /// </summary>
        public static void SelectIcons(List<ButtonDataContext> bdcList, ObservableCollection<Icon> iconList)
        {
            for (int i = 0; i < 8; i++)
            {
                bdcList[i].localButtonData.LeftIcon = iconList;
                bdcList[i].localButtonData.RightIcon = iconList;
                var l = iconList.Count();
                var colorRiLeft = bdcList[i].localButtonData.LeftIconName;
                var findMatchingColorRByNameL = 0;
                for (var j = 0; j < l; j++)
                {
                    if (string.Equals(iconList[j].Name, colorRiLeft, StringComparison.OrdinalIgnoreCase))
                    {
                        findMatchingColorRByNameL = j;
                        break;
                    }
                }
                bdcList[i].localButtonData.SelectedLeftIcon_Index = findMatchingColorRByNameL;

                var colorRiRight = bdcList[i].localButtonData.RightIconName;
                var findMatchingColorRByNameR = 0;
                for (var j = 0; j < l; j++)
                {
                    if (string.Equals(iconList[j].Name, colorRiRight, StringComparison.OrdinalIgnoreCase))
                    {
                        findMatchingColorRByNameR = j;
                        break;
                    }
                }
                bdcList[i].localButtonData.SelectedRightIcon_Index = findMatchingColorRByNameR;
            }
        }

        /// <summary>
        /// Reads a named preset into the given objects, creating new ones for any argument left
        /// null, and returns the button contexts. A missing file, invalid XML or a file that fails
        /// the Octopus check leaves everything untouched. Icons embedded in the file are written to
        /// the icons folder when no file of that name exists there yet.
        /// </summary>
        public static List<ButtonDataContext> LoadPreset(string OctopusName, GlobalButtonData gbd = null, ButtonColorData bcd = null, List<ButtonDataContext> bdcList = null)
        {
            // Slot table for the older action order; the loop below applies it per element
            // position.
            int[] indexMapping = new int[] { 0, 3, 1, 2 };
            string OctopusTemplateDir = Dir.getOctopusTemplateDir();
            string OctopusIconsDir = Dir.getOctopusIconsDir();
            // The path is built with an explicit backslash between folder and name.
            string file = OctopusTemplateDir + "\\" + OctopusName + ".octopus";

            // migrate
            if (!File.Exists(file))
            {
                // A preset kept under the older .xml extension is renamed to .octopus, but only
                // when no .octopus file of that name exists, so an existing .octopus file is never
                // replaced.
                if (File.Exists(OctopusTemplateDir + "\\" + OctopusName + ".xml"))
                {
                    File.Move(OctopusTemplateDir + "\\" + OctopusName + ".xml", OctopusTemplateDir + "\\" + OctopusName + ".octopus");
                }
            }

            if (gbd == null)
            {
                gbd = new GlobalButtonData();
            }

            if (bcd == null)
            {
                bcd = new ButtonColorData();
            }

            if (bdcList == null)
            {

                // New contexts hold only local data. Color and global data are attached per button
                // below, and only for buttons that appear in the file.
                bdcList = new List<ButtonDataContext>();

                for (int i = 0; i < 8; i++)
                {
                    LocalButtonData locatButtonData = new LocalButtonData();
                    bdcList.Add(new ButtonDataContext { localButtonData = locatButtonData });
                }
            }

            // The XML check runs before XDocument.Load, so a broken file is skipped instead of
            // throwing here.
            if (File.Exists(file) && Xml.IsValidXml(file))
            {
                XDocument xDoc = XDocument.Load(file);

                if (Xml.IsValidOctopus(file))
                {
                    XElement iOcto = xDoc.Element("Octopus");

                    #region Initialize Preset XElements
                    // A Roundness child element under ShapeProperties marks the older shape
                    // layout. Current files keep every shape value as an attribute on
                    // ShapeProperties itself.
                    XElement shapeXML = xDoc.Element("Octopus").Element("ShapeProperties").Element("Roundness");
                    XElement colorXML = xDoc.Element("Octopus").Element("ColorProperties").Element("MouseOver");
                    XElement baseColorXML = xDoc.Element("Octopus").Element("ColorProperties").Element("BaseColors");
                    XElement iconColorXML = xDoc.Element("Octopus").Element("ColorProperties").Element("IconProperties");
                    XElement shadowXML = xDoc.Element("Octopus").Element("ShadowProperties");
                    XElement layoutXML = xDoc.Element("Octopus").Element("LayoutProperties");
                    XElement animationXML = xDoc.Element("Octopus").Element("AnimationProperties");
                    XElement trackLineXML = xDoc.Element("Octopus").Element("TrackLineProperties");
                    XElement behaviorXML = xDoc.Element("Octopus").Element("BehaviorProperties");
                    XElement friendXML = xDoc.Element("Octopus").Element("FriendProperties");
                    XElement flashXML = xDoc.Element("Octopus").Element("FlashProperties");
                    IEnumerable<XElement> allOctoXML = xDoc.Element("Octopus").Element("OctopusTemplate").Elements("OctopusProperties");
                    #endregion

                    // Version is read before the actions because the slot remap further down
                    // depends on it.
                    gbd.Version = Xml.GetIValue(iOcto, "Version");

                    // No Roundness child: read all six shape values from ShapeProperties
                    // attributes. Otherwise only roundness is taken from the older element, and
                    // the other shape values keep what they held.
                    if (shapeXML == null)
                    {
                        shapeXML = xDoc.Element("Octopus").Element("ShapeProperties");

                        gbd.ButtonRoundness = Xml.GetDValue(shapeXML, "roundness");
                        gbd.ButtonBorderThickness = Xml.GetDValue(shapeXML, "borderThickness", 1);
                        gbd.ButtonWidth = Xml.GetDValue(shapeXML, "width");
                        gbd.ButtonHeight = Xml.GetDValue(shapeXML, "height");
                        gbd.ButtonTextSize = Xml.GetDValue(shapeXML, "buttonTextSize");
                        gbd.IconSize = Xml.GetDValue(shapeXML, "iconSize");
                    }
                    else
                    {
                        gbd.ButtonRoundness = Xml.GetDValue(shapeXML, "Roundness");
                    }

                    // Each property group is read only when its element exists. A missing group
                    // leaves the matching gbd values as they were before the load.
                    if (shadowXML != null)
                    {
                        gbd.ShadowRadius = Xml.GetDValue(shadowXML, "shadowRadius", 20);
                        gbd.ShadowOpacity = Xml.GetDValue(shadowXML, "shadowOpacity", 0.33);
                        gbd.ShadowDepth = Xml.GetDValue(shadowXML, "shadowDepth");
                        gbd.ShadowDirection = Xml.GetDValue(shadowXML, "shadowDirection", 315);

                        gbd.ShadowRadiusHighlighted = Xml.GetDValue(shadowXML, "shadowRadiusHighlighted", 20);
                        gbd.ShadowOpacityHighlighted = Xml.GetDValue(shadowXML, "shadowOpacityHighlighted", 0.33);
                        gbd.ShadowDepthHighlighted = Xml.GetDValue(shadowXML, "shadowDepthHighlighted");

                        gbd.Shadows = Xml.GetBValue(shadowXML, "shadows");
                    }

                    if (layoutXML != null)
                    {
                        gbd.ButtonHPosMod = Xml.GetDValue(layoutXML, "hPosMod");
                        gbd.ButtonVPosMod = Xml.GetDValue(layoutXML, "vPosMod");
                        gbd.ButtonXPosMod = Xml.GetDValue(layoutXML, "xPosMod");
                        gbd.ButtonYPosMod = Xml.GetDValue(layoutXML, "yPosMod");
                        gbd.ButtonRadiusMod = Xml.GetDValue(layoutXML, "radiusMod");
                        gbd.CRMod = Xml.GetDValue(layoutXML, "CRMod");
                    }

                    if (animationXML != null)
                    {
                        gbd.FadeAnimations = Xml.GetBValue(animationXML, "fadeAnimations", true);
                        gbd.BackgroundAnimations = Xml.GetBValue(animationXML, "backgroundAnimations", true);
                        gbd.BorderAnimations = Xml.GetBValue(animationXML, "borderAnimations");
                        gbd.ShadowAnimations = Xml.GetBValue(animationXML, "shadowAnimations");
                        gbd.TextAnimations = Xml.GetBValue(animationXML, "textAnimations");

                        gbd.FadeInLength = Xml.GetIValue(animationXML, "FadeInLength");
                        gbd.FadeOutLength = Xml.GetIValue(animationXML, "FadeOutLength");

                        gbd.SpinnerDelay = Xml.GetIValue(animationXML, "SpinnerDelay");
                        gbd.HighlightFadeLength = Xml.GetIValue(animationXML, "HighlightFadeLength");
                        // A SpinnerDelay of 0 falls back to the older SpinnerRCDelay attribute. A
                        // file with both keeps SpinnerDelay unless it is 0.
                        if (gbd.SpinnerDelay == 0)
                        {
                            gbd.SpinnerDelay = Xml.GetIValue(animationXML, "SpinnerRCDelay");
                        }
                    }

                    if (behaviorXML != null)
                    {
                        gbd.OnHold = Xml.GetBValue(behaviorXML, "onHold");
                        gbd.HotZones = Xml.GetBValue(behaviorXML, "hotZones");
                        gbd.CloseOnCommit = Xml.GetBValue(behaviorXML, "closeOnCommit");
                    }

                    if (trackLineXML != null)
                    {
                        gbd.TrackLine = Xml.GetBValue(trackLineXML, "isActive");
                    }

                    if (friendXML != null)
                    {
                        bool isActive = Xml.GetBValue(friendXML, "isActive");
                        string topFriend = Xml.GetSValue(friendXML, "TopFriend");
                        string bottomFriend = Xml.GetSValue(friendXML, "BottomFriend");

                        gbd.OctopusFriendActive = isActive;
                        gbd.OctopusFriendTop = topFriend;
                        gbd.OctopusFriendBottom = bottomFriend;
                    }
                    if (flashXML != null)
                    {
                        bool isActive = Xml.GetBValue(flashXML, "isActive");
                        int flashDelay = Xml.GetIValue(flashXML, "FlashDelay");
                        int flashDefaultButton = Xml.GetIValue(flashXML, "DefaultButton");
                        int flashDefaultAction = Xml.GetIValue(flashXML, "DefaultAction");
                        bool keepFlashDefault = Xml.GetBValue(flashXML, "KeepFlashDefault");

                        gbd.FlashActive = isActive;
                        gbd.FlashDelay = flashDelay;
                        // Negative flash defaults are clamped; for example, −1 becomes 0, while 3
                        // stays 3.
                        gbd.DefaultFlashButton = (flashDefaultButton < 0) ? 0 : flashDefaultButton;
                        gbd.DefaultFlashAction = (flashDefaultAction < 0) ? 0 : flashDefaultAction;
                        gbd.KeepFlashDefault = keepFlashDefault;
                    }

                    // Icon hue and saturation are read only inside this check. A file without a
                    // MouseOver element therefore keeps the previous icon values even if it has
                    // IconProperties.
                    if (colorXML != null)
                    {
                        #region Icon Properties
                        gbd.HueShift = Xml.GetDValue(iconColorXML, "IconHueShift");
                        gbd.SaturationMultiplyer = Xml.GetDValue(iconColorXML, "IconSaturation");
                        #endregion

                        #region MouseOver and Base Colors
                        bcd.ColorR_BG_Top_Highlight = Xml.GetByteValue(colorXML, "ColorR_BG_Top_Highlight", 61);
                        bcd.ColorG_BG_Top_Highlight = Xml.GetByteValue(colorXML, "ColorG_BG_Top_Highlight", 61);
                        bcd.ColorB_BG_Top_Highlight = Xml.GetByteValue(colorXML, "ColorB_BG_Top_Highlight", 61);
                        bcd.ColorA_BG_Top_Highlight = Xml.GetByteValue(colorXML, "ColorA_BG_Top_Highlight", 210);
                        bcd.ColorR_BG_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorR_BG_Bottom_Highlight", 50);
                        bcd.ColorG_BG_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorG_BG_Bottom_Highlight", 50);
                        bcd.ColorB_BG_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorB_BG_Bottom_Highlight", 50);
                        bcd.ColorA_BG_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorA_BG_Bottom_Highlight", 210);
                        bcd.ColorR_Border_Top_Highlight = Xml.GetByteValue(colorXML, "ColorR_Border_Top_Highlight", 70);
                        bcd.ColorG_Border_Top_Highlight = Xml.GetByteValue(colorXML, "ColorG_Border_Top_Highlight", 70);
                        bcd.ColorB_Border_Top_Highlight = Xml.GetByteValue(colorXML, "ColorB_Border_Top_Highlight", 70);
                        bcd.ColorA_Border_Top_Highlight = Xml.GetByteValue(colorXML, "ColorA_Border_Top_Highlight", 210);
                        bcd.ColorR_Border_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorR_Border_Bottom_Highlight", 70);
                        bcd.ColorG_Border_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorG_Border_Bottom_Highlight", 70);
                        bcd.ColorB_Border_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorB_Border_Bottom_Highlight", 70);
                        bcd.ColorA_Border_Bottom_Highlight = Xml.GetByteValue(colorXML, "ColorA_Border_Bottom_Highlight", 210);
                        bcd.ColorR_Text_Highlight = Xml.GetByteValue(colorXML, "ColorR_Text_Highlight", 20);
                        bcd.ColorG_Text_Highlight = Xml.GetByteValue(colorXML, "ColorG_Text_Highlight", 20);
                        bcd.ColorB_Text_Highlight = Xml.GetByteValue(colorXML, "ColorB_Text_Highlight", 20);
                        bcd.ColorA_Text_Highlight = Xml.GetByteValue(colorXML, "ColorA_Text_Highlight", 255);
                        bcd.ColorR_Shadow_Highlight = Xml.GetByteValue(colorXML, "ColorR_Shadow_Highlight");
                        bcd.ColorG_Shadow_Highlight = Xml.GetByteValue(colorXML, "ColorG_Shadow_Highlight");
                        bcd.ColorB_Shadow_Highlight = Xml.GetByteValue(colorXML, "ColorB_Shadow_Highlight");
                        bcd.ColorA_Shadow_Highlight = Xml.GetByteValue(colorXML, "ColorA_Shadow_Highlight", 255);

                        // When MouseOver carries the older single R, G, B and A attributes, they
                        // replace the top highlight. The bottom highlight becomes 85% of each,
                        // truncated: R = 200 gives 170, and A = 255 gives 216 (216.75 truncated).
                        if (colorXML.Attribute("R") != null && colorXML.Attribute("G") != null && colorXML.Attribute("B") != null && colorXML.Attribute("A") != null)
                        {
                            bcd.ColorR_BG_Top_Highlight = Xml.GetByteValue(colorXML, "R");
                            bcd.ColorG_BG_Top_Highlight = Xml.GetByteValue(colorXML, "G");
                            bcd.ColorB_BG_Top_Highlight = Xml.GetByteValue(colorXML, "B");
                            bcd.ColorA_BG_Top_Highlight = Xml.GetByteValue(colorXML, "A");
                            bcd.ColorR_BG_Bottom_Highlight = (byte)(Xml.GetByteValue(colorXML, "R") * 0.85);
                            bcd.ColorG_BG_Bottom_Highlight = (byte)(Xml.GetByteValue(colorXML, "G") * 0.85);
                            bcd.ColorB_BG_Bottom_Highlight = (byte)(Xml.GetByteValue(colorXML, "B") * 0.85);
                            bcd.ColorA_BG_Bottom_Highlight = (byte)(Xml.GetByteValue(colorXML, "A") * 0.85);
                        }
                    }
                    #endregion

                    // Base colors are read only when BaseColors exists; missing channels are left
                    // to Xml.GetByteValue.
                    if (baseColorXML != null)
                    {
                        bcd.ColorR_BG_Top = Xml.GetByteValue(baseColorXML, "ColorR_BG_Top", 61);
                        bcd.ColorG_BG_Top = Xml.GetByteValue(baseColorXML, "ColorG_BG_Top", 61);
                        bcd.ColorB_BG_Top = Xml.GetByteValue(baseColorXML, "ColorB_BG_Top", 61);
                        bcd.ColorA_BG_Top = Xml.GetByteValue(baseColorXML, "ColorA_BG_Top", 210);
                        bcd.ColorR_BG_Bottom = Xml.GetByteValue(baseColorXML, "ColorR_BG_Bottom", 50);
                        bcd.ColorG_BG_Bottom = Xml.GetByteValue(baseColorXML, "ColorG_BG_Bottom", 50);
                        bcd.ColorB_BG_Bottom = Xml.GetByteValue(baseColorXML, "ColorB_BG_Bottom", 50);
                        bcd.ColorA_BG_Bottom = Xml.GetByteValue(baseColorXML, "ColorA_BG_Bottom", 210);
                        bcd.ColorR_Border_Top = Xml.GetByteValue(baseColorXML, "ColorR_Border_Top", 70);
                        bcd.ColorG_Border_Top = Xml.GetByteValue(baseColorXML, "ColorG_Border_Top", 70);
                        bcd.ColorB_Border_Top = Xml.GetByteValue(baseColorXML, "ColorB_Border_Top", 70);
                        bcd.ColorA_Border_Top = Xml.GetByteValue(baseColorXML, "ColorA_Border_Top", 210);
                        bcd.ColorR_Border_Bottom = Xml.GetByteValue(baseColorXML, "ColorR_Border_Bottom", 70);
                        bcd.ColorG_Border_Bottom = Xml.GetByteValue(baseColorXML, "ColorG_Border_Bottom", 70);
                        bcd.ColorB_Border_Bottom = Xml.GetByteValue(baseColorXML, "ColorB_Border_Bottom", 70);
                        bcd.ColorA_Border_Bottom = Xml.GetByteValue(baseColorXML, "ColorA_Border_Bottom", 210);
                        bcd.ColorR_Text_Base = Xml.GetByteValue(baseColorXML, "ColorR_Text_Base", 230);
                        bcd.ColorG_Text_Base = Xml.GetByteValue(baseColorXML, "ColorG_Text_Base", 230);
                        bcd.ColorB_Text_Base = Xml.GetByteValue(baseColorXML, "ColorB_Text_Base", 230);
                        bcd.ColorA_Text_Base = Xml.GetByteValue(baseColorXML, "ColorA_Text_Base", 255);
                        bcd.ColorR_Shadow_Base = Xml.GetByteValue(baseColorXML, "ColorR_Shadow_Base");
                        bcd.ColorG_Shadow_Base = Xml.GetByteValue(baseColorXML, "ColorG_Shadow_Base");
                        bcd.ColorB_Shadow_Base = Xml.GetByteValue(baseColorXML, "ColorB_Shadow_Base");
                        bcd.ColorA_Shadow_Base = Xml.GetByteValue(baseColorXML, "ColorA_Shadow_Base", 255);
                    }
                    // OctopusProperties elements are matched to contexts by position, and every
                    // context read from the file is given the same gbd and bcd instances.
                    int btnIndex = 0;
                    foreach (XElement oTS in allOctoXML)
                    {
                        ButtonDataContext bdc = bdcList[btnIndex];
                        LocalButtonData btnDat = bdc.localButtonData;

                        bdc.buttonColorData = bcd;
                        bdc.globalButtonData = gbd;

                        #region LocalButtonData
                        btnDat.IsActive = Xml.GetBValue(oTS, "isActive");
                        btnDat.PreviewMode = Xml.GetBValue(oTS, "previewMode");

                        btnDat.ButtonText = Xml.GetSValue(oTS, "buttonText");
                        btnDat.IconOnly = Xml.GetBValue(oTS, "iconOnly");

                        // Unlike the other fields, these are read straight from the attribute, so
                        // each OctopusProperties element needs leftIcon and rightIcon attributes.
                        btnDat.LeftIconName = oTS.Attribute("leftIcon").Value;
                        btnDat.RightIconName = oTS.Attribute("rightIcon").Value;
                        #endregion
                        #region Action Data
                        // For files that are not remapped, each ActionData element fills the next
                        // slot in turn, starting at slot 0.
                        int actionButtonIndex = 0;

                        ObservableCollection<ActionData> __Actions = btnDat.buttonActionData.actionDataList;
                        List<XElement> __ActionsXML = oTS.Elements("ActionData").ToList();
                        foreach (XElement item in __ActionsXML)
                        {

                            // Presets written before version 200, or with fewer than four
                            // ActionData elements, use the older slot order. Each element's
                            // position is sent through indexMapping before it is stored. With two
                            // elements, the first lands in slot 0 and the second in slot 3
                            // (mapping 0→0, then 1→3); a third lands in slot 1.
                            if (gbd.Version < 200 || __ActionsXML.Count < 4)
                            {
                                actionButtonIndex = indexMapping[__ActionsXML.IndexOf(item)];
                            }

                            // Elements beyond the list length are skipped. A null slot is not
                            // filled, but the index still moves on, so later elements keep their
                            // positions.
                            if (actionButtonIndex < __Actions.Count)
                            {
                                if (__Actions[actionButtonIndex] != null)
                                {
                                    __Actions[actionButtonIndex].type = Xml.GetIValue(item, "type");
                                    __Actions[actionButtonIndex].command = Xml.GetESValue(item, "Command", false); // decode string
                                    __Actions[actionButtonIndex].command_pre = Xml.GetESValue(item, "CommandPre", false); // decode string
                                    __Actions[actionButtonIndex].command_post = Xml.GetESValue(item, "CommandPost", false); // decode string
                                    __Actions[actionButtonIndex].command_isChecked = Xml.GetESValue(item, "CommandIsChecked", false); // decode string
                                    __Actions[actionButtonIndex].XIntensity = Xml.GetDValue(item, "XIntensity");
                                    __Actions[actionButtonIndex].YIntensity = Xml.GetDValue(item, "YIntensity");
                                    __Actions[actionButtonIndex].XStepping = Xml.GetDValue(item, "XStepping");
                                    __Actions[actionButtonIndex].YStepping = Xml.GetDValue(item, "YStepping");
                                    __Actions[actionButtonIndex].SceneRedraw = Xml.GetBValue(item, "SceneRedraw");
                                    __Actions[actionButtonIndex].PreviewMode = Xml.GetBValue(item, "PreviewMode");
                                    __Actions[actionButtonIndex].InstantClose = Xml.GetBValue(item, "InstantClose");
                                    __Actions[actionButtonIndex].isXAdaptive = Xml.GetBValue(item, "isXAdaptive");
                                    __Actions[actionButtonIndex].isYAdaptive = Xml.GetBValue(item, "isYAdaptive");
                                    __Actions[actionButtonIndex].XMin = Xml.GetDValue(item, "XMin");
                                    __Actions[actionButtonIndex].XMax = Xml.GetDValue(item, "XMax");
                                    __Actions[actionButtonIndex].YMin = Xml.GetDValue(item, "YMin");
                                    __Actions[actionButtonIndex].YMax = Xml.GetDValue(item, "YMax");
                                    __Actions[actionButtonIndex].WheelMin = Xml.GetDValue(item, "WheelMin");
                                    __Actions[actionButtonIndex].WheelMax = Xml.GetDValue(item, "WheelMax");
                                    __Actions[actionButtonIndex].WheelDef = Xml.GetDValue(item, "WheelDef");
                                    __Actions[actionButtonIndex].active = Xml.GetBValue(item, "active");
                                }
                                actionButtonIndex++;
                            }
                        }

                        #endregion
                        btnIndex++;
                    }

                    #region Extract Icons
                    // Each named icon whose target path passes GetIconFilePath and does not exist
                    // yet is decoded and saved as PNG. Existing files are never overwritten, so an
                    // icon already on disk wins over the copy embedded in the preset.
                    foreach (XElement oTS in xDoc.Element("Octopus").Element("OctopusIcons").Elements("OctopusIcon"))
                    {

                        XAttribute leftIconName = oTS.Attribute("leftIconName");
                        XElement leftIconElement = oTS.Element("leftIcon");
                        string leftB64 = "";
                        if(leftIconElement != null)
                        {
                            leftB64 = leftIconElement.Value;
                        }
                        if (leftIconName != null)
                        {
                            string name = leftIconName.Value;
                            string img = leftB64;

                            // Null here means the stored name was empty or not a bare file name,
                            // and that icon is skipped.
                            string imgPath = GetIconFilePath(OctopusIconsDir, name);

                            if (imgPath != null && !File.Exists(imgPath))
                            {
                                ImageStream imgStream = new ImageStream();
                                imgStream.decode(img);

                                if (img != "")
                                {
                                    imgStream.decode(img);
                                }

                                imgStream.bitmap.Save(imgPath, System.Drawing.Imaging.ImageFormat.Png);
                            }
                        }

                        XAttribute rightIconName = oTS.Attribute("rightIconName");
                        XElement rightIconElement = oTS.Element("rightIcon");
                        string rightB64 = "";
                        if (rightIconElement != null)
                        {
                            rightB64 = rightIconElement.Value;
                        }
                        if (rightIconName != null)
                        {
                            string name = rightIconName.Value;
                            string img = rightB64;

                            string imgPath = GetIconFilePath(OctopusIconsDir, name);

                            if (imgPath != null && !File.Exists(imgPath))
                            {
                                ImageStream imgStream = new ImageStream();
                                imgStream.decode(img);

                                if (img != "")
                                {
                                    imgStream.decode(img);
                                }

                                imgStream.bitmap.Save(imgPath, System.Drawing.Imaging.ImageFormat.Png);
                            }
                        }
                    }
                    #endregion  
                }
            }
            return bdcList;
        }

        /// <summary>
        /// Returns a path directly inside iconsDir, or null when the name is empty, holds
        /// characters not allowed in file names, or is not a bare file name. For example,
        /// "left.png" gives iconsDir\left.png. "..\\x.png" is rejected by the first check, because
        /// backslash is an invalid file-name character. ".." passes that check but is caught by the
        /// second.
        /// </summary>
        private static string GetIconFilePath(string iconsDir, string name)
        {
            if (String.IsNullOrEmpty(name) || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                return null;
            }

            string fileName = Path.GetFileName(name);
            if (String.IsNullOrEmpty(fileName) || fileName != name || fileName == "." || fileName == "..")
            {
                return null;
            }

            return iconsDir + "\\" + fileName;
        }

        /// <summary>
        /// Walks the slots in order and counts the active actions of active buttons. A slot can be
        /// null after Dispose has cleared the array, which is why each entry is checked.
        /// </summary>
        public void GetFlashDefaults()
        {
            int button = 0;
            int action = 0;

            foreach (actionButton curActionButton in actionButtons)
            {
                if (curActionButton != null)
                {
                    if (curActionButton.BtnDatLocal.IsActive)
                    {
                        foreach (ActionData curActionData in curActionButton.BtnDatLocal.buttonActionData.actionDataList)
                        {
                            if (curActionData.active)
                            {
                                action++;
                            }
                        }
                    }
                }

                button++;
            }
        }
        #endregion

        /// <summary>
        /// Only a confirmed delete acts. The change flag is then cleared, so reloading the list
        /// does not prompt to save the deleted preset. The list is reloaded from disk and the
        /// selection reset to the first preset.
        /// </summary>
        private void DeleteOctopus()
        {
            var deleteWin = new DeleteDialog(OctopusTemplate.Text, DeleteType.OCTOPUS_PRESET);
            if (deleteWin.Ok)
            {
                Common.DataChanged = false;
                OctopusPresets _presetS = new OctopusPresets(false); // no override
                OctopusTemplate.DataContext = _presetS;
                OctopusTemplate.SelectedIndex = 0; // reset selection
            }
        }

        /// <summary>
        /// Copies the selected preset's file on disk to the new name, so unsaved edits are carried
        /// over only if they were saved at the prompt. If the target already exists it is not
        /// overwritten, but the list is still pointed at that name and its macro is regenerated.
        /// DataChanged is cleared in every case.
        /// </summary>
        private void DuplicateOctopus()
        {
            IsDataChanged();
            var createWin = new CreateDialog(SaveType.OCTOPUS_PRESET);
            createWin.ShowDialog();

            if (createWin.Ok)
            {
                string presetName = createWin.PresetName;

                if (presetName != null)
                {
                    string currentSelectedPreset = ((OctopusPresets)OctopusTemplate.DataContext).currentOctoPreset_Item;
                    // The source name comes from the list object, not from the combo box text that
                    // SaveOctopus uses.
                    string currentSelectedPresetPath = octopusTemplateDir + currentSelectedPreset + ".octopus";
                    string newPresetPath = octopusTemplateDir + presetName + ".octopus";

                    if (!File.Exists(newPresetPath))
                    {
                        Directory.CreateDirectory(octopusTemplateDir);
                        File.Copy(currentSelectedPresetPath, newPresetPath);
                    }

                    OctopusPresets _presetS = new OctopusPresets(false); // no override
                    OctopusTemplate.DataContext = _presetS;
                    int _length = _presetS.octoPresets.Count();
                    int iAddValue = 0;
                    for (int x = 0; x < _length; x++)
                    {
                        var _preset = _presetS.octoPresets[x]; // if preset found now get index
                        if (_preset == presetName)
                        {
                            iAddValue = x;
                            break; // as I have got my values brreak and exit
                        }
                    }
                    _presetS.currentOctoPreset_Index = iAddValue;

                    GenerateMCRFile(presetName);
                }
            }
            Common.DataChanged = false;
        }

        /// <summary>
        /// Opens the Octopus folder through the shell, which shows it in the default file browser.
        /// </summary>
        private void GoToOctopusFolder()
        {
            var tmpDir = Dir.getOctopusDir();
            Process.Start(tmpDir);
        }

        /// <summary>
        /// Scans every file in the template folder, writes icons embedded in valid presets that are
        /// missing on disk, then rebuilds iconList and hands it to all eight buttons. Unlike
        /// LoadPreset, entries with no image data are skipped. The constructor calls this before
        /// InitializeComponent, which works because btnsData is created by its field initializer.
        /// </summary>
        public void ExtractIcons()
        {
            string octopusTemplateDir = Dir.getOctopusTemplateDir();
            string octopusIconsDir = Dir.getOctopusIconsDir();

            // Every file is listed regardless of extension; files that fail the XML or Octopus
            // checks are passed over.
            List<string> octoFiles = Directory.GetFiles(octopusTemplateDir).ToList();

            foreach (string file in octoFiles)
            {
                if (File.Exists(file) && Xml.IsValidXml(file) && Xml.IsValidOctopus(file))
                {
                    XDocument xDoc = XDocument.Load(file);
                    
                    foreach (XElement oTS in xDoc.Element("Octopus").Element("OctopusIcons").Elements("OctopusIcon"))
                    {

                        XAttribute leftIconName = oTS.Attribute("leftIconName");
                        XElement leftIconElement = oTS.Element("leftIcon");
                        string leftB64 = "";
                        if (leftIconElement != null)
                        {
                            leftB64 = leftIconElement.Value;
                        }
                        if (leftIconName != null)
                        {
                            string name = leftIconName.Value;
                            string img = leftB64;

                            if (!String.IsNullOrEmpty(img))
                            {
                                string imgPath = GetIconFilePath(octopusIconsDir, name);

                                if (imgPath != null && !File.Exists(imgPath))
                                {
                                    ImageStream imgStream = new ImageStream();
                                    imgStream.decode(img);

                                    if (img != "")
                                    {
                                        imgStream.decode(img);
                                    }

                                    imgStream.bitmap.Save(imgPath, System.Drawing.Imaging.ImageFormat.Png);
                                }
                            }
                        }

                        XAttribute rightIconName = oTS.Attribute("rightIconName");
                        XElement rightIconElement = oTS.Element("rightIcon");
                        string rightB64 = "";
                        if (rightIconElement != null)
                        {
                            rightB64 = rightIconElement.Value;
                        }
                        if (rightIconName != null)
                        {
                            string name = rightIconName.Value;
                            string img = rightB64;

                            if (!String.IsNullOrEmpty(img))
                            {
                                string imgPath = GetIconFilePath(octopusIconsDir, name);

                                if (imgPath != null && !File.Exists(imgPath))
                                {
                                    ImageStream imgStream = new ImageStream();
                                    imgStream.decode(img);

                                    if (img != "")
                                    {
                                        imgStream.decode(img);
                                    }

                                    imgStream.bitmap.Save(imgPath, System.Drawing.Imaging.ImageFormat.Png);
                                }
                            }
                        }
                    }
                }
            }
            // assign icon list
            iconList = Octopus.Icon.GenIconList();

            // clear to reset changed state
            Common.DataCheckActive = false;

            // Data checks are off during this loop, so reassigning the icon lists to the buttons
            // is not counted as an edit.
            for (int i = 0; i < 8; i++)
            {
                LocalButtonData btnDat = btnsData[i];
                btnDat.LeftIcon = iconList;
                btnDat.RightIcon = iconList;
                btnDat.CenterIcon = iconList;
            }

            // activate datachecks
            Common.DataCheckActive = true;
        }

        #endregion


        #region Window Constructor
        /// <summary>
        /// Order matters. Checks are off so setup does not flag changes. Icons are extracted before
        /// the controls exist so the first bindings see the full icon list. InitOctopusManager
        /// needs the named controls, so it runs after InitializeComponent, and it ends by selecting
        /// the first preset. Closing and Closed are both wired to the same handler.
        /// </summary>
        public OctopusManagerWindow(OctopusManager om)
        {
            Common.DataCheckActive = false;

            ExtractIcons();

            InitializeComponent();

            InitOctopusManager();
            Closed += OctopusManagerWindow_Closed;
            Closing += OctopusManagerWindow_Closed;

            OM = om;

            Common.DataCheckActive = true;
            Common.DataChanged = false;

            bool temp_checker;
            // TryParse sets false when the setting is missing or is not a bool, so Checker
            // defaults to off.
            bool.TryParse(ConfigLoader.GetConfig("Manager", "checker"), out temp_checker);
            Checker = temp_checker;
        }

        /// <summary>
        /// Saves the Checker state to config, disposes the window's bindings and data, and clears
        /// the manager's reference to this window.
        /// </summary>
        private void OctopusManagerWindow_Closed(object sender, EventArgs e)
        {
            ConfigLoader.SetConfig("Manager", "checker", Checker.ToString());
            Closed -= OctopusManagerWindow_Closed;

            Dispose();

            OM.OMW = null;
        }

        /// <summary>
        /// Loads the preset list, builds the preview, and wires each button, its pie switch and its
        /// grid row to one shared ButtonDataContext. The button and its switch share that context,
        /// so they always show the same button's data. Then it selects the first preset.
        /// </summary>
        public void InitOctopusManager()
        {
            OctopusPresets _presetS = new OctopusPresets(false); // no override
            OctopusTemplate.DataContext = _presetS;

            PreviewOctopus();

            // gbd and bcd are given the button array and the exit button so both data objects can
            // reach the preview controls.
            gbd.actionButtons = actionButtons;
            bcd.actionButtons = actionButtons;
            gbd.exitBtn = exitBtn;

            bcd.exitBtn = exitBtn;

            exitBtn.BtnColorData = bcd;
            exitBtn.BtnDatGlobal = gbd;

            for (int i = 0; i < 8; i++)
            {
                ButtonDataContext bdc = new ButtonDataContext();
                LocalButtonData btnDat = btnsData[i];

                bdc.globalButtonData = gbd;
                bdc.buttonColorData = bcd;
                bdc.localButtonData = btnDat;

                actionButton actionBtn = (actionButton)actionButtons.GetValue(i);

                // Grid data gets the same 1-based Ids as the buttons' own data, so slot 0 is "1".
                btnDat.Id = (i + 1).ToString();
                btnDat.LeftIcon = iconList;
                btnDat.RightIcon = iconList;
                btnDat.CenterIcon = iconList;

                PieSwitch isActiveSwitch = (PieSwitch)actionButtonPieSwitches.GetValue(i);
                // Each local data object records its switch. ActionSwap_Drop uses this link to
                // move switches along with the data.
                btnDat.ParentPieSwitch = isActiveSwitch;

                actionBtn.DataContext = bdc;
                isActiveSwitch.DataContext = bdc;
            }

            // The grid is bound to btnsData itself, so ActionSwap_Drop finds the same list through
            // the grid's DataContext.
            buttonDataGrid.DataContext = btnsData;

            // The preview exists now, so the first preset can load into it; with no presets the
            // box stays empty.
            OctopusTemplate.SelectedIndex = 0;
        }
        #endregion

        #region Window Events

        /// <summary>
        /// Raised for iconList, minimized and btnsData so bindings on this window refresh.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// True while the window is collapsed to the small 200-wide bar. Any size change resets it
        /// to false, and the collapse paths set it to true at their end.
        /// </summary>
        private bool _minimized;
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

        private void CloseButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            IsDataChanged();
            Close();
        }

        private void Window_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
                DragMove();
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            minimized = false;
        }

        internal bool running;

        /// <summary>
        /// Toggles the bar. When collapsed, the window animates back to the remembered size.
        /// Otherwise the current size is stored and the window animates down to 200 × 42.
        /// </summary>
        private void MinimizeButton_Click(object sender, RoutedEventArgs e)
        {
            if (minimized)
            {
                minimized = false;
                MinimizeAnimation(true);
                return;
            }

            WindowState = WindowState.Normal;

            lastWidth = ActualWidth;
            lastHeight = ActualHeight;

            MinimizeAnimation();
        }

        /// <summary>
        /// A system minimize is caught and undone. The window stays Normal and collapses to a 200 ×
        /// 42 bar instead, and the size is remembered only if it was not collapsed already.
        /// Maximizing while collapsed restores the remembered size rather than filling the screen.
        /// </summary>
        private void Window_StateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;

                this.Focus();

                if (!minimized)
                {
                    lastWidth = ActualWidth;
                    lastHeight = ActualHeight;

                    Height = 42;
                    Width = 200;
                    UpdateLayout();

                    minimized = true;
                }
            }
            else if (WindowState == WindowState.Maximized && minimized)
            {
                WindowState = WindowState.Normal;

                Width = lastWidth;
                Height = lastHeight;

                minimized = false;
            }
        }

        /// <summary>
        /// Resizes in ten steps of distance/10 each. For example, collapsing from a height of 600
        /// to 42 covers 558 at 55.8 per step. Expanding starts from 200 × 24, so a return to a
        /// width of 600 covers 400 at 40 per step. The worker's progress and completion events are
        /// raised on the thread that started it, here the UI thread, so the sizes are set on that
        /// thread.
        /// </summary>
        private void MinimizeAnimation(bool reverse = false)
        {
            isAnimating = true;

            using (BackgroundWorker bw = new BackgroundWorker())
            {
                bw.WorkerReportsProgress = true;
                bw.DoWork += Resizer_DoWork;

                if (reverse)
                {
                    Duration = 10;

                    ToWidth = lastWidth;
                    ToHeight = lastHeight;

                    Width = 200;
                    Height = 24;
                    HeightDistance = Math.Abs(24 - ToHeight);
                    WidthDistance = Math.Abs(200 - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;

                    bw.ProgressChanged += ResizerMaximize_ProgressChanged;
                    bw.RunWorkerCompleted += ResizerMaximize_RunWorkerCompleted;
                }
                else
                {
                    Duration = 10;

                    ToWidth = 200;
                    ToHeight = 42;
                    HeightDistance = Math.Abs(ActualHeight - ToHeight);
                    WidthDistance = Math.Abs(ActualWidth - ToWidth);
                    HeightStep = HeightDistance / Duration;
                    WidthStep = WidthDistance / Duration;

                    bw.ProgressChanged += ResizerMinimize_ProgressChanged;
                    bw.RunWorkerCompleted += ResizerMinimize_RunWorkerCompleted;
                }

                bw.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Shared by the resize handlers. lastWidth and lastHeight hold the expanded size, and the
        /// To, Distance and Step fields describe the running animation.
        /// </summary>
        internal double lastWidth, lastHeight, ToWidth, ToHeight, Duration, HeightDistance, WidthDistance, HeightStep, WidthStep;
        internal bool isAnimating;

        private void ResizerMinimize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // Each tick shrinks the window by one step.
            Width = Width - WidthStep;
            Height = Height - HeightStep;
        }

        private void ResizerMinimize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The final size is set exactly, so fractional steps cannot leave the bar slightly off
            // 200 × 42.
            Width = 200;
            Height = 42;

            isAnimating = false;
            minimized = true;

            UpdateLayout();
        }

        private void ResizerMaximize_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            Width = Width + WidthStep;
            Height = Height + HeightStep;
        }

        private void ResizerMaximize_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // The window returns exactly to the remembered size, whatever rounding the steps left.
            Width = ToWidth;
            Height = ToHeight;

            isAnimating = false;
            minimized = false;

            UpdateLayout();
        }

        /// <summary>
        /// Runs off the UI thread and only reports progress, Duration times with a 1 ms pause
        /// between reports; all window changes happen in the progress handlers.
        /// </summary>
        private void Resizer_DoWork(object sender, DoWorkEventArgs e)
        {
            for (int i = 0; i < Duration; i++)
            {
                (sender as BackgroundWorker).ReportProgress(0);

                System.Threading.Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Once the window has loaded and its initial bindings have settled, checks are switched on
        /// with a clean change flag.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Common.DataChanged = false;
            Common.DataCheckActive = true;
        }

        /// <summary>
        /// Checks are switched off before teardown so the cleanup does not register as an edit.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            Common.DataCheckActive = false;
        }

        /// <summary>
        /// The hovered button's slot is passed through Common.RemapButtonIndex to pick the matching
        /// grid row.
        /// </summary>
        private void ActionButton_MouseEnter(object sender, MouseEventArgs e)
        {
            var i = actionButtons.Cast<actionButton>().ToList().IndexOf(sender as actionButton);
            buttonDataGrid.SelectedIndex = Common.RemapButtonIndex(i);
        }

        /// <summary>
        /// Same as for buttons; the switch's slot comes from its position in
        /// actionButtonPieSwitches.
        /// </summary>
        private void PieSwitch_MouseEnter(object sender, MouseEventArgs e)
        {
            var i = actionButtonPieSwitches.Cast<PieSwitch>().ToList().IndexOf(sender as PieSwitch);
            buttonDataGrid.SelectedIndex = Common.RemapButtonIndex(i);
        }

        private void TutorialLink_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://tutorials.example/octopus/");
        }

        /// <summary>
        /// Shows the About dialog modally.
        /// </summary>
        private void About_Click(object sender, RoutedEventArgs e)
        {
            var about = new About();
            about.ShowDialog();
        }

        private void deleteOctopus_Click(object sender, RoutedEventArgs e)
        {
            DeleteOctopus();
        }

        private void saveOctopus_Click(object sender, RoutedEventArgs e)
        {
            SaveOctopus();
        }

        private void createNew_Click(object sender, RoutedEventArgs e)
        {
            CreateNewOctopus();
        }

        private void duplicate_Click(object sender, RoutedEventArgs e)
        {
            DuplicateOctopus();
        }

        private void OctopusFolder_Click(object sender, RoutedEventArgs e)
        {
            GoToOctopusFolder();
        }

        /// <summary>
        /// Flips IsActive on the switch's context. The button shares that context, so both show the
        /// change.
        /// </summary>
        private void IsActive_Click(object sender, RoutedEventArgs e)
        {
            if (((ButtonDataContext)((PieSwitch)sender).DataContext).localButtonData.IsActive)
            {
                ((ButtonDataContext)((PieSwitch)sender).DataContext).localButtonData.IsActive = false;
            }
            else
            {
                ((ButtonDataContext)((PieSwitch)sender).DataContext).localButtonData.IsActive = true;
            }
        }

        /// <summary>
        /// Registers the macro of the preset currently held by the list object, and shows a
        /// confirmation only when FileinScriptEx reports success.
        /// </summary>
        private void GenerateMCRFile_Click(object sender, RoutedEventArgs e)
        {
            string presetName = ((OctopusPresets)OctopusTemplate.DataContext).currentOctoPreset_Item;

            string outputscript;
            string macroContent;

            MacroGenerator.GenMCR(presetName, out outputscript, out macroContent);

            if (GlobalInterface.Instance.FileinScriptEx(outputscript, IntPtr.Zero, false))
            {
                MessageBox.Show("New Octopus has been created!\nYou can find it inside: Customize --> Category: Octopus\nOctopus - " + presetName, "Octopus created: " + presetName);
            }
        }

        /// <summary>
        /// Runs every generated script in order, ignoring each individual result; the confirmation
        /// is shown in every case.
        /// </summary>
        private void GenerateAllMCRFiles_Click(object sender, RoutedEventArgs e)
        {
            List<string> outputscript;
            List<string> macroContent;

            MacroGenerator.GenAllMCR(out outputscript, out macroContent);
            IGlobal iGlob = GlobalInterface.Instance;
            for (var x = 0; x < outputscript.Count; x++)
            {
                iGlob.FileinScriptEx(outputscript[x], IntPtr.Zero, false);
            }
            MessageBox.Show("Octopus Macros has been created!\nYou can find them inside: Customize --> Category: Octopus");

        }

        /// <summary>
        /// Copies every file in the template folder into a new timestamped folder under the
        /// location the user picks. The open-file dialog serves as a folder picker: names are not
        /// validated, the file need not exist, and only the directory of the chosen path is used.
        /// </summary>
        private void BackupOctopus_Click(object sender, RoutedEventArgs e)
        {

            var folderDialogOSP = true;

            List<string> octoFiles = Directory.GetFiles(octopusTemplateDir).ToList();

            // The time is taken once, so all files land in one folder. Its parts are not
            // zero-padded; for example, 9:05:07 ends the name in "-9-5-7".
            DateTime now = DateTime.Now;

            var openFileDialog = new Microsoft.Win32.OpenFileDialog
            {
                ValidateNames = false,
                CheckFileExists = false,
                CheckPathExists = true,
                FileName = "Folder Selection"
            };

            if (openFileDialog.ShowDialog() == folderDialogOSP)
            {
                var writeFolder = Path.GetDirectoryName(openFileDialog.FileName);

                foreach (string file in octoFiles)
                {
                    string time = now.Year.ToString() + "-" + now.Month.ToString() + "-" + now.Day.ToString() + "-" + now.Hour.ToString() + "-" + now.Minute.ToString() + "-" + now.Second.ToString();
                    string backupDir = writeFolder + "\\OctopusPresets-" + time;

                    // Repeating CreateDirectory for each file does nothing once the folder exists.
                    Directory.CreateDirectory(backupDir);

                    File.Copy(file, backupDir + "\\" + Path.GetFileName(file));
                }
                MessageBox.Show("To IMPORT your presets, just drag and drop the files into the Octopus Manager!", "Export Finished", MessageBoxButton.OK, MessageBoxImage.Information);

                Process.Start("explorer.exe", writeFolder);
            }
        }

        /// <summary>
        /// Points the command editor at the clicked button's local data, creating the editor on
        /// first use. It does not change the action slot; the context-menu handlers set
        /// currentActionData_Index before they call it. The sender's DataContext is a
        /// ButtonDataContext on a preview button, or LocalButtonData in a grid row.
        /// </summary>
        private void EditCommandMenu_Click(object sender, RoutedEventArgs e)
        {
            if (CMD != null)
            {
                object context = ((FrameworkElement)sender).DataContext;
                // This is an exact type check, so any other context type takes the branch that
                // casts to LocalButtonData.
                if (context.GetType() == typeof(ButtonDataContext))
                {
                    CMD.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    CMD.DataContext = (LocalButtonData)context;
                }
            }
            else
            {
                CommandEditor commandWin = new CommandEditor(this);
                CMD = commandWin;
                // The editor is owned by the host's main window handle, configured for the host,
                // and then made an owned child of this window.
                WindowInteropHelper helper = new WindowInteropHelper(commandWin);
                helper.Owner = GetMaxHWND();
                ConfigureWindowForMax(commandWin);
                commandWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                object context = ((FrameworkElement)sender).DataContext;
                if(context.GetType() == typeof(ButtonDataContext))
                {
                    commandWin.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    commandWin.DataContext = (LocalButtonData)context;
                }

                commandWin.Owner = this;
                commandWin.Show();
            }
        }

        /// <summary>
        /// Like EditCommandMenu_Click, but it first forces the editor to slot 0, the left click
        /// action.
        /// </summary>
        private void EditCommand_Click(object sender, RoutedEventArgs e)
        {
            if (CMD != null)
            {
                object context = ((FrameworkElement)sender).DataContext;

                if (context.GetType() == typeof(ButtonDataContext))
                {
                    ((ButtonDataContext)context).localButtonData.buttonActionData.currentActionData_Index = 0;

                    CMD.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    ((LocalButtonData)context).buttonActionData.currentActionData_Index = 0;

                    CMD.DataContext = (LocalButtonData)context;
                }
            }
            else
            {
                CommandEditor commandWin = new CommandEditor(this);
                CMD = commandWin;
                WindowInteropHelper helper = new WindowInteropHelper(commandWin);
                helper.Owner = GetMaxHWND();
                ConfigureWindowForMax(commandWin);
                commandWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                object context = ((FrameworkElement)sender).DataContext;

                if (context.GetType() == typeof(ButtonDataContext))
                {
                    ((ButtonDataContext)context).localButtonData.buttonActionData.currentActionData_Index = 0;

                    commandWin.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    ((LocalButtonData)context).buttonActionData.currentActionData_Index = 0;

                    commandWin.DataContext = (LocalButtonData)context;
                }

                commandWin.Owner = this;
                commandWin.Show();
            }
        }

        /// <summary>
        /// Right mouse up on the grid's Edit button opens the command editor on slot 3, the right
        /// spinner action.
        /// </summary>
        private void EditCommandRC_Click(object sender, MouseButtonEventArgs e)
        {
            if (CMD != null)
            {
                object context = ((FrameworkElement)sender).DataContext;

                if (context.GetType() == typeof(ButtonDataContext))
                {
                    ((ButtonDataContext)context).localButtonData.buttonActionData.currentActionData_Index = 3;

                    CMD.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    ((LocalButtonData)context).buttonActionData.currentActionData_Index = 3;

                    CMD.DataContext = (LocalButtonData)context;
                }
            }
            else
            {
                CommandEditor commandWin = new CommandEditor(this);
                CMD = commandWin;
                WindowInteropHelper helper = new WindowInteropHelper(commandWin);
                helper.Owner = GetMaxHWND();
                ConfigureWindowForMax(commandWin);
                commandWin.WindowStartupLocation = WindowStartupLocation.CenterOwner;

                object context = ((FrameworkElement)sender).DataContext;

                if (context.GetType() == typeof(ButtonDataContext))
                {
                    ((ButtonDataContext)context).localButtonData.buttonActionData.currentActionData_Index = 3;

                    commandWin.DataContext = ((ButtonDataContext)context).localButtonData;
                }
                else
                {
                    ((LocalButtonData)context).buttonActionData.currentActionData_Index = 3;

                    commandWin.DataContext = (LocalButtonData)context;
                }

                commandWin.Owner = this;
                commandWin.Show();
            }
        }

        /// <summary>
        /// Flips the dependency property; the close handler persists the new value.
        /// </summary>
        private void Checker_Click(object sender, RoutedEventArgs e)
        {
            Checker = (Checker == false) ? true : false;
        }

        #region CopyPaste
        #region Octopus-CopyPaste
        /// <summary>
        /// Each copy replaces the earlier snapshot of its section. Colors come from bcd, and
        /// layout, animation, behavior, icon color and shadow come from gbd.
        /// </summary>
        private void ICopyPaste_CopyColor_Click(object sender, RoutedEventArgs e)
        {
            ColorCopyObject = new ColorCopyObject();
            ColorCopyObject.CopyFromTarget(bcd);
        }

        private void ICopyPaste_PasteColor_Click(object sender, RoutedEventArgs e)
        {
            if(ColorCopyObject != null)
            {
                ColorCopyObject.CopyToTarget(bcd);
            }
        }

        private void ICopyPaste_CopyLayout_Click(object sender, RoutedEventArgs e)
        {
            LayoutCopyObject = new LayoutCopyObject();
            LayoutCopyObject.CopyFromTarget(gbd);
        }

        private void ICopyPaste_PasteLayout_Click(object sender, RoutedEventArgs e)
        {
            if (LayoutCopyObject != null)
            {
                LayoutCopyObject.CopyToTarget(gbd);
            }
        }

        private void ICopyPaste_CopyAnimation_Click(object sender, RoutedEventArgs e)
        {
            AnimationCopyObject = new AnimationCopyObject();
            AnimationCopyObject.CopyFromTarget(gbd);
        }

        private void ICopyPaste_PasteAnimation_Click(object sender, RoutedEventArgs e)
        {
            if (AnimationCopyObject != null)
            {
                AnimationCopyObject.CopyToTarget(gbd);
            }
        }
        private void ICopyPaste_CopyBehavior_Click(object sender, RoutedEventArgs e)
        {
            BehaviorCopyObject = new BehaviorCopyObject();
            BehaviorCopyObject.CopyFromTarget(gbd);
        }

        private void ICopyPaste_PasteBehavior_Click(object sender, RoutedEventArgs e)
        {
            if (BehaviorCopyObject != null)
            {
                BehaviorCopyObject.CopyToTarget(gbd);
            }
        }

        private void ICopyPaste_CopyIconColor_Click(object sender, RoutedEventArgs e)
        {
            IconColorCopyObject = new IconColorCopyObject();
            IconColorCopyObject.CopyFromTarget(gbd);
        }

        private void ICopyPaste_PasteIconColor_Click(object sender, RoutedEventArgs e)
        {
            if (IconColorCopyObject != null)
            {
                IconColorCopyObject.CopyToTarget(gbd);
            }
        }
        private void ICopyPaste_CopyShadow_Click(object sender, RoutedEventArgs e)
        {
            ShadowCopyObject = new ShadowCopyObject();
            ShadowCopyObject.CopyFromTarget(gbd);
        }

        private void ICopyPaste_PasteShadow_Click(object sender, RoutedEventArgs e)
        {
            if (ShadowCopyObject != null)
            {
                ShadowCopyObject.CopyToTarget(gbd);
            }
        }

        /// <summary>
        /// Takes fresh snapshots of all six sections at once, replacing any made earlier.
        /// </summary>
        private void ICopyPaste_CopyALL_Click(object sender, RoutedEventArgs e)
        {
            ColorCopyObject = new ColorCopyObject();
            ColorCopyObject.CopyFromTarget(bcd);

            LayoutCopyObject = new LayoutCopyObject();
            LayoutCopyObject.CopyFromTarget(gbd);

            AnimationCopyObject = new AnimationCopyObject();
            AnimationCopyObject.CopyFromTarget(gbd);

            BehaviorCopyObject = new BehaviorCopyObject();
            BehaviorCopyObject.CopyFromTarget(gbd);

            IconColorCopyObject = new IconColorCopyObject();
            IconColorCopyObject.CopyFromTarget(gbd);

            ShadowCopyObject = new ShadowCopyObject();
            ShadowCopyObject.CopyFromTarget(gbd);
        }

        /// <summary>
        /// Pastes each section that has a snapshot and skips the ones that do not, so a partial set
        /// of copies can be applied.
        /// </summary>
        private void ICopyPaste_PasteALL_Click(object sender, RoutedEventArgs e)
        {
            if (ColorCopyObject != null)
            {
                ColorCopyObject.CopyToTarget(bcd);
            }

            if (LayoutCopyObject != null)
            {
                LayoutCopyObject.CopyToTarget(gbd);
            }

            if (AnimationCopyObject != null)
            {
                AnimationCopyObject.CopyToTarget(gbd);
            }

            if (BehaviorCopyObject != null)
            {
                BehaviorCopyObject.CopyToTarget(gbd);
            }

            if (IconColorCopyObject != null)
            {
                IconColorCopyObject.CopyToTarget(gbd);
            }

            if (ShadowCopyObject != null)
            {
                ShadowCopyObject.CopyToTarget(gbd);
            }
        }

        /// <summary>
        /// Clearing the snapshots disables every section paste until the next copy.
        /// </summary>
        private void ResetCopyPaste_Click(object sender, RoutedEventArgs e)
        {
            ColorCopyObject = null;
            LayoutCopyObject = null;
            AnimationCopyObject = null;
            BehaviorCopyObject = null;
            IconColorCopyObject = null;
            ShadowCopyObject = null;
        }
        #endregion
        /// <summary>
        /// Copies the clicked button's global and color data into new objects held in
        /// CopyPasteListGlobal. Every preview button holds the window's single gbd and bcd, so this
        /// copies the whole preset's settings. The local variables here hide the fields of the same
        /// name.
        /// </summary>
        private void ICopyPaste_CopyGlobal_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListGlobal.Clear();
            
            GlobalButtonData gbd = (((sender as FrameworkElement).DataContext as ButtonDataContext).globalButtonData);
            GlobalButtonData gbd_temp = new GlobalButtonData();
            gbd.CopyToTarget(gbd_temp, CopyPasteType.CopyPaste);
            
            CopyPasteListGlobal.Add(gbd_temp);

            ButtonColorData bcd = (((sender as FrameworkElement).DataContext as ButtonDataContext).buttonColorData);
            ButtonColorData bcd_temp = new ButtonColorData();
            bcd.CopyToTarget(bcd_temp);

            CopyPasteListGlobal.Add(bcd_temp);
        }

        /// <summary>
        /// Writes each held copy back into the clicked button's global and color objects, picking
        /// the target by the copy's type.
        /// </summary>
        private void ICopyPaste_PasteGlobal_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListGlobal)
            {
                if (item is GlobalButtonData)
                {
                    GlobalButtonData gbd = (((sender as FrameworkElement).DataContext as ButtonDataContext).globalButtonData);
                    (item as GlobalButtonData).CopyToTarget(gbd, CopyPasteType.CopyPaste);
                }
                else if (item is ButtonColorData)
                {
                    ButtonColorData bcd = (((sender as FrameworkElement).DataContext as ButtonDataContext).buttonColorData);
                    (item as ButtonColorData).CopyToTarget(bcd);
                }
            }
        }

        /// <summary>
        /// Holds a copy of the clicked button's local data, including its actions, in
        /// CopyPasteListLocal.
        /// </summary>
        private void ICopyPaste_CopyLocal_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListLocal.Clear();

            LocalButtonData tmpBDC = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData);
            LocalButtonData tmpBDC_temp = new LocalButtonData();
            tmpBDC.CopyToTarget(tmpBDC_temp, CopyPasteType.CopyPaste);

            CopyPasteListLocal.Add(tmpBDC_temp);
        }
        
        private void ICopyPaste_PasteLocal_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListLocal)
            {
                if (item is LocalButtonData)
                {
                    LocalButtonData tmpBDC = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData);
                    (item as LocalButtonData).CopyToTarget(tmpBDC, CopyPasteType.CopyPaste);
                }
            }
        }

        /// <summary>
        /// Copies slot 0, the left click action. The right variant copies slot 2, and both share
        /// CopyPasteListSingle, so the later copy replaces the earlier one.
        /// </summary>
        private void ICopyPaste_CopyAction_SingleL_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListSingle.Clear();

            ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[0]);
            ActionData _data_temp = new ActionData();
            _data.CopyToTarget(_data_temp, CopyPasteType.CopyPaste);

            CopyPasteListSingle.Add(_data_temp);
        }
        private void ICopyPaste_CopyAction_SingleR_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListSingle.Clear();

            ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[2]);
            ActionData _data_temp = new ActionData();
            _data.CopyToTarget(_data_temp, CopyPasteType.CopyPaste);

            CopyPasteListSingle.Add(_data_temp);
        }



        /// <summary>
        /// Pastes into slot 0 whichever side was copied. For example, copying the right single
        /// action and then choosing Paste Left Single puts the right-click action into slot 0.
        /// </summary>
        private void ICopyPaste_PasteAction_SingleL_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListSingle)
            {
                if (item is ActionData)
                {
                    ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[0]);
                    (item as ActionData).CopyToTarget(_data, CopyPasteType.CopyPaste);
                }
            }
        }
        private void ICopyPaste_PasteAction_SingleR_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListSingle)
            {
                if (item is ActionData)
                {
                    ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[2]);
                    (item as ActionData).CopyToTarget(_data, CopyPasteType.CopyPaste);
                }
            }
        }

        /// <summary>
        /// Spinner copies take slot 1 (left) or slot 3 (right) into the shared
        /// CopyPasteListSpinner; each paste writes into its own fixed slot.
        /// </summary>
        private void ICopyPaste_CopyAction_SpinnerL_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListSpinner.Clear();

            ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[1]);
            ActionData _data_temp = new ActionData();
            _data.CopyToTarget(_data_temp, CopyPasteType.CopyPaste);

            CopyPasteListSpinner.Add(_data_temp);
        }

        private void ICopyPaste_CopyAction_SpinnerR_Click(object sender, RoutedEventArgs e)
        {
            CopyPasteListSpinner.Clear();

            ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[3]);
            ActionData _data_temp = new ActionData();
            _data.CopyToTarget(_data_temp, CopyPasteType.CopyPaste);

            CopyPasteListSpinner.Add(_data_temp);
        }
        private void ICopyPaste_PasteAction_SpinnerL_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListSpinner)
            {
                if (item is ActionData)
                {
                    ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[1]);
                    (item as ActionData).CopyToTarget(_data, CopyPasteType.CopyPaste);
                }
            }
        }
        private void ICopyPaste_PasteAction_SpinnerR_Click(object sender, RoutedEventArgs e)
        {
            foreach (ICopyPaste item in CopyPasteListSpinner)
            {
                if (item is ActionData)
                {
                    ActionData _data = (((sender as FrameworkElement).DataContext as ButtonDataContext).localButtonData.buttonActionData.actionDataList[3]);
                    (item as ActionData).CopyToTarget(_data, CopyPasteType.CopyPaste);
                }
            }
        }
        #endregion

        /// <summary>
        /// Places the action browser at the manager's top edge, to its right, pulled back inside
        /// the virtual screen width. For example, with a screen width of 1920, a manager at Left
        /// 1400 and Width 400, and a browser Width of 300, the sum 2100 exceeds 1920, so the
        /// browser goes to Left 1620.
        /// </summary>
        private void MAB_Click(object sender, RoutedEventArgs e)
        {
            if(MAB == null)
            {
                MaxActionBrowserWindow maxActionBrowserWindow = new MaxActionBrowserWindow(this);
                MAB = maxActionBrowserWindow;
                WindowInteropHelper helper = new WindowInteropHelper(maxActionBrowserWindow);
                helper.Owner = GetMaxHWND();
                ConfigureWindowForMax(maxActionBrowserWindow);

                int mwidth = (int)System.Windows.SystemParameters.VirtualScreenWidth;

                maxActionBrowserWindow.Top = this.Top;

                if(this.Left + this.Width + maxActionBrowserWindow.Width > mwidth)
                {
                    maxActionBrowserWindow.Left = mwidth - maxActionBrowserWindow.Width;
                }
                else
                {
                    maxActionBrowserWindow.Left = this.Left + this.Width;
                }

                maxActionBrowserWindow.Owner = this;
                maxActionBrowserWindow.Show();
            }
        }

        /// <summary>
        /// Opens the settings window to the left of the manager, clamped at 0. For example, Left
        /// 200 with a settings width of 350 would give −150, so Left becomes 0. Data checks are off
        /// while it is created so its initial bindings do not flag a change.
        /// </summary>
        private void SAL_Click(object sender, RoutedEventArgs e)
        {
            if (SAL == null)
            {
                Common.DataCheckActive = false;

                OctopusSettingsWindow octoSettingsWindow = new OctopusSettingsWindow(this);
                SAL = octoSettingsWindow;

                WindowInteropHelper helper = new WindowInteropHelper(octoSettingsWindow);
                helper.Owner = GetMaxHWND();
                ConfigureWindowForMax(octoSettingsWindow);

                octoSettingsWindow.Owner = this;
                octoSettingsWindow.Top = this.Top;
                if (this.Left - octoSettingsWindow.Width < 0)
                {
                    octoSettingsWindow.Left = 0;
                }
                else
                {
                    octoSettingsWindow.Left = this.Left - octoSettingsWindow.Width;
                }
                octoSettingsWindow.Show();

                Common.DataCheckActive = true;
            }
        }

        private void Youtube_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.youtube.com/watch?v=VIDEO_ID&list=PLAYLIST_ID");
        }

        private void Facebook_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://www.youtube.com/watch?v=VIDEO_ID&list=PLAYLIST_ID");
        }

        private void Discord_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("https://discord.gg/INVITE_CODE");
        }

        #region Drag&Drop
        /// <summary>
        /// Acts only when an ActionItem is being dragged. It sets the button text and writes a
        /// command for slot 0, the left click action. For a macro with category "Tools" and name
        /// "Foo", the command is macros.run "Tools" "Foo", and the text falls back to the action
        /// name when buttonText is null or empty. Other actions keep their buttonText as is and get
        /// an actionMan.executeAction command built from table and action.
        /// </summary>
        private void Action_Drop(object sender, DragEventArgs e)
        {
            if(Common.dragData is ActionItem)
            {
                ActionItem _action = (ActionItem)Common.dragData;
                // The target is taken from e.Source, which is the button that raised the Drop
                // event.
                ButtonDataContext _dataContext = (ButtonDataContext)((actionButton)e.Source).DataContext;

                if (_action.isMacro)
                {
                    if (_action.buttonText != "" && _action.buttonText != null)
                    {
                        _dataContext.localButtonData.ButtonText = _action.buttonText;
                    }
                    else
                    {
                        _dataContext.localButtonData.ButtonText = _action.actionName;
                    }

                    _dataContext.localButtonData.buttonActionData.actionDataList[0].command = "macros.run \"" + _action.category + "\" \"" + _action.actionName + "\"";
                }
                else
                {
                    _dataContext.localButtonData.ButtonText = _action.buttonText;

                    _dataContext.localButtonData.buttonActionData.actionDataList[0].command = "actionMan.executeAction " + _action.table.ToString() + " \"" + _action.action.ToString() + "\"";
                }
            }
        }

        /// <summary>
        /// Imports dropped .octopus, .layout and .png files into their folders. The overwrite
        /// question is asked once for all files, when any of them is already in its folder; a
        /// file that exists is copied only after "Yes".
        /// </summary>
        private void File_Drop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Work out what files are present (there may be more than one)
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                bool exists = false;
                MessageBoxResult resOverWrite = MessageBoxResult.No;

                foreach (string file in files)
                {
                    // GetDropTarget returns null for other kinds, and File.Exists(null) is false,
                    // so unknown files never trigger the overwrite prompt.
                    exists = exists || File.Exists(GetDropTarget(file));
                }

                if (exists)
                {
                    resOverWrite = MessageBox.Show("One ore more files exists. Do you want to overwrite them?", "Files exists", MessageBoxButton.YesNo, MessageBoxImage.Warning);
                }

                bool iconPack = false;
                bool octopus = false;
                bool layout = false;

                foreach (string file in files)
                {

                    if (Path.GetExtension(file).ToLower() == ".octopus")
                    {
                        if (File.Exists(GetDropTarget(file)) && resOverWrite != MessageBoxResult.Yes)
                        {
                            continue;
                        }

                        // Overwrite is true because an existing target reaches this line only
                        // after the user answered Yes.
                        File.Copy(file, GetDropTarget(file), true);
                        octopus = true;
                    }
                    else if (Path.GetExtension(file).ToLower() == ".layout")
                    {
                        if (File.Exists(GetDropTarget(file)) && resOverWrite != MessageBoxResult.Yes)
                        {
                            continue;
                        }

                        File.Copy(file, GetDropTarget(file), true);
                        layout = true;
                    }
                    else if (Path.GetExtension(file).ToLower() == ".png")
                    {
                        if (File.Exists(GetDropTarget(file)) && resOverWrite != MessageBoxResult.Yes)
                        {
                            continue;
                        }

                        var filename = Path.GetFileName(file);
                        // This is the full target path; Path.Combine with a single argument
                        // returns it unchanged.
                        var fileDir = Dir.getOctopusIconsDir() + filename;
                        
                        File.Copy(file, Path.Combine(fileDir), true);
                        // The new icon's ID is the count before the add, so it follows the
                        // existing IDs.
                        var id = iconList.Count;
                        iconList.Add(new Icon { ID = id, Image = fileDir, Name = filename });
                        iconPack = true;
                    }
                }

                // Open settings reload their layout list only when a layout file was actually
                // copied.
                if(layout && SAL != null)
                {
                    SAL.GetLayoutPresets();
                }

                if (octopus)
                {
                    OctopusPresets _presetS = new OctopusPresets(false); // no override
                    OctopusTemplate.DataContext = _presetS;
                }

                // ExtractIcons rebuilds iconList from disk. Setting the index to −1 and then 0
                // makes SelectionChanged fire even when 0 was already selected, so the first
                // preset reloads with the new files.
                if (iconPack || octopus)
                {
                    ExtractIcons();

                    OctopusTemplate.SelectedIndex = -1;
                    OctopusTemplate.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Where a dropped file of each kind goes, or null for a kind that is not imported.
        /// </summary>
        private static string GetDropTarget(string file)
        {
            switch (Path.GetExtension(file).ToLower())
            {
                case ".octopus": return Dir.getOctopusTemplateDir() + Path.GetFileName(file);
                case ".layout": return Dir.getOctopusLayoutTemplateDir() + Path.GetFileName(file);
                case ".png": return Dir.getOctopusIconsDir() + Path.GetFileName(file);
            }
            return null;
        }

        /// <summary>
        /// Swaps two buttons when one is dropped on another. The contexts trade buttons and
        /// switches, the ParentPieSwitch links and Ids swap, and the two entries trade places in
        /// btnsData. For example, dragging slot 1 (Id "2") onto slot 4 (Id "5") moves slot 1's data
        /// onto slot 4's button with Id "5" and puts it at index 4 in the list. Dropping a button
        /// on itself changes nothing, because both indexes and both Ids are the same.
        /// </summary>
        private void ActionSwap_Drop(object sender, DragEventArgs e)
        {
            if (Common.dragData is actionButton)
            {
                actionButton source = (actionButton)Common.dragData;
                actionButton target = (actionButton)e.Source;
                
                ButtonDataContext sourceBDC = ((ButtonDataContext)source.DataContext);
                ButtonDataContext targetBDC = ((ButtonDataContext)target.DataContext);
                ButtonDataList allBDC = ((ButtonDataList)buttonDataGrid.DataContext);

                PieSwitch sourcePieSwitch = sourceBDC.localButtonData.ParentPieSwitch;
                PieSwitch targetPieSwitch = targetBDC.localButtonData.ParentPieSwitch;

                LocalButtonData sourceLBD = sourceBDC.localButtonData;
                LocalButtonData targetLBD = targetBDC.localButtonData;
            
                // The list positions are found before any change, since the entries move below.
                int sourceIndex = allBDC.IndexOf(sourceLBD);
                int targetIndex = allBDC.IndexOf(targetLBD);

                var sourceId = sourceLBD.Id;
                var targetId = targetLBD.Id;

                sourceBDC.localButtonData.ParentPieSwitch = targetPieSwitch;
                targetBDC.localButtonData.ParentPieSwitch = sourcePieSwitch;

                sourcePieSwitch.DataContext = targetBDC;
                targetPieSwitch.DataContext = sourceBDC;
                source.DataContext = targetBDC;
                target.DataContext = sourceBDC;
                sourceLBD.Id = targetId.ToString();
                targetLBD.Id = sourceId.ToString();

                allBDC[sourceIndex] = targetLBD;
                allBDC[targetIndex] = sourceLBD;

                // Notifies bindings that btnsData's contents have been rearranged.
                NotifyPropertyChanged("btnsData");
            }
        }

        /// <summary>
        /// Stores the pressed element in Common.dragData before the drag starts; the Drop handlers
        /// read that field, not the drag payload. DoDragDrop blocks until the drop finishes.
        /// </summary>
        private void ActionButton_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Common.dragData = e.Source;
            actionButton actionBtn = (actionButton)sender;
            ButtonDataContext btnDat = (ButtonDataContext)actionBtn.DataContext;

            if(btnDat != null)
            {
                DragDrop.DoDragDrop(actionBtn, btnDat, DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Finds the preview button through the context menu's PlacementTarget, selects slot 0
        /// (left click), and then opens the editor through EditCommandMenu_Click. The sender has to
        /// be a MenuItem inside a button's context menu.
        /// </summary>
        private void ActionButtonLC_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            actionButton _btn = null;

            if (item != null)
            {
                var menu = (ContextMenu)item.Parent;
                _btn = menu.PlacementTarget as actionButton;
            }

            ((ButtonDataContext)_btn.DataContext).localButtonData.buttonActionData.currentActionData_Index = 0;

            EditCommandMenu_Click(sender, e);
        }

        

        /// <summary>
        /// Same as the left-click entry, but selects slot 2, the right click action.
        /// </summary>
        private void ActionButtonRC_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            actionButton _btn = null;

            if (item != null)
            {
                var menu = (ContextMenu)item.Parent;
                _btn = menu.PlacementTarget as actionButton;
            }

            ((ButtonDataContext)_btn.DataContext).localButtonData.buttonActionData.currentActionData_Index = 2;

            EditCommandMenu_Click(sender, e);
        }

        /// <summary>
        /// Selects slot 1, the left spinner action, before opening the editor.
        /// </summary>
        private void ActionButtonLCS_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            actionButton _btn = null;

            if (item != null)
            {
                var menu = (ContextMenu)item.Parent;
                _btn = menu.PlacementTarget as actionButton;
            }

            ((ButtonDataContext)_btn.DataContext).localButtonData.buttonActionData.currentActionData_Index = 1;

            EditCommandMenu_Click(sender, e);
        }

        /// <summary>
        /// Selects slot 3, the right spinner action, before opening the editor.
        /// </summary>
        private void ActionButtonRCS_Click(object sender, RoutedEventArgs e)
        {
            MenuItem item = sender as MenuItem;

            actionButton _btn = null;

            if (item != null)
            {
                var menu = (ContextMenu)item.Parent;
                _btn = menu.PlacementTarget as actionButton;
            }

            ((ButtonDataContext)_btn.DataContext).localButtonData.buttonActionData.currentActionData_Index = 3;

            EditCommandMenu_Click(sender, e);
        }
        #endregion
        #endregion

        #region Dispose
        /// <summary>
        /// Set at the end of the first Dispose run, so later calls do nothing.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Clears Common.dragData and Common.fullActionList, which are static and so shared beyond
        /// this window. It removes the bindings and handlers, empties and nulls the button slots,
        /// data objects and lists, and marks the window disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                Common.dragData = null;
                Common.fullActionList.Clear();

                BindingOperations.ClearAllBindings(buttonDataGrid);
                BindingOperations.ClearAllBindings(OctopusTemplate);
                BindingOperations.ClearAllBindings(exitBtn);

                ContentRendered -= OctopusManagerWindow_ContentRendered;
                Closed -= OctopusManagerWindow_Closed;

                exitBtn = null;

                // Slots become null here, which is why GetFlashDefaults checks each entry for
                // null.
                for (int i = 0; i < actionButtons.Length; i++)
                {
                    actionButton actionBtn = (actionButton)actionButtons.GetValue(i);
                    BindingOperations.ClearAllBindings(actionBtn);
                    actionBtn.BtnDatLocal.SelectedLeftIcon_Item.Image = "";
                    actionBtn.BtnDatLocal.SelectedRightIcon_Item.Image = "";
                    actionButtons.SetValue(null, i);
                }

                bcd = null;
                gbd = null;

                // The lists are emptied before the fields are nulled, so anything still bound to
                // the same collections sees them empty.
                iconList.Clear();
                btnsData.Clear();

                iconList = null;
                btnsData = null;

                disposedValue = true;
            }
        }

        ~OctopusManagerWindow()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs the cleanup once, then suppresses finalization so the finalizer does not repeat it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// Three load modes numbered 0 to 2.
        /// </summary>
        public enum LoadType
        {
            MANAGER = 0,
            OCTOPUS = 1,
            LAYOUT = 2,
        }
    }
}
