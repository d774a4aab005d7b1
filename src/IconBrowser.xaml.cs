/*
 * Shows icon images from the Icon list in a grid whose rows and columns are built in code and
 * sized automatically. The constructor loads the paths through GetImages and places one Image per
 * path into ImagePanel, and ImagePaths keeps the loaded list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Imaging;
using System.ComponentModel;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for IconBrowser.xaml
    /// </summary>
    public partial class IconBrowser : UserControl, INotifyPropertyChanged
    {

        private List<String> _ImagesPaths;

        /// <summary>
        /// Setting this neither raises PropertyChanged nor rebuilds the grid; the images are
        /// created only once, in the constructor.
        /// </summary>
        public List<String> ImagePaths
        {
            get
            {
                return _ImagesPaths;
            }

            set
            {
                this._ImagesPaths = value;
            }
        }

        /// <summary>
        /// Fills a 4 by 4 grid with the first 16 icons of the icons folder in row-major order,
        /// index row*4+column; fewer icons leave the rest of the grid empty.
        /// </summary>
        public IconBrowser()
        {
            InitializeComponent();

            ImagePaths = GetImages();


            // All four rows are always added. With 6 paths, indexes 0-3 fill row 0, indexes 4-5
            // fill columns 0-1 of row 1, and the break leaves rows 2 and 3 empty.
            for (int row = 0; row < 4; row++)
            {
                RowDefinition rd = new RowDefinition();
                ImagePanel.RowDefinitions.Add(rd);
                rd.Height = new GridLength(1, GridUnitType.Auto);

                for (int column = 0; column < 4; column++)
                {
                    if (row * 4 + column >= ImagePaths.Count) break;
                    // Each path must form an absolute URI, since the Uri string constructor
                    // rejects relative ones.
                    BitmapImage logo = new BitmapImage(new Uri(ImagePaths[(row * 4 + column)]));
                    System.Windows.Controls.Image img = new System.Windows.Controls.Image();
                    img.Source = logo;
                    img.Margin = new System.Windows.Thickness(4);


                    // One column definition is added per image placed, so up to 16 are created
                    // while the images only use columns 0 to 3.
                    ColumnDefinition cd = new ColumnDefinition();
                    ImagePanel.ColumnDefinitions.Add(cd);
                    cd.Width = new GridLength(1, GridUnitType.Auto);

                    Console.WriteLine(row.ToString()+" "+column.ToString());

                    Grid.SetColumn(img, column);
                    Grid.SetRow(img, row);
                    ImagePanel.Children.Add(img);
                }
            }

        }


        public List<String> GetImages()
        {
            // The first entry of the icon list is skipped, and each remaining icon contributes its
            // Image string as a path.
            return Icon.GenIconList().Skip(1).Select(icon => icon.Image).ToList();
        }

        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        private void NotifyPropertyChanged(String propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }

        }

        #endregion

    }
}
