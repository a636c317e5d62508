/*
 * Drives the first-install screen shown after the EULA is accepted. The constructor starts
 * InstallApp, which steps a progress value and status text through fixed delays, creates the
 * default folders, and finally launches Daltevia and shows a shutdown button. In InstallApp only
 * folder creation and launching call out to other code. Every other step is a timed display
 * change.
 */
using DalteviaUpdater.ECORE;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace DalteviaUpdater.ViewModels
{
    public class InstallViewModel : NavigationViewModelBase
    {

		private double _installerProgress;
		private string _progessText;
		private bool _showInstallProcessing;
		private bool _showProgessText;
		private bool _showShutDownButton;
		private bool _showInstallProgess;
		public ICommand CloseUpdaterViewCommand { get; private set; }

		public double InstallerProgress
		{
			get { return _installerProgress; }

			set { OnPropertyChanged(ref _installerProgress, value, "InstallerProgress"); }
		}
		public string ProgessText
		{
			get { return _progessText; }
			set { OnPropertyChanged(ref _progessText, value, "ProgessText"); }
		}

		public bool ShowInstallProcessing
		{
			get { return _showInstallProcessing; }

			set { OnPropertyChanged(ref _showInstallProcessing, value, "ShowInstallProcessing"); }
		}
		public bool ShowProgessText
		{
			get { return _showProgessText; }

			set { OnPropertyChanged(ref _showProgessText, value, "ShowProgessText"); }
		}

		public bool ShowShutDownButton
		{
			get { return _showShutDownButton; }

			set { OnPropertyChanged(ref _showShutDownButton, value, "ShowShutDownButton"); }
		}
		public bool ShowInstallProgess
		{
			get { return _showInstallProgess; }

			set { OnPropertyChanged(ref _showInstallProgess, value, "ShowInstallProgess"); }
		}

		/// <summary>
		/// InstallApp sets ShowInstallProcessing back to false before its first await, which runs
		/// synchronously inside this constructor. It is not awaited, so the later steps continue
		/// after the constructor returns.
		/// </summary>
		public InstallViewModel()
		{
			ShowInstallProcessing = true;


			InstallApp();

			CloseUpdaterViewCommand = new RelayCommand(CloseUpdaterView);

		}

		
		/// <summary>
		/// Progress moves through 30, 50, 70, 80, 98 and 99, with 500 + 1000 + 150 + 150 + 2000 +
		/// 20 = 3820 ms of delays in total.
		/// </summary>
		public async Task InstallApp()
		{
			ShowInstallProcessing = false;
			ShowInstallProgess = true;
			ShowShutDownButton = false;
			await Task.Delay(500);
			UpdateAppProgress(30);
			ProgessText = "Checking File Integrity";
			DasCore.CreateDefaultFolders();
			await Task.Delay(1000);
			UpdateAppProgress(50);
			ProgessText = "Copying Core Files";
			await Task.Delay(150);
			UpdateAppProgress(70);
			await Task.Delay(150);
			UpdateAppProgress(80);
			ProgessText = "Validating Installation";
			await Task.Delay(2000);

			UpdateAppProgress(98);
			ProgessText = "Preparing to Launch Daltevia";
			await Task.Delay(20);

			UpdateAppProgress(99);
			if (InstallerProgress == 99)
			{
				ShowInstallProgess = false;
				ShowShutDownButton = true;
				DasCore.LoadDaltevia();
			}
		}

		private void UpdateAppProgress(int percentage)
		{
			InstallerProgress = percentage;
		}

		private void CloseUpdaterView()
		{
			// The flag is set before ShutdownApp is called, so it is already true while shutdown
			// runs.
			DasCore.ClosingFromRedX = true;
			DasCore.ShutdownApp();
		}
	}


}
