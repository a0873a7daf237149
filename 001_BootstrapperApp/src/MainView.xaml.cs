using System;
using System.Windows;
using System.Windows.Controls;

namespace BootstrapperApp
{
    /// <summary>
    ///     The installer wizard window; its content is bound to InstallerStateData.
    /// </summary>
    public partial class MainView : Window, IInstallerView, IButtonPresses
    {
        public MainView()
        {
            InitializeComponent();
        }

        public Window View
        {
            get { return this; }
        }

        public void SetLicenseText(string licenseText)
        {
            LicenseText.Text = licenseText;
        }

        void BackButton_OnClick(object sender, RoutedEventArgs e) => BackButtonPressed(this, e);
        void NextButton_OnClick(object sender, RoutedEventArgs e) => NextButtonPressed(this, e);
        void CloseButton_OnClick(object sender, RoutedEventArgs e) => CloseButtonPressed(this, e);
        void CancelButton_OnClick(object sender, RoutedEventArgs e) => CancelButtonPressed(this, e);
        void InstallButton_OnClick(object sender, RoutedEventArgs e) => InstallButtonPressed(this, e);
        void UninstallButton_OnClick(object sender, RoutedEventArgs e) => UninstallButtonPressed(this, e);
        void OpenLogButton_OnClick(object sender, RoutedEventArgs e) => OpenLogButtonPressed(this, e);
        void RestartNowButton_OnClick(object sender, RoutedEventArgs e) => RestartNowButtonPressed(this, e);
        void IpAddress_OnTextChanged(object sender, TextChangedEventArgs e) => IpTextChanged(sender, e);

        public event EventHandler BackButtonPressed = (e, p) => { };
        public event EventHandler NextButtonPressed = (e, p) => { };
        public event EventHandler CloseButtonPressed = (e, p) => { };
        public event EventHandler CancelButtonPressed = (e, p) => { };
        public event EventHandler InstallButtonPressed = (e, p) => { };
        public event EventHandler UninstallButtonPressed = (e, p) => { };
        public event EventHandler OpenLogButtonPressed = (e, p) => { };
        public event EventHandler RestartNowButtonPressed = (e, p) => { };

        public event EventHandler<TextChangedEventArgs> IpTextChanged = (e, p) => { };
    }
}
