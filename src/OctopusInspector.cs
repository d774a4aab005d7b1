/*
 * Acts as the entry point for opening named octopus instances, the manager window, the licensing
 * dialog and the EchoView window. The constructor prepares folders and config.xml once, builds the
 * helper objects and stores itself in OI. StartOctopus and ShiftOctopus check a cached license
 * flag and take one octopus per name from OctopusDict, creating it if needed. After a nested or
 * shifted octopus returns, they follow callerOctopus links to restart its parent. Each octopus's
 * executed event is re-raised through OnOctopusActionExecuted and recorded in Chronos by
 * AddAction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Autodesk.Max.MaxPlus;
using ManagedServices;

namespace Octopus
{
    public class OctopusInspector
    {
        /// <summary>
        /// Holds one octopus per name, so repeated starts reuse the same instance and its
        /// OnOctopusExecuted subscription is added only once, when the entry is created.
        /// </summary>
        internal static Dictionary<string, octopus> OctopusDict = new Dictionary<string, octopus>();
        internal static List<octopus> OctopusNestControlList = new List<octopus>();
        /// <summary>
        /// ResetShift sets this to null rather than emptying it, so any reader must allow for null.
        /// </summary>
        internal static Dictionary<int, string> ShiftMemberDictionary = new Dictionary<int, string>();
        internal static int ShiftIndex = 0;
        internal static int NestDepth = 0;
        internal static bool OpenPrevious = true;

        /// <summary>
        /// Set by the constructor to the most recently constructed instance.
        /// </summary>
        public static OctopusInspector OI;
        /// <summary>
        /// Guards Initialize so folder and config setup runs at most once per instance.
        /// </summary>
        internal bool isInitialized = false;
        /// <summary>
        /// Once true, StartOctopus and ShiftOctopus skip every further license check; while false,
        /// each call checks again.
        /// </summary>
        internal bool LicValid = false;

        /// <summary>
        /// StartOctopus restores its entry value before returning, while ShiftOctopus leaves it at
        /// whichever octopus its return logic picks.
        /// </summary>
        public static octopus CurrentOctopus;
        internal static double x, y;
        internal OctopusManager OM;
        internal octopus OD;
        internal LicensingDialog LIC;
        internal Chronos CR;
        internal EchoView EV;

        public OctopusInspector()
        {
            // Initialize subscribes a handler that uses CR, which is only assigned below, so no
            // action event may be raised before this constructor finishes.
            Initialize();

            OI = this;
            OM = new OctopusManager();
            OD = new octopus(null);
            LIC = new LicensingDialog();
            CR = new Chronos(OI);
            EV = new EchoView(CR);
            GC.KeepAlive(OM);
            GC.KeepAlive(OD);
            GC.KeepAlive(CR);
            GC.KeepAlive(EV);
            GC.KeepAlive(OctopusDict);
            Common.printf("Octopus Initialized!");
        }

        private void Initialize()
        {
            if (!isInitialized)
            {
                // Check Necessary directory set
                if (!Directory.Exists(Dir.getConfigDir()))
                {
                    Directory.CreateDirectory(Dir.getConfigDir());
                }
                // The Manager reads the presets and icons folders as it opens.
                foreach (string dir in new[] { Dir.getOctopusTemplateDir(), Dir.getOctopusLayoutTemplateDir(), Dir.getOctopusIconsDir() })
                {
                    // Directory.CreateDirectory does nothing when the folder already exists, so no
                    // existence check is needed.
                    Directory.CreateDirectory(dir);
                }

                // config.xml holds an Init element, whose init attribute records whether macros
                // were generated, and a Manager element with a checker attribute.
                string ConfigPath = Dir.getConfigDir() + "\\config.xml";
                //create the xml file if it doesn't exist and add init node
                if (!File.Exists(ConfigPath))
                {
                    // A new file is written with init set to false, so the load below treats a
                    // first run as uninitialized and generates the macros.
                    XDocument Doc = new XDocument();
                    XElement Root = new XElement("Config");
                    XElement InitNode = new XElement("Init");
                    XAttribute InitAtt = new XAttribute("init", false);
                    Doc.Add(Root);
                    Root.Add(InitNode);
                    InitNode.Add(InitAtt);
                    Doc.Save(ConfigPath);
                }

                if (File.Exists(ConfigPath))
                {
                    // The file is loaded, patched and saved once, so missing Init or Manager
                    // elements are added while other elements stay as they are.
                    XDocument Doc = XDocument.Load(ConfigPath);
                    XElement Root = Doc.Root;
                    IEnumerable<XElement> xmlTree = Doc.Root.Elements();

                    if (Xml.HasElement(Root, "Init"))
                    {
                        XElement InitNode = Root.Element("Init");
                        // Example: on first run init reads false, GenAllMCR runs and init is saved
                        // as "True", so later sessions skip generation.
                        if (!Xml.GetBValue(InitNode, "init", false))
                        {
                            MacroGenerator.GenAllMCR(out List<string> a, out List<string> b);
                            InitNode.Attribute("init").Value = true.ToString();
                        }
                    }
                    else
                    {
                        // With no Init element at all, macros are generated and the element is
                        // created already marked true.
                        MacroGenerator.GenAllMCR(out List<string> a, out List<string> b);

                        XElement InitNode = new XElement("Init");
                        XAttribute InitAtt = new XAttribute("init", true);

                        Root.Add(InitNode);
                        InitNode.Add(InitAtt);
                    }

                    if (!Xml.HasElement(Root, "Manager"))
                    {
                        XElement ManagerNode = new XElement("Manager");
                        // A missing Manager element is added with checker "False"; an existing one
                        // is left unchanged.
                        XAttribute ManagerAtt = new XAttribute("checker", "False");

                        ManagerNode.Add(ManagerAtt);
                        Root.Add(ManagerNode);
                    }

                    Doc.Save(ConfigPath);
                }

                // The inspector subscribes to its own event so every re-raised action reaches
                // CR.AddAction.
                OnOctopusActionExecuted += OctopusInspector_OnOctopusActionExecuted;
                isInitialized = true;
            }
        }

        public void StartOctopus(string OctopusName)
        {
            // Stays DEFAULT for a top-level start and becomes NEST when another octopus is
            // current.
            StartState startState = StartState.DEFAULT;

            //LocalCheck if licensed
            if (!LicValid)
            {
                LicValid = SolmeRixLicensing.LocalCheck("Octopus");
            }

            if (!LicValid)
            {
                // License server fallback: studio.xml names a machine and port, and the second
                // '|'-separated field of the reply is parsed as the entitlement; a reply such as
                // "x|True" sets LicValid true.
                string studio = Dir.LicenseDirStudio + "\\studio.xml";
                if (File.Exists(studio))
                {
                    XDocument studiodoc = XDocument.Load(studio);
                    XElement root = studiodoc.Root;
                    if (root.Name == "RTLicenseing") //id license
                    {
                        XAttribute machine = root.Attribute("machine");
                        XAttribute port = root.Attribute("port");
                        if (port != null && machine != null)
                        {
                            string Machine = machine.Value;
                            int Port;
                            // If the port attribute is not a number, TryParse leaves Port at 0.
                            int.TryParse(port.Value, out Port);
                            string response = Remote.AsynchronousClient.QueryLS(Machine, Port, "octopus");
                            if (!string.IsNullOrEmpty(response)) { response = response.Split('|')[1]; bool.TryParse(response, out bool LocalEntitlement); LicValid = LocalEntitlement; }
                            else
                            {
                                MessageBox.Show("Cannot reach license server. Contact admin to check if the \"License Server Name\" and the \"Port\" matches with the license server!", "License Server Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }
                        }
                    }
                }
            }

            if (LicValid)
            {
                // What was current on entry is current again on return, so a top-level call
                // leaves no menu current for the next macro.
                octopus EntryOctopus = CurrentOctopus;

                //Check if we returning to the top level octopus
                if (CurrentOctopus != null && CurrentOctopus.callerOctopus == null)
                {
                    // Starting while a top-level octopus is current clears all shift data and
                    // every cached octopus's states, so none carries over into the new chain.
                    ResetShift();
                    ResetStates();
                }

                //Nesting Logic
                octopus PreviousOctopus = null;
                if (CurrentOctopus != null)
                {
                    PreviousOctopus = CurrentOctopus;
                }

                //Start a new COE or use an existing one
                if (!OctopusDict.ContainsKey(OctopusName))
                {
                    octopus WrappieO = new octopus(OctopusName);
                    WrappieO.OnOctopusExecuted += OctopusExecuted;
                    OctopusDict.Add(OctopusName, WrappieO);
                }
                CurrentOctopus = OctopusDict[OctopusName];

                if (PreviousOctopus != null)
                {
                    // Before a nested octopus opens, shift data is cleared and the caller is
                    // closed with CLOSE_NEST; the new one then starts with the caller as parent
                    // and StartState NEST.
                    ResetShift(true);
                    PreviousOctopus.Close(CloseState.CLOSE_NEST); //close the current COE
                    startState = StartState.NEST;
                }

                CurrentOctopus.StartOctopus(OctopusName, PreviousOctopus, startState);

                //Nesting

                if (CurrentOctopus != null)
                {
                    // A caller link that remains after the call means control goes back to the
                    // parent: the link is cleared so it is not followed twice, and the parent
                    // restarts with an empty name, its own caller and its saved StartState.
                    if (CurrentOctopus.callerOctopus != null)
                    {
                        //Return to parnet Octopus
                        PreviousOctopus = CurrentOctopus.callerOctopus;
                        CurrentOctopus.callerOctopus = null;
                        CurrentOctopus = PreviousOctopus;
                        CurrentOctopus.StartOctopus("", CurrentOctopus.callerOctopus, CurrentOctopus.StartState);
                    }
                    else
                    {
                        // With no caller, CurrentOctopus falls back to the octopus that was
                        // current before the nested start.
                        CurrentOctopus.callerOctopus = null;
                        CurrentOctopus = PreviousOctopus;
                    }
                }
                CurrentOctopus = EntryOctopus;
            }
            else
            {
                Common.printf("License Inactive! Please Activate it using the license manager! Thank you!");
                MessageBox.Show("License is not activated, or invalid!", "Licensing Error!", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Opens the named octopus in SHIFT state under the current octopus's parent, or under the
        /// current one when it has no parent; CurrentOctopus must not be null.
        /// </summary>
        internal void ShiftOctopus(string OctopusName)
        {
            //LocalCheck if licensed
            if (!LicValid)
            {
                LicValid = SolmeRixLicensing.LocalCheck("Octopus");
            }

            if (LicValid)
            {
                octopus PreviousOctopus = (CurrentOctopus.callerOctopus ?? CurrentOctopus); //refers to the parent COE

                //Start a new COE or use an existing one
                if (!OctopusDict.ContainsKey(OctopusName))
                {
                    octopus WrappieO = new octopus(OctopusName);
                    WrappieO.OnOctopusExecuted += OctopusExecuted;
                    OctopusDict.Add(OctopusName, WrappieO);
                }
                CurrentOctopus = OctopusDict[OctopusName];
                CurrentOctopus.StartOctopus(OctopusName, PreviousOctopus, StartState.SHIFT);


                //Shift logic to go back to new parent COE
                if (CurrentOctopus != null && CurrentOctopus.StartState != StartState.SHIFT)
                {
                    // The return to a parent runs only if StartState left SHIFT during the run;
                    // the self-check keeps an octopus that is its own caller from restarting
                    // itself.
                    if (CurrentOctopus.callerOctopus != null && CurrentOctopus != CurrentOctopus.callerOctopus)
                    {
                        //Return to parnet Octopus
                        PreviousOctopus = CurrentOctopus.callerOctopus;
                        CurrentOctopus.callerOctopus = null;
                        CurrentOctopus = PreviousOctopus;
                        CurrentOctopus.StartOctopus("", CurrentOctopus.callerOctopus, CurrentOctopus.StartState);
                    }
                    else
                    {
                        CurrentOctopus.callerOctopus = null;
                        CurrentOctopus = PreviousOctopus;
                    }
                }
            }
        }

        /// <summary>
        /// CurrentOctopus must not be null here.
        /// </summary>
        public void CloseOctopus()
        {
            CurrentOctopus.Close(CloseState.CLOSE);
        }

        /// <summary>
        /// Clears the shift counter and member map and returns every cached octopus to StartState
        /// DEFAULT.
        /// </summary>
        public static void ResetShift(bool nested = true)
        {
            ShiftIndex = 0;
            ShiftMemberDictionary = null;

            foreach (octopus value in OctopusDict.Values)
            {
                value.StartState = StartState.DEFAULT;
            }
        }

        /// <summary>
        /// Drops every parent link, so no cached octopus reopens a caller on return.
        /// </summary>
        public static void ResetNest()
        {
            foreach (octopus value in OctopusDict.Values)
            {
                value.callerOctopus = null;
            }
        }

        /// <summary>
        /// Returns every cached octopus to default start, button, release and session states and
        /// marks it COMMITTED; unlike ResetNest, callerOctopus links are kept.
        /// </summary>
        public static void ResetStates()
        {
            foreach (octopus value in OctopusDict.Values)
            {
                value.StartState = StartState.DEFAULT;
                value.ButtonState = ButtonState.NONE;
                value.ReleaseState = ButtonState.NONE;
                value.SessionState = SessionState.NONE;
                value.CommitState = CommitState.COMMITTED;
            }
        }

        /// <summary>
        /// Creates the manager if absent; OctopusManager itself decides whether a window opens.
        /// </summary>
        public void StartManager()
        {
            if (OM == null)
            {
                Common.printf("Octpous Manager Initialized!");
                OM = new OctopusManager();
                OM.StartOctopusManager();
            }
            else
            {
                OM.StartOctopusManager();
            }
        }

        /// <summary>
        /// While LIC.running is false the dialog is shown modally, blocking until it closes;
        /// otherwise the existing dialog is made visible again.
        /// </summary>
        public void StartLicensing()
        {
            if (!LIC.running)
            {
                LIC.ShowDialog();
            }
            else
            {
                LIC.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// EchoView is shown modelessly, so this call returns at once; a running view is only made
        /// visible again.
        /// </summary>
        public void StartChronos()
        {
            if (!EV.running)
            {
                EV.Show();
            }
            else
            {
                EV.Visibility = Visibility.Visible;
            }
        }

        public class OctopusExecutedEventArgs : EventArgs
        {
            public CommandData CommandData { get; set; }

            public OctopusExecutedEventArgs()
            {

            }
        }

        /// <summary>
        /// Handlers receive the octopus class's event args type, so events from each octopus pass
        /// through unchanged.
        /// </summary>
        public delegate void OctopusExecutedEventHandler(object sender, octopus.OctopusExecutedEventArgs e);

        // Event Handler/Listener To fire action and notify subscribers
        public event OctopusExecutedEventHandler OnOctopusActionExecuted;

        // Raises the event for its subscribers
        protected virtual void OctopusActionExecuted(octopus.OctopusExecutedEventArgs e)
        {
            OnOctopusActionExecuted?.Invoke(this, e);
        }

        // This highjacks the event from the wrapper and re-fires this to inspector
        private void OctopusExecuted(object sender, octopus.OctopusExecutedEventArgs e)
        {
            // Events without CommandData are dropped, so Chronos receives only actions that carry
            // command data.
            if (e.CommandData != null)
            {
                OctopusActionExecuted(e);
            }
        }

        private void OctopusInspector_OnOctopusActionExecuted(object sender, octopus.OctopusExecutedEventArgs e)
        {
            // Each forwarded action is wrapped in a Command before Chronos records it.
            CR.AddAction(new Command(e.CommandData));
        }
    }
}
