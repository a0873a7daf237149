/*
 * Saves the main window's position, size and state in the application settings and restores them
 * when the window is constructed. Each tracked change is written and saved at once. Changes made
 * before Loaded are ignored, so restoring the window does not overwrite the stored values. On the
 * first run, or when the saved bounds lie off the virtual screen, the window is centered instead.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using MahApps.Metro.Controls;
using Cyclone.UserInterface.Properties;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Cyclone.UserInterface
{
    public abstract class RestorableWindow : MetroWindow
    {
        private const string IsFirstRunName = "IsFirstRun";
        private const string WindowLocationName = "WindowLocation";
        private const string WindowSizeName = "WindowSize";
        private const string WindowStateName = "WindowState";
        private readonly ApplicationSettingsBase _settings;
        /// <summary>
        /// Set by the Loaded handler; until then, size, location and state changes are not stored.
        /// </summary>
        private bool _isLoaded;

        protected RestorableWindow()
        {
            _settings = Settings.Default;
            Loaded += (a, c) => { _isLoaded = true; };
            ApplySettings();
        }

        /// <summary>
        /// Marks the first run as done, then lets base.OnClosed run the Closed event handlers.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            // After the first close, later runs restore the saved bounds instead of centering the
            // window.
            IsFirstRun = false;
            base.OnClosed(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);
            // The location is read later through the dispatcher at background priority, and only
            // stored when the window is loaded and in Normal state.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(() =>
            {
                if (_isLoaded && WindowState == WindowState.Normal)
                {
                    WindowLocation = new Point(Left, Top);
                }
            }));
        }

        protected override void OnRenderSizeChanged(SizeChangedInfo info)
        {
            base.OnRenderSizeChanged(info);
            // Only Normal-state sizes are stored, so a maximized size never replaces the restore
            // size.
            if (_isLoaded && WindowState == WindowState.Normal)
            {
                WindowSize = RenderSize;
            }
        }

        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            if (_isLoaded)
            {
                // Minimized is stored as Normal, so the next run never starts minimized.
                State = WindowState != WindowState.Minimized ? WindowState : WindowState.Normal;
            }
        }

        private bool IsFirstRun
        {
            get => GetValue<bool>(IsFirstRunName);
            set => SetValue(IsFirstRunName, value);
        }

        private Point WindowLocation
        {
            get => GetValue<Point>(WindowLocationName);
            set => SetValue(WindowLocationName, value);
        }

        private Size WindowSize
        {
            get => GetValue<Size>(WindowSizeName);
            set => SetValue(WindowSizeName, value);
        }

        private WindowState State
        {
            get => GetValue<WindowState>(WindowStateName);
            set => SetValue(WindowStateName, value);
        }

        /// <summary>
        /// Casts the raw settings value; each name must exist as a setting of the matching type, or
        /// the lookup or cast fails.
        /// </summary>
        private T GetValue<T>(string propName)
        {
            return (T)_settings[propName];
        }

        private void SetValue(string propName, object value)
        {
            _settings[propName] = value;
            // Saves on every write, so each change is persisted at once.
            _settings.Save();
        }

        private void ApplySettings()
        {
            //Retrieve attributes
            var size = WindowSize;
            var location = WindowLocation;

            Width = size.Width;
            Height = size.Height;

            //If window is off screen, center it
            bool isContainedInWindow = location.X + size.Width <= 0 || location.Y + size.Height <= 0 ||
                                       SystemParameters.VirtualScreenWidth <= location.X ||
                                       SystemParameters.VirtualScreenHeight <= location.Y;

            // The flag is true when the window lies wholly left of or above the virtual screen, or
            // starts at or beyond its right or bottom edge. For example, X = -900 with width 800
            // gives -100 <= 0, so the window is centered.
            if (IsFirstRun || isContainedInWindow)
            {
                WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            else
            {
                WindowStartupLocation = WindowStartupLocation.Manual;
                Left = location.X;
                Top = location.Y;
                WindowState = State;

                SourceInitialized += (a, c) =>
                {
                    WindowState = State; //Restore window state, this time on source initialization otherwise Top and Left are replaced with default values
                };
            }
        }

    }
}
