/*
 * Builds the list of selectable icons from the image files directly inside the Octopus icons
 * folder, with a leading None entry that has no image.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Octopus
{
    /// <summary>
    /// ID is the entry's index in the list GenIconList returns, Image is the full file path (or
    /// null for None), and Name is the file name with its extension.
    /// </summary>
    public class Icon
    {
        public int ID { get; set; }
        public String Image { get; set; }

        public String Name { get; set; }

        public Icon()
        {
            this.Name = "None";
        }

        /// <summary>
        /// Every image file in the icons folder, by the ext list, becomes an entry. Throws if the
        /// folder is missing.
        /// </summary>
        public static ObservableCollection<Icon> GenIconList()
        {
            string path = Dir.getOctopusIconsDir();
            List<string> ext = new List<string>();
            ext.Add("jpg");
            ext.Add("png");
            ext.Add("tif");
            ext.Add("tiff");
            ext.Add("gif");
            ext.Add("ico");
            ext.Add("bmp");
            // Extensions are compared lower-cased and without the dot, so PHOTO.PNG matches while
            // a file without an extension never does; subfolders are not searched.
            string[] files = System.IO.Directory.GetFiles(path).Where(file => ext.Contains(Path.GetExtension(file).TrimStart('.').ToLower())).ToArray();
            int fileNum = files.Length;

            string[] imagePaths = new string[fileNum];
            string[] fileNames = new string[fileNum];

            for (int i = 0; i < fileNum; i++)
            {
                string s = files.GetValue(i).ToString();
                string f = Path.GetFileName(files.GetValue(i).ToString());
                imagePaths[i] = s;
                fileNames[i] = f;
            }

            ObservableCollection<Icon> iconList = new ObservableCollection<Icon>();
            // None always comes first with ID 0, so the list has at least one entry even when the
            // folder holds no images.
            iconList.Add(new Icon { ID = 0, Image = null, Name = "None" });

            for (int i = 0; i < fileNum; i++)
            {
                // Each file's ID is its position in iconList, after "None".
                int f = i + 1;
                string iPath = imagePaths.GetValue(i).ToString();
                string iName = fileNames.GetValue(i).ToString();

                iconList.Add(new Icon { ID = f, Image = iPath, Name = iName });
                
            }

            return iconList;
       
        }
    }
}
