/*
 * WPF window that takes over the screen. Once loaded it fills the primary screen without a border,
 * stays on top and refuses to stay minimized. It also pulls activation, focus, mouse capture and
 * keyboard focus back to itself whenever it loses them. CloseButtonPressed is raised from the
 * close button's click handler. The remaining button and text events start with empty handlers, so
 * raising them never needs a null check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BootstrapperApp
{
    /// <summary>
    ///     Interaction logic for CycloneView.xaml
    /// </summary>
    public partial class CycloneView : Window, IInstallerView, IButtonPresses
    {
        public CycloneView()
        {
            InitializeComponent();

            Loaded += OnLoaded;

            StateChanged += OnStateChanged;

            // Each handler below undoes a loss of attention at once, so the window keeps
            // activation and input for as long as it is open.
            Deactivated += (sender,args) => { Activate(); };
            LostFocus += (sender,args) => { this.Focus(); };
            LostMouseCapture += (sender, args) => { Mouse.Capture(this); };
            LostKeyboardFocus += (sender, args) => { Keyboard.Focus(this); };

            PreviewLostKeyboardFocus += (sender, args) => { Keyboard.Focus(this); };
        }

        public event EventHandler CloseButtonPressed;

        void CloseButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Null-conditional because, unlike the events below, this one has no default empty
            // handler.
            CloseButtonPressed?.Invoke(this, e);
        }

        // implement IInstallerView
        public void SetLicenseText(string licenseText)
        {
        }

        void OnLoaded(object sender, RoutedEventArgs e)
        {
            Width = SystemParameters.PrimaryScreenWidth;
            Height = SystemParameters.PrimaryScreenHeight;
            // No border, Maximized and Topmost together make the window cover the primary screen
            // above other windows.
            WindowStyle = WindowStyle.None;
            WindowState = WindowState.Maximized;
            Topmost = true;
        }

        void OnStateChanged(object sender, EventArgs e)
        {
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Maximized;
            }
        }

        public Window View
        {
            get { return this; }
        }

        public event EventHandler BackButtonPressed = (e, p) => { };
        public event EventHandler NextButtonPressed = (e, p) => { };
        public event EventHandler InstallButtonPressed = (e, p) => { };
        public event EventHandler UninstallButtonPressed = (e, p) => { };
        public event EventHandler OpenLogButtonPressed = (e, p) => { };
        public event EventHandler CancelButtonPressed = (e, p) => { };
        public event EventHandler RestartNowButtonPressed = (e, p) => { };

        public event EventHandler<TextChangedEventArgs> IpTextChanged = (e, p) => { };
    }
}
