using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace Octopus
{
    /// <summary>
    /// The names, without extension, of the preset files in the template folder, sorted. The
    /// manager's preset combo box binds to it. No preset is selected at first, so binding it does
    /// not load a preset before the preview buttons exist.
    /// </summary>
    public class OctopusPresets : INotifyPropertyChanged
    {
        public List<string> octoPresets { get; set; }

        private int _currentOctoPreset_Index = -1;
        public int currentOctoPreset_Index
        {
            get { return _currentOctoPreset_Index; }
            set
            {
                _currentOctoPreset_Index = value;
                NotifyPropertyChanged("currentOctoPreset_Index");
            }
        }

        public string currentOctoPreset_Item
        {
            get
            {
                if (currentOctoPreset_Index < 0 || currentOctoPreset_Index >= octoPresets.Count)
                    return null;
                return octoPresets[currentOctoPreset_Index];
            }
        }

        /// <summary>
        /// The argument says "no override" at every call and changes nothing.
        /// </summary>
        public OctopusPresets(bool overRide)
        {
            string dir = Dir.getOctopusTemplateDir();
            octoPresets = new List<string>();
            if (Directory.Exists(dir))
            {
                octoPresets = Directory.GetFiles(dir, "*.octopus").Select(Path.GetFileNameWithoutExtension).OrderBy(n => n, StringComparer.OrdinalIgnoreCase).ToList();
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
