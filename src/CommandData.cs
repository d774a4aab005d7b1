/*
 * Data for the commands a button can run. CommandData holds the shared name and sub-selection
 * level. SingleCommand has one text block, and SpinnerCommand splits its text into pre, main and
 * post blocks and adds drag and wheel values with their limits. StackedCommand is a list of
 * SingleCommands. Track and TrackWheel turn mouse input into DistH, DistV and Wheel, and
 * ExecutePreprocessor drops lines marked --SKIP. None of the property setters raise
 * PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.ComponentModel;
using Autodesk.Max;

namespace Octopus
{
    public abstract class CommandData : INotifyPropertyChanged
    {
        protected CommandData ()
        {
        }

        private string _ActionName = "";
        public string ActionName {
            get {return _ActionName;}
            set {_ActionName = value;}
        }

        private int _SubSelectionLevel = 0;
        public int SubSelectionLevel {
            get {return _SubSelectionLevel;}
            set {_SubSelectionLevel = value;}
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged (String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged (this, new PropertyChangedEventArgs (propertyName));
            }
        }
    }

    public class SpinnerCommand : CommandData
    {
        private string _PreActionBlock = "";
        public string PreActionBlock {
            get {return _PreActionBlock;}
            set {_PreActionBlock = value;}
        }

        private string _PostActionBlock = "";
        public string PostActionBlock {
            get {return _PostActionBlock;}
            set {_PostActionBlock = value;}
        }

        private string _ActionBlock = "";
        public string ActionBlock {
            get { return _ActionBlock; }
            set {
                _ActionBlock = value;
            }
        }
        
        // Variables for Parameters
        private float _DistH = 0;
        /// <summary>
        /// Track writes DistH and DistV. AxisH through DirD are plain holders with no logic here.
        /// </summary>
        public float DistH {
            get {return _DistH;}
            set {_DistH = value;}
        }

        private float _DistV = 0;
        public float DistV {
            get {return _DistV;}
            set {_DistV = value;}
        }

        private float _Wheel = 0;
        public float Wheel {
            get {return _Wheel;}
            set {_Wheel = value;}
        }

        private int _AxisH = 0;
        public int AxisH {
            get {return _AxisH;}
            set {_AxisH = value;}
        }

        private int _AxisV = 0;
        public int AxisV {
            get {return _AxisV;}
            set {_AxisV = value;}
        }

        private int _AxisD = 0;
        public int AxisD {
            get {return _AxisD;}
            set {_AxisD = value;}
        }

        private int _DirH = 0;
        public int DirH {
            get {return _DirH;}
            set {_DirH = value;}
        }

        private int _DirV = 0;
        public int DirV {
            get {return _DirV;}
            set {_DirV = value;}
        }

        private int _DirD = 0;
        public int DirD {
            get {return _DirD;}
            set {_DirD = value;}
        }

        /// <summary>
        /// Track snaps each axis to a multiple of its stepping, after the adaptive factor and
        /// intensity are applied.
        /// </summary>
        private double _XStepping = 1;
        public double XStepping {
            get {return _XStepping;}
            set {_XStepping = value;}
        }
        private double _YStepping = 1;
        public double YStepping {
            get {return _YStepping;}
            set {_YStepping = value;}
        }
        private double _XIntensity = 1;
        public double XIntensity {
            get {return _XIntensity;}
            set {_XIntensity = value;}
        }
        private double _YIntensity = 1;
        public double YIntensity {
            get {return _YIntensity;}
            set {_YIntensity = value; }
        }

        private bool _isXAdaptive = false;
        public bool isXAdaptive {
            get { return _isXAdaptive; }
            set { _isXAdaptive = value; }
        }
        private bool _isYAdaptive = false;
        public bool isYAdaptive {
            get { return _isYAdaptive; }
            set { _isYAdaptive = value; }
        }
        /// <summary>
        /// Track clamps after snapping, so a limit that is not a multiple of the stepping can give
        /// a value off the grid. For example, stepping 5 with XMax 12 yields 12.
        /// </summary>
        private double _XMin = -100000;
        public double XMin {
            get {return _XMin;}
            set {_XMin = value;}
        }
        private double _XMax = 100000;
        public double XMax {
            get {return _XMax;}
            set {_XMax = value;}
        }
        private double _YMin = -100000;
        public double YMin {
            get {return _YMin;}
            set {_YMin = value;}
        }
        private double _YMax = 100000;
        public double YMax {
            get {return _YMax;}
            set {_YMax = value;}
        }
        /// <summary>
        /// These limits are cast to int when applied, so 2.5 acts as 2.
        /// </summary>
        private double _WheelMin = -1000;
        public double WheelMin {
            get {return _WheelMin;}
            set {_WheelMin = value;}
        }
        private double _WheelMax = 1000;
        public double WheelMax {
            get {return _WheelMax;}
            set {_WheelMax = value;}
        }

        /// <summary>
        /// Sets DistH and DistV from a drag of x pixels to the right and y pixels up from the
        /// press point. Echo's spinner drag and the pie menu's spinner both measure through here.
        /// </summary>
        public void Track(float x, float y, float adaptiveness)
        {
            // The viewport's screen scale factor is divided by 100 by the caller. A factor of 250
            // scales the pixel distance by 2.5 on each adaptive axis.
            if (isXAdaptive)
                x *= adaptiveness;
            if (isYAdaptive)
                y *= adaptiveness;

            // Intensity multiplies after the adaptive factor. Both run before snapping, so they
            // change how far a drag must go to reach the next step.
            x *= (float)XIntensity;
            y *= (float)YIntensity;

            // Example: x = 37 on an adaptive axis with adaptiveness 2.5, intensity 1 and stepping
            // 5 gives 92.5. Then 92.5 / 5 = 18.5 truncates to 18, so DistH becomes 90. An x of -37
            // gives -90, because the cast truncates toward zero.
            x = (int)(x / (float)XStepping) * (float)XStepping;
            y = (int)(y / (float)YStepping) * (float)YStepping;

            if (x < XMin) { x = (float)XMin; }
            if (x > XMax) { x = (float)XMax; }

            if (y < YMin) { y = (float)YMin; }
            if (y > YMax) { y = (float)YMax; }

            DistH = x;
            DistV = y;
        }

        /// <summary>
        /// Moves Wheel by the notches of a mouse wheel delta.
        /// </summary>
        public void TrackWheel(int delta)
        {
            // Integer division by 120 counts whole notches and truncates toward zero: 240 adds 2
            // and -120 subtracts 1. A delta of 60 adds nothing and is not carried over to the next
            // call. The cast also drops any fraction already in Wheel.
            var mod_wheel = (int)Wheel + delta / 120;

            if (mod_wheel < WheelMin) { mod_wheel = (int)WheelMin; };
            if (mod_wheel > WheelMax) { mod_wheel = (int)WheelMax; };
            Wheel = mod_wheel;
        }

        public void ExecutePreprocessor()
        {
            
            // Remove ActionBlock lines
            string buffer = "";
            foreach (string s in ActionBlock.Split((new[] { '\r', '\n' })))
            {
                // A line containing --SKIP anywhere, such as "x = 1 --SKIP", is dropped whole.
                // Splitting on \r and \n separately turns each \r\n into an extra empty piece, and
                // every kept piece gets \n appended. So "a\r\nb" becomes "a\n\nb\n", and "a"
                // becomes "a\n", then "a\n\n" on a second call.
                if (s.Contains("--SKIP"))
                {}
                else
                {
                    buffer += s + "\n";
                }
            }
            ActionBlock = buffer;

            // Remove PreActionBlock lines
            buffer = "";
            foreach (string s in PreActionBlock.Split((new[] { '\r', '\n' })))
            {
                if (s.Contains("--SKIP"))
                {}
                else
                {
                    buffer += s + "\n";
                }
            }
            PreActionBlock = buffer;

            // Remove PostActionBlock lines
            buffer = "";
            foreach (string s in PostActionBlock.Split((new[] { '\r', '\n' })))
            {
                if (s.Contains("--SKIP"))
                {}
                else
                {
                    buffer += s + "\n";
                }
            }
            PostActionBlock = buffer;
        }
    }

    public class SingleCommand : CommandData
    {
        private string _ActionBlock = "";
        public string ActionBlock {
            get {return _ActionBlock; }
            set {
                _ActionBlock = value;
            }
        }

        /// <summary>
        /// Same line filter as SpinnerCommand, applied to the only block this class has.
        /// </summary>
        public void ExecutePreprocessor()
        {
            // Remove ActionBlock lines
            string buffer = "";
            foreach (string s in ActionBlock.Split((new[] { '\r', '\n' })))
            {
                if (s.Contains("--SKIP"))
                {}
                else
                {
                    buffer += s + "\n";
                }
            }
            ActionBlock = buffer;
        }
    }

    public class StackedCommand : CommandData
    {
        /// <summary>
        /// The setter stores the caller's list itself rather than a copy.
        /// </summary>
        private List<SingleCommand> _ActionStack = new List<SingleCommand>();
        public List<SingleCommand> ActionStack {
            get {return _ActionStack; }
            set {_ActionStack = value; }
        }
    }
}
