/*
 * Holds the editable state of one button: its text, command, icon lists and selections, spinner
 * visibility, active and checked flags, and its ButtonActionData. Each property that raises
 * PropertyChanged also sets Common.DataChanged while Common.DataCheckActive is on, which feeds the
 * plugin-wide dirty flag. Setting a selected icon index also replaces the selected icon item from
 * the matching list. CopyToTarget copies state into another instance: either the display fields
 * only, or, for DeepCopy, also the action data, the id and the icon lists.
 */
using System;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows;

namespace Octopus
{
    public class LocalButtonData : ICopyPaste, INotifyPropertyChanged
    {
        #region parameters

        //inactive or active/visible
        private bool _IsActive = true;
        /// <summary>
        /// Back references to the owning button and pie switch. CopyToTarget never copies them, so
        /// a target keeps its own owners.
        /// </summary>
        private actionButton _Parent;
        private PieSwitch _ParentPieSwitch;
        private string _ButtonText = "Button Text";
        /// <summary>
        /// These public fields expose the backing store directly; writing to them skips
        /// PropertyChanged and the dirty flag, unlike the matching properties.
        /// </summary>
        public Visibility _SpinnerActive = System.Windows.Visibility.Hidden;
        public Visibility _NonSpinnerActive;
        private bool _IconOnly = false;
        private string _SpinnerButtonText = "";
        private string _Command = "";
        /// <summary>
        /// Created with the instance. DeepCopy in CopyToTarget indexes entries 0 to 3 of its
        /// actionDataList, on both the source and the target.
        /// </summary>
        private ButtonActionData _buttonActionData = new ButtonActionData();
        private bool _PreviewMode = true;

        public ObservableCollection<Icon> _LeftIcon;
        public ObservableCollection<Icon> _RightIcon;
        public ObservableCollection<Icon> _CenterIcon;

        private string _LeftIconName;
        private string _RightIconName;


        //keep track of which icon is active and display
        public int _SelectedLeftIcon_Index = 0;
        public int _SelectedRightIcon_Index = 0;


        public Icon _SelectedLeftIcon_Item = new Icon();
        public Icon _SelectedRightIcon_Item = new Icon();

        private bool _IsChecked = false;

        #endregion
        public string Id { get; set; }

        public  actionButton Parent
        {
            get => _Parent;
            set
            {
                _Parent = value;
                NotifyPropertyChanged("Parent");
            }
        }

        public PieSwitch ParentPieSwitch
        {
            get => _ParentPieSwitch;
            set
            {
                _ParentPieSwitch = value;
                NotifyPropertyChanged("ParentPieSwitch");
            }
        }


        public bool IsActive
        {
            get => _IsActive;
            set
            {
                _IsActive = value;
                NotifyPropertyChanged("IsActive");
            }
        }
        public String ButtonText
        {
            get => _ButtonText;
            set
            {
                _ButtonText = value;
                NotifyPropertyChanged("ButtonText");
            }
        }
        public Visibility SpinnerActive
        {
            get => _SpinnerActive;
            set
            {
                _SpinnerActive = value;
                NotifyPropertyChanged("SpinnerActive");
            }
        }
        public Visibility NonSpinnerActive
        {
            get => _NonSpinnerActive;
            set
            {
                _NonSpinnerActive = value;
                NotifyPropertyChanged("NonSpinnerActive");
            }
        }
        public bool IconOnly
        {
            get => _IconOnly;
            set
            {
                _IconOnly = value;
                NotifyPropertyChanged("IconOnly");
            }
        }
        public String SpinnerButtonText
        {
            get => _SpinnerButtonText;
            set
            {
                _SpinnerButtonText = value;
                NotifyPropertyChanged("SpinnerButtonText");
            }
        }
        public String Command
        {
            get => _Command;
            set
            {
                _Command = value;
                NotifyPropertyChanged("Command");
            }
        }
        public ButtonActionData buttonActionData
        {
            get => _buttonActionData;
            set
            {
                _buttonActionData = value;
                NotifyPropertyChanged("buttonActionData");
            }
        }
        public bool PreviewMode
        {
            get => _PreviewMode;
            set
            {
                _PreviewMode = value;
                NotifyPropertyChanged("PreviewMode");
            }
        }
        public ObservableCollection<Icon> LeftIcon
        {
            get => _LeftIcon;
            set
            {
                _LeftIcon = value;
                NotifyPropertyChanged("LeftIcon");
            }
        }

