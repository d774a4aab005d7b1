/*
 * Checks what is built from the preset folder: one start macro per .octopus file, written to the
 * user macros folder. Also checked are the sorted preset list with no preset chosen until an index
 * is set, and an empty list when the folder is absent. Config values read as empty when unset and
 * keep the last value set.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Octopus.Tests
{
    public class PresetTests : MaxRoot
    {
        [Fact]
        public void GenAllMCR_WritesOneStartMacroPerPreset()
        {
            string presets = Folder(Dir.getOctopusTemplateDir());
            // Only a root element is written; an Octopus root is enough for the file to count as a
            // preset.
            File.WriteAllText(presets + "Modeling.octopus", "<Octopus/>");
            File.WriteAllText(presets + "Anim.octopus", "<Octopus/>");

            MacroGenerator.GenAllMCR(out List<string> paths, out List<string> actions);

            Assert.Equal(2, paths.Count);
            string macro = File.ReadAllText(Dir.getUserMacros() + "\\Octopus-Modeling.mcr");
            Assert.Contains("macroScript Modeling Category:\"Octopus\"", macro);
            Assert.Contains("OctopusInterface.StartOctopus \"Modeling\"", macro);
            // The first action is Anim's start call, though Modeling's file was written first.
            Assert.Contains("OctopusInterface.StartOctopus \"Anim\"", actions[0]);
        }

        [Fact]
        public void PresetList_IsTheSortedPresetNamesWithNothingSelected()
        {
            string presets = Folder(Dir.getOctopusTemplateDir());
            File.WriteAllText(presets + "b.octopus", "<Octopus/>");
            File.WriteAllText(presets + "a.octopus", "<Octopus/>");
            // The .layout file shares the folder but is left out, and the listed names lose their
            // extension.
            File.WriteAllText(presets + "c.layout", "<DisplayTemplate/>");

            OctopusPresets list = new OctopusPresets(false);

            Assert.Equal(new[] { "a", "b" }, list.octoPresets);
            Assert.Null(list.currentOctoPreset_Item);
            // The selected item follows the index: index 1 of the sorted list is b.
            list.currentOctoPreset_Index = 1;
            Assert.Equal("b", list.currentOctoPreset_Item);
        }

        [Fact]
        public void PresetList_IsEmptyBeforeThePresetFolderExists()
        {
            Assert.Empty(new OctopusPresets(false).octoPresets);
        }

        [Fact]
        public void Config_SetThenGet_AndMissingReadsEmpty()
        {
            // A key never set reads as an empty string, not null.
            Assert.Equal("", ConfigLoader.GetConfig("Manager", "checker"));

            ConfigLoader.SetConfig("Manager", "checker", "True");
            // Setting the same key twice keeps only the last value.
            ConfigLoader.SetConfig("Manager", "checker", "False");

            Assert.Equal("False", ConfigLoader.GetConfig("Manager", "checker"));
            Assert.Equal("", ConfigLoader.GetConfig("Manager", "other"));
        }
    }
}
