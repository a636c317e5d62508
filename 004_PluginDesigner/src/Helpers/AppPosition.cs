/*
 * Restores and stores a window's top, left, height and width and a monitor count through the
 * application settings, and exposes them as notifying properties for binding. The constructor
 * reads the settings straight away, so the stored strings must already parse. Save writes them
 * back unless the window is minimized. MoveIntoView pulls a restored position back onto the
 * virtual screen. LoadSettings and MoveIntoView write the backing fields directly and raise no
 * change notification, so a window already bound to these properties sees their new values only
 * when it reads the properties again.
 */
using System.Globalization;
using System;
using System.Windows;
using SimpleWPF.Components;

namespace PluginDesigner.Helpers
{
    public class AppPosition: ObservableObject
    {
        private int _lastMonitorCount;
        private double _windowTop;
        private double _windowLeft;
        private double _windowHeight;
        private double _windowWidth;
        /// <summary>
        /// WindowState is never loaded or saved. It starts as Normal, the enum's default, and its
        /// only use here is to gate Save.
        /// </summary>
        private WindowState _windowState;
        
        public int LastMonitorCount
        {
            get { return _lastMonitorCount; }
            set { this.OnPropertyChanged(ref _lastMonitorCount, value); }
        }

        public double WindowTop
        {
            get { return _windowTop; }
            set { this.OnPropertyChanged(ref _windowTop, value); }
        }

        public double WindowLeft
        {
            get { return _windowLeft; }
            set { this.OnPropertyChanged(ref _windowLeft, value); }
        }

        public double WindowHeight
        {
            get { return _windowHeight; }
            set { this.OnPropertyChanged(ref _windowHeight, value); }
        }

        public double WindowWidth
        {
            get { return _windowWidth; }
            set { this.OnPropertyChanged(ref _windowWidth, value); }
        }

        public WindowState WindowState
        {
            get { return _windowState; }
            set { this.OnPropertyChanged(ref _windowState, value); }
        }

        public AppPosition()
        {
            LoadSettings();
        }

        private void LoadSettings()
        {
            string daLocation = PluginDesigner.Properties.Settings.Default.LastDesignerPos;

            string LastDesignerPosTop = daLocation.Split(',')[0];
            string LastDesignerPosLeft = daLocation.Split(',')[1];

            _windowTop = Convert.ToDouble(LastDesignerPosTop, CultureInfo.InvariantCulture);
            _windowLeft = Convert.ToDouble(LastDesignerPosLeft, CultureInfo.InvariantCulture);

            // The size uses the same format with height first, so "600,800" means height 600 and
            // width 800.
            string daSize = PluginDesigner.Properties.Settings.Default.LastDesignerSize;
           
            string LastDesignerSizeHeight = daSize.Split(',')[0];
            string LastDesignerSizeWidth = daSize.Split(',')[1];

            _windowHeight = Convert.ToDouble(LastDesignerSizeHeight, CultureInfo.InvariantCulture);
            _windowWidth = Convert.ToDouble(LastDesignerSizeWidth, CultureInfo.InvariantCulture);

            // Unlike the other values, this one goes through the property setter, so it raises a
            // notification even during construction.
            LastMonitorCount = Convert.ToInt32(PluginDesigner.Properties.Settings.Default.LastMonitorCount);
        }

        public void Save()
        {
            // A minimized window's values are not written, so the last normal or maximized
            // placement stays stored.
            if (WindowState != WindowState.Minimized)
            {
                PluginDesigner.Properties.Settings.Default.LastMonitorCount = this.LastMonitorCount.ToString();
                // Written with the invariant culture, so a comma decimal mark can't split a value.
                PluginDesigner.Properties.Settings.Default.LastDesignerPos = FormattableString.Invariant($"{WindowTop},{WindowLeft}");
                PluginDesigner.Properties.Settings.Default.LastDesignerSize = FormattableString.Invariant($"{_windowHeight},{_windowWidth}");
                PluginDesigner.Properties.Settings.Default.SaveExtraSettings();
            }
        }

        /// <summary>
        /// Each axis is checked by the window's midpoint. If the centre lies past the virtual
        /// screen's far edge, the window moves so that its far edge meets that limit. Example:
        /// screen height 1080, top 1000, height 400 gives 1000 + 200 = 1200 &gt; 1080, so top
        /// becomes 680.
        /// </summary>
        public void MoveIntoView()
        {
            if(WindowTop + WindowHeight / 2 > System.Windows.SystemParameters.VirtualScreenHeight)
            {
                _windowTop = System.Windows.SystemParameters.VirtualScreenHeight - WindowHeight;
            }
            if (WindowLeft + WindowWidth / 2 > System.Windows.SystemParameters.VirtualScreenWidth)
            {
                _windowLeft = System.Windows.SystemParameters.VirtualScreenWidth - WindowWidth;
            }
            // These checks run after the far-edge checks. A window taller than the screen ends at
            // 0 rather than above it: height 1200 first gives top -120, which then becomes 0.
            if (WindowTop < 0)
            {
                _windowTop = 0;
            }
            if (WindowLeft < 0)
            {
                _windowLeft = 0;
            }
        }
    }
}
