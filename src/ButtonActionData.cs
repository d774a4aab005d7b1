/*
 * Holds a button's four click bindings, one ActionData per ActionModeList entry, and tracks which
 * one is selected for editing. A change inside any item is passed on as a change of
 * actionDataList. Setting currentActionData_Index also sets currentActionData_Item and notifies
 * both.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Security.Policy;
using Autodesk.Max;

namespace Octopus
{
    public class ButtonActionData : INotifyPropertyChanged
    {
        /// <summary>
        ///  MAIN SELECTION MODE
        /// </summary>
        public static Dictionary<int, string> ActionModeList { get; set; } = new Dictionary<int, string>() {
            {0, "Left Click"},
            {1, "Left Click [SPINNER]"},           
            {2, "Right Click"},
            {3, "Right Click [SPINNER]"},
            };

        // Attributes
        public int _currentActionData_Index = 0;
        /// <summary>
        /// Starts as a separate ActionData, not one of the list items, until the index or item
        /// property is set. Writing this public field, or _currentActionData_Index, directly skips
        /// the notifications.
        /// </summary>
        public ActionData _currentActionData_Item = new ActionData();
        private ObservableCollection<ActionData> _actionDataList = new ObservableCollection<ActionData>();

        // Constructors
        public ButtonActionData()
        {
            
            foreach(var i in ActionModeList)
            {
                actionDataList.Add(new ActionData
                {
                    type=i.Key,
                    name=i.Value,
                    command_pre="",
                    command="",
                    command_post="",
                    active = false
                });
            }

            // Indexes 1 and 3 get SPINNER, matching the two [SPINNER] names in ActionModeList.
            actionDataList[0].ActionType = ActionDataType.SINGLE;
            actionDataList[1].ActionType = ActionDataType.SPINNER;
            actionDataList[2].ActionType = ActionDataType.SINGLE;
            actionDataList[3].ActionType = ActionDataType.SPINNER;

            foreach(var _actionData in actionDataList)
            {
                 // Items added to the list later are not watched.
                 _actionData.PropertyChanged += actionData_PropertyChanged;
            }
            
            // Only the Left Click binding starts active.
            actionDataList[0].active = true;
        }

        // Events
        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Any change on any item is reported under the name actionDataList, so bindings to the
        /// list refresh without knowing which item or field changed.
        /// </summary>
        private void actionData_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            NotifyPropertyChanged("actionDataList");
        }

        // Accessors
        public ObservableCollection<ActionData> actionDataList
        {
            get { return _actionDataList; }
            // Replacing the list attaches the handler to the new items.
            set {
                _actionDataList = value;
                foreach (var _actionData in value) _actionData.PropertyChanged += actionData_PropertyChanged;
                NotifyPropertyChanged("actionDataList");
            }
        }

        // Accessors
        public ActionData currentActionData_Item
        {
            get { return _currentActionData_Item; }
            set
            {
                _currentActionData_Item = value;
                NotifyPropertyChanged("currentActionData_Item");
            }
        }

        public int currentActionData_Index
        {
            get { return _currentActionData_Index; }
            set
            {
                _currentActionData_Index = value;
                // The item follows the index, so callers set only the index; none outside the list.
                currentActionData_Item = value >= 0 && value < actionDataList.Count ? actionDataList[value] : null;
                NotifyPropertyChanged("currentActionData_Index");
            }
        }

    }
}