        public ObservableCollection<Icon> RightIcon
        {
            get => _RightIcon;
            set
            {
                _RightIcon = value;
                NotifyPropertyChanged("RightIcon");
            }
        }
        public ObservableCollection<Icon> CenterIcon
        {
            get => _CenterIcon;
            set
            {
                _CenterIcon = value;
                NotifyPropertyChanged("CenterIcon");
            }
        }
        /// <summary>
        /// Unlike most properties here, setting an icon name raises no PropertyChanged, so it never
        /// marks the data as changed.
        /// </summary>
        public string LeftIconName
        {
            get => _LeftIconName;
            set
            {
                _LeftIconName = value;
            }
        }
        public string RightIconName
        {
            get => _RightIconName;
            set
            {
                _RightIconName = value;
            }
        }
        public int SelectedLeftIcon_Index
        {
            get => _SelectedLeftIcon_Index;
            set
            {
                _SelectedLeftIcon_Index = value;
                // The icon is looked up in LeftIcon as it stands at this moment, so the list must
                // be assigned before the index to pick the intended icon. Example: with three
                // icons, index 1 selects the second icon and index 5 an empty Icon.
                SelectedLeftIcon_Item = IconAt(LeftIcon, value);
                NotifyPropertyChanged("SelectedLeftIcon_Index");
            }
        }
        public int SelectedRightIcon_Index
        {
            get => _SelectedRightIcon_Index;
            set
            {
                _SelectedRightIcon_Index = value;
                // Same lookup against RightIcon. Assigning the item raises its own change notice
                // before the index notice.
                SelectedRightIcon_Item = IconAt(RightIcon, value);
                NotifyPropertyChanged("SelectedRightIcon_Index");
            }
        }
        public Icon SelectedLeftIcon_Item
        {
            get => _SelectedLeftIcon_Item;
            set
            {
                _SelectedLeftIcon_Item = value;
                NotifyPropertyChanged("SelectedLeftIcon_Item");
            }
        }
        public Icon SelectedRightIcon_Item
        {
            get => _SelectedRightIcon_Item;
            set
            {
                _SelectedRightIcon_Item = value;
                NotifyPropertyChanged("SelectedRightIcon_Item");
            }
        }
        /// <summary>
        /// The selected icon follows its index over the button's own icon list; an index outside
        /// it selects "None".
        /// </summary>
        private static Icon IconAt(ObservableCollection<Icon> icons, int index)
        {
            return icons != null && index >= 0 && index < icons.Count ? icons[index] : new Icon();
        }
        public bool IsChecked
        {
            get => _IsChecked;
            set
            {
                _IsChecked = value;
                NotifyPropertyChanged("IsChecked");
            }
        }


        #region INotifyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Both the event and the dirty flag depend on a subscriber: with no PropertyChanged
        /// handler attached, a change is not recorded in Common.DataChanged even while checking is
        /// active.
        /// </summary>
        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (Common.DataCheckActive) {
                    Common.DataChanged = true;
                }
                
            }
        }
        #endregion


        #region CopyPaste
        /// <summary>
        /// Label used for copy and paste, taken from the current button text.
        /// </summary>
        public string CopyPasteName => _ButtonText;

        /// <summary>
        /// A plain copy moves the display fields only. DeepCopy adds the four action entries, Id,
        /// IsActive and the icon lists. Parent links and CenterIcon stay as they are on the target.
        /// </summary>
        public void CopyToTarget(LocalButtonData target, CopyPasteType type = CopyPasteType.CopyPaste)
        {
            target.ButtonText = ButtonText;
            target.LeftIconName = LeftIconName;
            target.RightIconName = RightIconName;
            target.Command = Command;
            target.IconOnly = IconOnly;
            target.IsChecked = IsChecked;
            target.NonSpinnerActive = NonSpinnerActive;
            target.PreviewMode = PreviewMode;
            // The indices are set before any icon lists are copied, so here they select from the
            // target's current lists. In DeepCopy the selected items are overwritten further down
            // with the source's items.
            target.SelectedLeftIcon_Index = SelectedLeftIcon_Index;
            target.SelectedRightIcon_Index = SelectedRightIcon_Index;
            target.SpinnerActive = SpinnerActive;
            target.SpinnerButtonText = SpinnerButtonText;
            // Each action entry is copied field by field into the target's existing entry, so the
            // target keeps its own ButtonActionData object.
            if (type == CopyPasteType.DeepCopy)
            {
                //Buttonactiondata
                buttonActionData.actionDataList[0].CopyToTarget(target.buttonActionData.actionDataList[0], CopyPasteType.CopyPaste);
                buttonActionData.actionDataList[1].CopyToTarget(target.buttonActionData.actionDataList[1], CopyPasteType.CopyPaste);
                buttonActionData.actionDataList[2].CopyToTarget(target.buttonActionData.actionDataList[2], CopyPasteType.CopyPaste);
                buttonActionData.actionDataList[3].CopyToTarget(target.buttonActionData.actionDataList[3], CopyPasteType.CopyPaste);

                //main data
                target.Id = Id;
                target.IsActive = IsActive;

                //Icon data
                target.LeftIcon = LeftIcon;
                // Together with the line above, the icon collections are assigned by reference, so
                // source and target then share the same lists and an edit to either shows in both.
                target.RightIcon = RightIcon;
                // The names are set a second time here; the result matches the earlier assignment
                // in the plain-copy part.
                target.LeftIconName = LeftIconName;
                target.RightIconName = RightIconName;
                // Copies the source's selected items directly, so the target shows the source's
                // icons even though its index setters ran against its old lists.
                target.SelectedLeftIcon_Item = SelectedLeftIcon_Item;
                target.SelectedRightIcon_Item = SelectedRightIcon_Item;

            }
        }

        #endregion
    }

}
