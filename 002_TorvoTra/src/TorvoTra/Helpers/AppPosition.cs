/*
 * Keeps a window's position, size and the last monitor count in bindable properties, and moves
 * them to and from the shared settings object as comma-joined invariant-culture strings. The
 * constructor loads the stored values and then shrinks the size to the virtual screen. Load and
 * the fit methods write the backing fields directly, so they raise no change notices for top,
 * left, height or width. WindowState is held but never loaded or saved here.
 */
using System;
using System.Globalization;
using System.Windows;
using SimpleWPF.Components;

namespace TorvoTra.Helpers
{
	public class AppPosition : ObservableObject
	{
		public int LastMonitorCount
		{
			get => lastMonitorCount;
			set => OnPropertyChanged(ref lastMonitorCount, value, "LastMonitorCount");
		}

		public double WindowTop
		{
			get => windowTop;
			set => OnPropertyChanged(ref windowTop, value, "WindowTop");
		}

		public double WindowLeft
		{
			get => windowLeft;
			set => OnPropertyChanged(ref windowLeft, value, "WindowLeft");
		}

		public double WindowHeight
		{
			get => windowHeight;
			set => OnPropertyChanged(ref windowHeight, value, "WindowHeight");
		}

		public double WindowWidth
		{
			get => windowWidth;
			set => OnPropertyChanged(ref windowWidth, value, "WindowWidth");
		}

		public WindowState WindowState
		{
			get => windowState;
			set => OnPropertyChanged(ref windowState, value, "WindowState");
		}

		public AppPosition()
		{
		    this.Load();
			SizeToFit();
		}

		private void Load()
		{
			var start = global::DalteviaInterface.Globals.Settings.LastDalteviaPos;
			var text = start.Split(new char[]
				{
					','
				})[0];
			var text2 = start.Split(new char[]
				{
					','
				})[1];
			windowTop = Convert.ToDouble(text, CultureInfo.InvariantCulture);
			windowLeft = Convert.ToDouble(text2, CultureInfo.InvariantCulture);
			var start2 = global::DalteviaInterface.Globals.Settings.LastDalteviaSize;
			var text3 = start2.Split(new char[]
				{
					','
				})[0];
			var text4 = start2.Split(new char[]
				{
					','
				})[1];
			windowHeight = Convert.ToDouble(text3, CultureInfo.InvariantCulture);
			windowWidth = Convert.ToDouble(text4, CultureInfo.InvariantCulture);
			// This goes through the property, so unlike the fields above it does raise a change
			// notice.
			LastMonitorCount = Convert.ToInt32(global::DalteviaInterface.Globals.Settings.LastMonitorCount);
		}

		/// <summary>
		/// The order has to match Load, top before left and height before width. The invariant
		/// culture keeps "." as the decimal mark under any locale.
		/// </summary>
		public void Save()
		{
			global::DalteviaInterface.Globals.Settings.LastMonitorCount = LastMonitorCount.ToString();
			global::DalteviaInterface.Globals.Settings.LastDalteviaPos = string.Join(",", new object[]
			{
				windowTop.ToString(CultureInfo.InvariantCulture),
				windowLeft.ToString(CultureInfo.InvariantCulture)
			});
			global::DalteviaInterface.Globals.Settings.LastDalteviaSize = string.Join(",", new object[]
			{
				windowHeight.ToString(CultureInfo.InvariantCulture),
				windowWidth.ToString(CultureInfo.InvariantCulture)
			});
			global::DalteviaInterface.Globals.Settings.SaveExtraSettings();
		}

		public void SizeToFit()
		{
			if (windowHeight > SystemParameters.VirtualScreenHeight)
			{
				windowHeight = SystemParameters.VirtualScreenHeight;
			}
			if (windowWidth > SystemParameters.VirtualScreenWidth)
			{
				windowWidth = SystemParameters.VirtualScreenWidth;
			}
		}

		/// <summary>
		/// If more than half the window is past the bottom or right, it is snapped fully inside.
		/// With screen height 1080, top 900 and height 400, 900+200 exceeds 1080, so top becomes
		/// 680. Negative edges then go to 0.
		/// </summary>
		public void MoveIntoView()
		{
			if (windowTop + windowHeight / 2.0 > SystemParameters.VirtualScreenHeight)
			{
				windowTop = SystemParameters.VirtualScreenHeight - windowHeight;
			}
			if (windowLeft + windowWidth / 2.0 > SystemParameters.VirtualScreenWidth)
			{
				windowLeft = SystemParameters.VirtualScreenWidth - windowWidth;
			}
			if (windowTop < 0.0)
			{
				windowTop = 0.0;
			}
			if (windowLeft < 0.0)
			{
				windowLeft = 0.0;
			}
		}

		private int lastMonitorCount;

		private double windowTop;

		private double windowLeft;

		private double windowHeight;

		private double windowWidth;

		private WindowState windowState;
	}
}
