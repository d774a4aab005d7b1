/*
 * Holds the three data objects one button is bound to and raises PropertyChanged whenever one is
 * replaced; while Common.DataCheckActive is true, such a raise also sets Common.DataChanged.
 */
using System;
using System.ComponentModel;

namespace Octopus
{
    public class ButtonDataContext : INotifyPropertyChanged, ICloneable
    {
        private GlobalButtonData _globalButtonData;
        public GlobalButtonData globalButtonData
        {
            get
            {
                return _globalButtonData;
            }
            set
            {
                _globalButtonData = value;
                NotifyPropertyChanged("globalButtonData");
            }
        }
        private LocalButtonData _localButtonData;
        public LocalButtonData localButtonData
        {
            get
            {
                return _localButtonData;
            }
            set
            {
                _localButtonData = value;
                NotifyPropertyChanged("localButtonData");
            }
        }
        private ButtonColorData _buttonColorData;
        public ButtonColorData buttonColorData
        {
            get
            {
                return _buttonColorData;
            }
            set
            {
                _buttonColorData = value;
                NotifyPropertyChanged("buttonColorData");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Common.DataChanged is set only when a handler is attached, so changes made before any
        /// binding subscribes are not recorded; setting the same value again still counts.
        /// </summary>
        void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (Common.DataCheckActive == true)
                {
                    Common.DataChanged = true;
                }
            }
        }

        /// <summary>
        /// MemberwiseClone is shallow: the clone shares the same three data objects and also copies
        /// the event's delegate, so it starts with the same subscribers.
        /// </summary>
        public virtual object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
