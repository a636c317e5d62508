/*
 * Keeps a window's saved position, size and monitor count as bindable properties, read from
 * DasCore.LSet when the object is built. MoveIntoView then pulls the stored coordinates back
 * inside the virtual screen. Load and MoveIntoView write the backing fields directly, so no change
 * notification is raised for position or size.
 */
namespace DalteviaUpdater.Helpers
{
    using DalteviaUpdater.ECORE;
    using SimpleWPF.Components;
    using System;
    using System.Globalization;
    using System.Windows;

    public class AppPosition : ObservableObject
    {
        private int _lastMonitorCount;
        public int LastMonitorCount
        {
            get { return _lastMonitorCount; }
            set { OnPropertyChanged(ref _lastMonitorCount, value); }
        }

        private double _windowTop;
        public double WindowTop
        {
            get { return _windowTop; }
            set { OnPropertyChanged(ref _windowTop, value); }
        }

        private double _windowLeft;
        public double WindowLeft
        {
            get { return _windowLeft; }
            set { OnPropertyChanged(ref _windowLeft, value); }
        }

        private double _windowHeight;
        public double WindowHeight
        {
            get { return _windowHeight; }
            set { OnPropertyChanged(ref _windowHeight, value); }
        }

        private double _windowWidth;
        public double WindowWidth
        {
            get { return _windowWidth; }
            set { OnPropertyChanged(ref _windowWidth, value); }
        }

        /// <summary>
        /// Load does not read this value, so it stays WindowState.Normal until it is set.
        /// </summary>
        private WindowState _windowState;
        public WindowState WindowState
        {
            get { return _windowState; }
            set { OnPropertyChanged(ref _windowState, value); }
        }

        /// <summary>
        /// Requires DasCore.StartApp to have run first, because Load reads DasCore.LSet.
        /// </summary>
        public AppPosition()
        {
            Load();
        }


        private void Load()
        {
            LastMonitorCount = Convert.ToInt32(DasCore.LSet.LastMonitorCount);
            var daPos = DasCore.LSet.LastDalteviaPos;
            // Stored as "top,left" with a dot as decimal separator. For example, "120.5,300" gives
            // top 120.5 and left 300. A value without a comma throws IndexOutOfRangeException.
            var daTop = daPos.Split(new[] { ',' })[0];
            var daLeft = daPos.Split(new[] { ',' })[1];
            _windowTop = Convert.ToDouble(daTop, CultureInfo.InvariantCulture);
            _windowLeft = Convert.ToDouble(daLeft, CultureInfo.InvariantCulture);

            var daSize = DasCore.LSet.LastDalteviaSize;
            // Same format, ordered as height and then width.
            var daHeight = daSize.Split(new[] { ',' })[0];
            var daWidth = daSize.Split(new[] { ',' })[1];
            _windowHeight = Convert.ToDouble(daHeight, CultureInfo.InvariantCulture);
            _windowWidth = Convert.ToDouble(daWidth, CultureInfo.InvariantCulture);
        }

        public void MoveIntoView()
        {
            // A window is moved up only when more than half its height lies below the bottom. For
            // example, with screen height 1080, window height 600 and top 900: 900 + 300 = 1200 >
            // 1080, so top becomes 480.
            if (_windowTop + _windowHeight / 2 > SystemParameters.VirtualScreenHeight)
                _windowTop = SystemParameters.VirtualScreenHeight - _windowHeight;

            if (_windowLeft + _windowWidth / 2 > SystemParameters.VirtualScreenWidth)
                _windowLeft = SystemParameters.VirtualScreenWidth - _windowWidth;

            // Runs after the bottom and right clamps, so a window larger than the screen ends up
            // at 0 rather than at a negative coordinate.
            if (_windowTop < 0)
                _windowTop = 0;

            if (_windowLeft < 0)
                _windowLeft = 0;
        }


    }
}
