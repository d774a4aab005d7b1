/*
 * Records and replays MAXScript actions inside 3ds Max. A Command wraps a CommandData and, on
 * Eval, runs its script through the MAXScript engine, filling a spinner command's template with
 * its current values first. Chronos collects commands while recording, and a Macro replays a list
 * of them inside one hold. Two WPF converters serve bindings: one shifts a shadow value, the other
 * shows elements only for spinner commands.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Max;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Color = System.Windows.Media.Color;
using Media = System.Windows.Media;
using System.Web.Script.Serialization;
using System.Management;
using System.Management.Instrumentation;
using System.Windows.Forms;
using static Octopus.ListValues;
namespace Octopus{
    /// <summary>
    /// Base for anything a Macro can replay; Eval does the work and Name is a plain label.
    /// </summary>
    public abstract class CommandEvaluator : INotifyPropertyChanged
{
    string _Name;
	
    public abstract void Eval();  

	public string Name
    {
        get { return _Name; }
        set { _Name = value; }
    }

    public event PropertyChangedEventHandler PropertyChanged;
    void NotifyPropertyChanged(String propertyName)
    {
        if (PropertyChanged != null)
            PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
}

public class Command : CommandEvaluator, INotifyPropertyChanged
{
	CommandData _CommandData;

	IGlobal Global => GlobalInterface.Instance;
	
	public CommandData CommandData
    {
        get { return _CommandData; }
        set { _CommandData = value; }
    }
    public Command(CommandData commandData)
    {
    	this.CommandData = commandData;
    }
	
	public override void Eval()
	{
		// Only SingleCommand and SpinnerCommand are handled; any other CommandData makes Eval do
		// nothing.
		if(CommandData is SingleCommand)
		{
			var x = CommandData as SingleCommand;
			if(x.ActionBlock != null)
			{
				Global.ExecuteMAXScriptScript(x.ActionBlock, Autodesk.Max.MAXScript.ScriptSource.Dynamic, true, null, false);
			}
		}
		else if(CommandData is SpinnerCommand)
		{
			var x = CommandData as SpinnerCommand;
			// The en-US culture fixes the decimal separator to a point, so 1.5 reaches MAXScript
			// as 1.5 and not as 1,5 under a comma culture.
			var culture = new System.Globalization.CultureInfo("en-US");
			// ActionBlock is a format template: placeholders 0 to 9 take, in order, the two
			// distances, the wheel value, three axes, three directions and the sub-selection
			// level; literal braces in the script must be doubled, or string.Format throws.
			var eval = 
			string.Format(x.ActionBlock, 
			x.DistH.ToString(culture), 
			x.DistV.ToString(culture), 
			x.Wheel.ToString(culture), 
			x.AxisH, 
			x.AxisV, 
			x.AxisD,
			x.DirH, 
			x.DirV, 
			x.DirD,
			x.SubSelectionLevel
			);
			// The pre, main and post scripts run in that order; pre and post are skipped when
			// null, and the main script always runs.
			if(x.PreActionBlock != null)
			{
				Global.ExecuteMAXScriptScript(x.PreActionBlock, Autodesk.Max.MAXScript.ScriptSource.Dynamic, true, null, false);
			}
				Global.ExecuteMAXScriptScript(eval, Autodesk.Max.MAXScript.ScriptSource.Dynamic, true, null, false);
				
			if(x.PostActionBlock != null)
			{
				Global.ExecuteMAXScriptScript(x.PostActionBlock, Autodesk.Max.MAXScript.ScriptSource.Dynamic, true, null, false);
			}
		}
	}
}

    public class Chronos
    {
        public OctopusInspector OctopusInspector;
		public bool IsRecording;
        public readonly ObservableCollection<CommandEvaluator> ActionList = new ObservableCollection<CommandEvaluator>();

        public Chronos(OctopusInspector octopusInspector)
        {
        this.OctopusInspector = octopusInspector;
        }

        public void AddAction(Command command)
        {
		// A command is kept only while OctopusInspector.EV.IsRecording is true; otherwise it is
		// dropped.
		if(this.OctopusInspector.EV.IsRecording)
            ActionList.Add(command);
        }
    }

    public class Macro
    {
		public string MacroName { get; set; }
		public void Eval()
		{
		// Cancels every open hold first so the replay starts without pending holds, then runs all
		// commands inside one hold and accepts it; a command that throws skips AcceptHold and
		// leaves that hold open.
		TheHold.BulkHoldCancel();
		TheHold.BeginHold();
		foreach(CommandEvaluator CommandEvaluator in CommandStack)
		{			
			CommandEvaluator.Eval();          
		}
		TheHold.AcceptHold();
		} 
		public List<CommandEvaluator> CommandStack = new List<CommandEvaluator>();
	}


public class WindowShadowConverter : IValueConverter
{
  public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
  {
   // Null yields a boxed int 0; any other value must be a boxed double and is lowered by 50, so 80
   // becomes 30.
   return value == null ? (object)0 : (double)value - 50;
  }
  
  
  public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
  {
   // One-way only: a binding that writes back through this converter throws here.
   throw new System.NotImplementedException();
  }
}

public class CommandDataToVisibilityConverter : IValueConverter
{
  public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
  {
  // Visible only for a SpinnerCommand; null, a SingleCommand or any other value collapses the
  // element.
  return (value == null || !(value is SpinnerCommand))? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
  }
  
  
  public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
  {
   // One-way only, like WindowShadowConverter.
   throw new System.NotImplementedException();
  }
}
}
