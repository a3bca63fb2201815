/*
 * Drives the licence window with a FoxLearn.License KeyManager bound to this computer's id. Loaded
 * reads the saved licence file and goes straight to the login window if the stored key passes
 * ValidKey. Otherwise the user enters a key, and OkCommand validates it, decodes it, saves it to
 * the licence file and opens the login window. Each command property returns a new DelegateCommand
 * on every get.
 */
using System;
using System.IO;
using System.Windows;
using FoxLearn.License;
using ShewhartControlChart.Views;

namespace ShewhartControlChart.ViewModels
{
    public class LicenseViewModel : WindowViewModelBase
    {
        public LicenseViewModel()
        {
            // Shows the same computer id that every KeyManager here is created with.
            this.ProductId = App.ComputerId;
        }

        public string ProductId { get; set; }

        public string ProductKey { get; set; }

        public System.Windows.Input.ICommand OkCommand
        {
            get
            {
                return new DelegateCommand(o =>
                {
                    KeyManager km = new KeyManager(App.ComputerId);
                    // ValidKey takes a ref argument, so a local copy is passed instead of the
                    // property. That local, as it stands after the call, is what gets decoded and
                    // saved.
                    string productKey = ProductKey;
                    if (km.ValidKey(ref productKey))
                    {
                        KeyValuesClass keyValues = new KeyValuesClass();
                        // If decoding fails, nothing is saved, no message is shown and the window
                        // stays open.
                        if (km.DisassembleKey(productKey, ref keyValues))
                        {
                            LicenseInfo license = new LicenseInfo();
                            license.ProductKey = productKey;
                            license.FullName = "Shewhart Control Chart";
                            // Only trial keys write an expiry date into the saved licence. For
                            // other key types, Day, Month and Year keep their defaults.
                            if (keyValues.Type == LicenseType.TRIAL)
                            {
                                license.Day = keyValues.Expiration.Day;
                                license.Month = keyValues.Expiration.Month;
                                license.Year = keyValues.Expiration.Year;                            
                            }
                            km.SaveSuretyFile(Path.License, license);
                            MessageBox.Show("Регистрация успешна", "", MessageBoxButton.OK, MessageBoxImage.Information);
                            new LoginView().Show();
                            Close();
                        }
                    }
                    else
                    {
                        MessageBox.Show("Этот лицензионный ключ недействителен", "", MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                });
            }
        }
        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                return new DelegateCommand(o => Close());
            }
        }
        public System.Windows.Input.ICommand NavigateCommand
        {
            get
            {
                // The command parameter must be a Uri. Its absolute form is passed to
                // Process.Start to be opened.
                return new DelegateCommand(o => System.Diagnostics.Process.Start(((Uri)o).AbsoluteUri));
            }
        }
        
        /// <summary>
        /// The view has to call this once the window exists and has this view model as its
        /// DataContext, because Close looks the window up by DataContext.
        /// </summary>
        public void Loaded()
        {
            KeyManager km = new KeyManager(App.ComputerId);
            LicenseInfo license = new LicenseInfo();
            km.LoadSuretyFile(Path.License, ref license);

            string productKey = license.ProductKey;
            if (km.ValidKey(ref productKey))
            {
                new LoginView().Show();
                Close();
            }
        }
    }
}
