/*
 * One menu action's settings: its command strings, per-axis stepping, intensity and limits, wheel
 * range, flags and last values. Every setter except ActionType stores the value and calls
 * NotifyPropertyChanged. That method raises PropertyChanged and, while Common.DataCheckActive is
 * set, marks Common.DataChanged so edits can be detected. CopyToTarget copies these values onto
 * another ActionData through its setters, so each assignment also notifies on the target.
 */
using Autodesk.Max;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Octopus
{
    public class ActionData : ICopyPaste, INotifyPropertyChanged
    {
        #region Data

        /// <summary>
        /// ActionType is a plain property with no notification, so changing it does not set
        /// Common.DataChanged.
        /// </summary>
        ActionDataType _ActionType;
        public ActionDataType ActionType { get { return _ActionType; } set { _ActionType = value; } }

        /// <summary>
        /// The int type and the ActionType enum are kept apart and copied together only by a deep
        /// copy.
        /// </summary>
        int _type = 0;
        private string _name = "";
        private string _command = "";
        private string _command_pre = "";
        private string _command_post = "";
        private string _command_isChecked = "";
        private bool _active = false;

        /// <summary>
        /// The float literals are stored as doubles; 1.0f and the ±100000 and ±1000 bounds convert
        /// exactly.
        /// </summary>
        private double _XStepping = 1.0f;
        private double _YStepping = 1.0f;
        private double _XIntensity = 1.0f;
        private double _YIntensity = 1.0f;

        private bool _PreviewMode = false;
        private bool _SceneRedraw = false;
        private bool _InstantClose = false;

        private bool _isXAdaptive = false;
        private bool _isYAdaptive = false;

        /// <summary>
        /// The X and Y limits default to ±100000 and the wheel limits to ±1000; no setter checks
        /// that a minimum stays below its maximum.
        /// </summary>
        private double _XMin = -100000.0f;
        private double _XMax = 100000.0f;
        private double _YMin = -100000.0f;
        private double _YMax = 100000.0f;
        private double _WheelMin = -1000.0f;
        private double _WheelMax = 1000.0f;
        private double _WheelDef = 1.0f;

        /// <summary>
        /// The LAST_ values are floats, unlike the double settings, and default to 1, 0 and 0.
        /// </summary>
        private float _LAST_W = 1.0f;
        private float _LAST_H = 0.0f;
        private float _LAST_V = 0.0f;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Common.DataChanged is set only inside the subscriber check, so while nothing listens to
        /// PropertyChanged, edits do not mark the data as changed.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if(Common.DataCheckActive)
                {
                    Common.DataChanged = true;
                }
            }
        }

        /// <summary>
        /// Raises "type" on each assignment, even when the value is the same.
        /// </summary>
        public int type
        {
            get { return _type; }
            set
            {
                _type = value;
                this.NotifyPropertyChanged("type");
            }
        }

        public string name
        {
            get { return _name; }
            set
            {
                _name = value;
                this.NotifyPropertyChanged("name");
            }
        }

        /// <summary>
        /// The four command strings default to empty rather than null.
        /// </summary>
        public string command
        {
            get { return _command; }
            set
            {
                _command = value;
                this.NotifyPropertyChanged("command");
            }
        }

        public string command_pre
        {
            get { return _command_pre; }
            set
            {
                _command_pre = value;
                this.NotifyPropertyChanged("command_pre");
            }
        }

        public string command_post
        {
            get { return _command_post; }
            set
            {
                _command_post = value;
                this.NotifyPropertyChanged("command_post");
            }
        }

        public string command_isChecked
        {
            get { return _command_isChecked; }
            set
            {
                _command_isChecked = value;
                this.NotifyPropertyChanged("command_isChecked");
            }
        }

        public bool active
        {
            get { return _active; }
            set
            {
                _active = value;
                this.NotifyPropertyChanged("active");
            }
        }

        /// <summary>
        /// The stepping and intensity setters accept any value; zero and negative values are stored
        /// as given.
        /// </summary>
        public double XStepping
        {
            get { return _XStepping; }
            set
            {
                _XStepping = value;
                this.NotifyPropertyChanged("XStepping");
            }
        }

        public double YStepping
        {
            get { return _YStepping; }
            set
            {
                _YStepping = value;
                this.NotifyPropertyChanged("YStepping");
            }
        }

        public double XIntensity
        {
            get { return _XIntensity; }
            set
            {
                _XIntensity = value;
                this.NotifyPropertyChanged("XIntensity");
            }
        }

        public double YIntensity
        {
            get { return _YIntensity; }
            set
            {
                _YIntensity = value;
                this.NotifyPropertyChanged("YIntensity");
            }
        }

        public bool PreviewMode
        {
            get { return _PreviewMode; }
            set
            {
                _PreviewMode = value;
                this.NotifyPropertyChanged("PreviewMode");
            }
        }

        public bool SceneRedraw
        {
            get { return _SceneRedraw; }
            set
            {
                _SceneRedraw = value;
                this.NotifyPropertyChanged("SceneRedraw");
            }
        }

        public bool InstantClose
        {
            get { return _InstantClose; }
            set
            {
                _InstantClose = value;
                this.NotifyPropertyChanged("InstantClose");
            }
        }

        /// <summary>
        /// The adaptive flags are plain booleans and raise a change like every other setter.
        /// </summary>
        public bool isXAdaptive
        {
            get { return _isXAdaptive; }
            set
            {
                _isXAdaptive = value;
                this.NotifyPropertyChanged("isXAdaptive");
            }
        }

        public bool isYAdaptive
        {
            get { return _isYAdaptive; }
            set
            {
                _isYAdaptive = value;
                this.NotifyPropertyChanged("isYAdaptive");
            }
        }

        /// <summary>
        /// The limit setters do no clamping; the pair is stored as given.
        /// </summary>
        public double XMin
        {
            get { return _XMin; }
            set
            {
                _XMin = value;
                this.NotifyPropertyChanged("XMin");
            }
        }

        public double XMax
        {
            get { return _XMax; }
            set
            {
                _XMax = value;
                this.NotifyPropertyChanged("XMax");
            }
        }

        public double YMin
        {
            get { return _YMin; }
            set
            {
                _YMin = value;
                this.NotifyPropertyChanged("YMin");
            }
        }

        public double YMax
        {
            get { return _YMax; }
            set
            {
                _YMax = value;
                this.NotifyPropertyChanged("YMax");
            }
        }

        public double WheelMin
        {
            get { return _WheelMin; }
            set
            {
                _WheelMin = value;
                this.NotifyPropertyChanged("WheelMin");
            }
        }

        public double WheelMax
        {
            get { return _WheelMax; }
            set
            {
                _WheelMax = value;
                this.NotifyPropertyChanged("WheelMax");
            }
        }

        public double WheelDef
        {
            get { return _WheelDef; }
            set
            {
                _WheelDef = value;
                this.NotifyPropertyChanged("WheelDef");
            }
        }

        /// <summary>
        /// Like every setter here, assigning LAST_W can set Common.DataChanged when a listener
        /// exists and the check is active.
        /// </summary>
        public float LAST_W
        {
            get { return _LAST_W; }
            set
            {
                _LAST_W = value;
                this.NotifyPropertyChanged("LAST_W");
            }
        }

        public float LAST_H
        {
            get { return _LAST_H; }
            set
            {
                _LAST_H = value;
                this.NotifyPropertyChanged("LAST_H");
                
            }
        }

        public float LAST_V
        {
            get { return _LAST_V; }
            set
            {
                _LAST_V = value;
                this.NotifyPropertyChanged("LAST_V");
            }
        }

        #endregion

        #region ICopyPaste

        /// <summary>
        /// For example, name "Extrude" and command "x()" give "Extrude | x()".
        /// </summary>
        public string CopyPasteName { get { return name + " | " + command; } }
        /// <summary>
        /// Copies command strings, flags, steps, limits and last values in every mode; only
        /// DeepCopy also copies type, ActionType and name, so a normal paste keeps the target's
        /// identity. Each assignment goes through the target's setter, so one call can raise many
        /// PropertyChanged events on the target.
        /// </summary>
        public void CopyToTarget(ActionData target, CopyPasteType copyPasteType = CopyPasteType.CopyPaste)
        {
            if (copyPasteType == CopyPasteType.DeepCopy)
            {
                target.type = this.type;
                target.ActionType = this.ActionType;
                target.name = this.name;
            }
            target.command = this.command;
            target.command_pre = this.command_pre;
            target.command_post = this.command_post;
            target.command_isChecked = this.command_isChecked;
            target.active = this.active;
            target.XStepping = this.XStepping;
            target.YStepping = this.YStepping;
            target.XIntensity = this.XIntensity;
            target.YIntensity = this.YIntensity;
            target.PreviewMode = this.PreviewMode;
            target.SceneRedraw = this.SceneRedraw;
            target.InstantClose = this.InstantClose;
            target.isXAdaptive = this.isXAdaptive;
            target.isYAdaptive = this.isYAdaptive;
            target.XMin = this.XMin;
            target.XMax = this.XMax;
            target.YMin = this.YMin;
            target.YMax = this.YMax;
            target.WheelMin = this.WheelMin;
            target.WheelMax = this.WheelMax;
            target.WheelDef = this.WheelDef;
            target.LAST_W = this.LAST_W;
            target.LAST_H = this.LAST_H;
            target.LAST_V = this.LAST_V;
        }

        #endregion
    }
}
