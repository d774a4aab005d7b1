/*
 * Lets the user activate or deactivate a license through SolmeRixLicensing using the e-mail, key,
 * product name and proxy fields, and shows whether the chosen product's license passes the local
 * check. isLicValid is exposed for bindings, with the dialog as its own DataContext. Activation,
 * deactivation and selection each re-run LocalCheck, and the first two also reload the license
 * list. Closing only hides the window, so the same instance can be shown again with its fields
 * intact.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Autodesk.Max;

namespace Octopus
{
    /// <summary>
    /// Interaction logic for LicensingDialog.xaml
    /// </summary>
    public partial class LicensingDialog : Window, INotifyPropertyChanged
    {

        /// <summary>
        /// Set once the window has loaded; nothing in this class clears it.
        /// </summary>
        internal bool running = false;

        //DataContext
        #region isLicValid
        private bool _isLicValid;

        public bool isLicValid
        {
            get
            {
                return _isLicValid;
            }

            set
            {
                _isLicValid = value;
                NotifyPropertyChanged("isLicValid");
            }
        }
        #endregion

        /// <summary>
        /// Holds the proxy text while the proxy checkbox is unchecked, so checking it again
        /// restores what was typed.
        /// </summary>
        internal string proxyServerText = "";

        public LicensingDialog()
        {
            InitializeComponent();
            // Checked here rather than in the XAML, where its handler would run before ProxyServer
            // exists.
            UsePorxy.IsChecked = true;
            CurrentLicenses.ItemsSource = SolmeRixLicensing.GetCurrentLicenses();
            DataContext = this;
            // The product name defaults to octopus until a license file is picked in
            // CurrentLicenses.
            ProductName.Text = "octopus";

        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            e.Handled = true;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close and hiding instead keeps the window object usable for later
            // showing; the Cancel button hides it the same way.
            Visibility = Visibility.Hidden;
            e.Cancel = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            running = true;
        }

        private void DeActivate_Click(object sender, RoutedEventArgs e)
        {
            // The three buttons are disabled around the licensing call, and the local check and
            // refreshed list that follow show its outcome.
            Cancel.IsEnabled = false;
            DeActivateLic.IsEnabled = false;
            ActivateLic.IsEnabled = false;
            SolmeRixLicensing.DeActivateLicense(EMail.Text, LicenseKey.Text, ProductName.Text, ProxyServer.Text);
            isLicValid = SolmeRixLicensing.LocalCheck(ProductName.Text);
            CurrentLicenses.ItemsSource = SolmeRixLicensing.GetCurrentLicenses();
            Cancel.IsEnabled = true;
            DeActivateLic.IsEnabled = true;
            ActivateLic.IsEnabled = true;
        }

        private void Activate_Click(object sender, RoutedEventArgs e)
        {
            Cancel.IsEnabled = false;
            DeActivateLic.IsEnabled = false;
            ActivateLic.IsEnabled = false;
            SolmeRixLicensing.ActivateLicense(EMail.Text, LicenseKey.Text, ProductName.Text, ProxyServer.Text);
            isLicValid = SolmeRixLicensing.LocalCheck(ProductName.Text);
            CurrentLicenses.ItemsSource = SolmeRixLicensing.GetCurrentLicenses();
            Cancel.IsEnabled = true;
            DeActivateLic.IsEnabled = true;
            ActivateLic.IsEnabled = true;
        }

        private void CurrentLicenses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Cancel.IsEnabled = false;
            DeActivateLic.IsEnabled = false;
            ActivateLic.IsEnabled = false;
            // A null selection leaves the product name and the validity flag unchanged.
            LicFile lf = (LicFile)(sender as ComboBox).SelectedValue;
            if (lf != null)
            {
                ProductName.Text = lf.fileName;
                isLicValid = SolmeRixLicensing.LocalCheck(lf.fileName);
            }
            Cancel.IsEnabled = true;
            DeActivateLic.IsEnabled = true;
            ActivateLic.IsEnabled = true;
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

        private void UsePorxy_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking stores the typed proxy and empties the field, so the licensing calls
            // receive an empty proxy string.
            proxyServerText = ProxyServer.Text;
            ProxyServer.Text = "";
        }

        private void UsePorxy_Checked(object sender, RoutedEventArgs e)
        {
            ProxyServer.Text = proxyServerText;
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // Host accelerators are off while the dialog is active so keys reach its text boxes,
            // and they are turned back on when it is deactivated.
            GlobalInterface.Instance.DisableAccelerators();
        }

        private void Window_Deactivated(object sender, EventArgs e)
        {
            GlobalInterface.Instance.EnableAccelerators();
        }

    }

}
