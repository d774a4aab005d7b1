/*
 * Writes one .mcr macro script per Octopus preset into the user macros folder, each defining a
 * macro that calls OctopusInterface.StartOctopus with that preset's name.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;
using System.Windows;

namespace Octopus
{
	class MacroGenerator
	{
		internal static void GenMCR(string octopusName, out string MCRPath, out string MCRAction)
		{
			// For a preset named Main, the text is macroScript Main Category:"Octopus"
			// tooltip:"Octopus - Main" ( followed by a StartOctopus "Main" line and ), saved as
			// Octopus-Main.mcr.
			string macroAction = string.Format("macroScript {0} Category:\"Octopus\" tooltip:\"Octopus - {0}\" (\n", octopusName);
			macroAction += string.Format("\t\n");
			macroAction += string.Format("\tOctopusInterface.StartOctopus \"{0}\"\n", octopusName);
			macroAction += string.Format(")\n");
			
			string MCRDir = Dir.getUserMacros();
			string MCRFile = MCRDir + @"\" + "Octopus-" + octopusName + ".mcr";

			System.IO.Directory.CreateDirectory(MCRDir);

			MCRPath = MCRFile;
			MCRAction = macroAction;

			// Any existing file of that name is replaced by the newly generated text.
			if (File.Exists(MCRPath))
				File.Delete(MCRPath);

			if (!File.Exists(MCRPath)) 
			{
				File.WriteAllText(MCRPath, macroAction);
			}
		}

		internal static void GenAllMCR(out List<string> MCRPaths, out List<string> MCRActions)
		{
			// The two lists line up by index, with one path and one macro text per name, in
			// octoPresets order.
			OctopusPresets octoPreset = new OctopusPresets(false);
			List<string> MCRPathsLst = new List<string>();
			List<string> MCRActionsLst = new List<string>();


			foreach (string i in octoPreset.octoPresets)
			{
				string a, b;
				GenMCR(i, out a, out b);
				MCRPathsLst.Add(a);
				MCRActionsLst.Add(b);
			}
				
			MCRPaths = MCRPathsLst;
			MCRActions = MCRActionsLst;
		}
	}
}
