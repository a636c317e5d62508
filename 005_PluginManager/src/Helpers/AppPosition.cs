using System;
using System.Globalization;
using System.Windows;
using SimpleWPF.Components;

namespace PluginManager.Helpers
{
    /// <summary>
    /// Window placement restored from the extra settings at construction and written back by Save;
    /// the backing fields are read and clamped directly, so MoveIntoView raises no change
    /// notifications.
    /// </summary>
    public class AppPosition : ObservableObject {
      
        private int lastMonitorCount; 
        private double windowTop, windowLeft, windowHeight, windowWidth;
        private WindowState windowState;

        public int LastMonitorCount {
            get => lastMonitorCount;
            set => OnPropertyChanged(ref lastMonitorCount, value);
        }

        public double WindowTop {
            get => windowTop;
            set => OnPropertyChanged(ref windowTop, value);
        }
        public double WindowLeft {
            get => windowLeft;
            set => OnPropertyChanged(ref windowLeft, value);
        }
        public double WindowHeight {
            get => windowHeight;
            set => OnPropertyChanged(ref windowHeight, value);
        }
        public double WindowWidth {
            get => windowWidth;
            set => OnPropertyChanged(ref windowWidth, value);
        }
        public WindowState WindowState {
            get => windowState;
            set => OnPropertyChanged(ref windowState, value);
        }

        public AppPosition() {
            Init();
        }

        /// <summary>
        /// Moves all window contents into view.
        /// </summary>
        public void MoveIntoView() {
            // Make sure the entire window fits on the screen (in case the user changes the screen resolution, changes the number of monitors, etc...)
            if (windowTop + windowHeight / 2 > SystemParameters.VirtualScreenHeight)
                windowTop = SystemParameters.VirtualScreenHeight - windowHeight;
            // Only pushes back when more than half the window is past the edge, then aligns the
            // right edge to the screen; e.g. width 800, left 1500 on a 1920 screen gives 1900 >
            // 1920? no; left 1600 gives 2000, so left becomes 1120.
            if (windowLeft + windowWidth / 2 > SystemParameters.VirtualScreenWidth)
                windowLeft = SystemParameters.VirtualScreenWidth - windowWidth;
            // Runs after the far-edge checks so a window taller or wider than the screen ends
            // pinned at 0 rather than negative.
            if (windowTop < 0)
                windowTop = 0;
            if (windowLeft < 0)
                windowLeft = 0;
        }

        /// <summary>
        /// Expects each stored value as two comma-separated numbers, "top,left" and "height,width";
        /// a value without a comma throws IndexOutOfRange and a non-number throws FormatException.
        /// Values are written and parsed with the invariant culture, so the decimal separator is a point.
        /// </summary>
        private void Init() {
            var loaderPos = SettingsStore.ExtraSettings.LastManagerPos;
            var loaderPosA = loaderPos.Split(',')[0];
            var loaderPosB = loaderPos.Split(',')[1];
            windowTop = Convert.ToDouble(loaderPosA, CultureInfo.InvariantCulture);
            windowLeft = Convert.ToDouble(loaderPosB, CultureInfo.InvariantCulture);
            
            var loaderSize = SettingsStore.ExtraSettings.LastManagerSize;
            var loaderSizeA = loaderSize.Split(',')[0];
            var loaderSizeB = loaderSize.Split(',')[1];
            windowHeight = Convert.ToDouble(loaderSizeA, CultureInfo.InvariantCulture);
            windowWidth = Convert.ToDouble(loaderSizeB, CultureInfo.InvariantCulture);

            // Convert.ToInt32 gives 0 for a null string.
            LastMonitorCount = Convert.ToInt32(SettingsStore.ExtraSettings.LastMonitorCount);
        }

        public void Save() {
            // A minimized window keeps the last saved placement instead of storing the minimized
            // bounds.
            if (windowState == WindowState.Minimized) return;
            SettingsStore.ExtraSettings.LastMonitorCount = LastMonitorCount.ToString();
            // Written in the same "top,left" order Init reads back.
            SettingsStore.ExtraSettings.LastManagerPos = FormattableString.Invariant($"{windowTop},{windowLeft}");
            SettingsStore.ExtraSettings.LastManagerSize = FormattableString.Invariant($"{windowHeight},{windowWidth}");
            SettingsStore.ExtraSettings.SaveExtraSettings();
        }
    }
}
