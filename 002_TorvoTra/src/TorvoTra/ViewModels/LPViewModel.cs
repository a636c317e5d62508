/*
 * A WPF view model for the license screen. The constructor reads the Globals flags to choose which
 * panel and title to show, and wires the buttons to commands. CheckKeyForErrors checks the typed
 * key locally, then calls Getdate. Getdate posts the key to a web service and turns the JSON reply
 * into visibility flags, settings changes and log entries. After a successful activation, a
 * one-shot DispatcherTimer waits two seconds. It then leaves the screen for DalteviaViewModel, or
 * opens the settings if Setup.Settings.SetDone is false.
 */
using TorvoTra.Models;
using Newtonsoft.Json;
using SimpleWPF.ViewModels;
using System;
using System.Net;
using System.Text;
using System.Windows.Threading;
using SimpleWPF.Input;
using System.Windows.Input;
using TorvoTra.ECORE;
using System.IO;

namespace TorvoTra.ViewModels
{
    using Globals = global::DalteviaInterface.Globals;

    public class LPViewModel: NavigationViewModelBase
    {
		/// <summary>
		/// Shape of one element of the reply's registered_domains array; the property names match
		/// the JSON keys, so Newtonsoft.Json maps them by name.
		/// </summary>
		public class RegisteredDomain
		{
			public string id { get; set; }
			public string lic_key_id { get; set; }
			public string lic_key { get; set; }
			public string registered_domain { get; set; }
		}
		/// <summary>
		/// Root of the JSON reply that Getdate deserializes; every field is a string, so counts and
		/// dates arrive as text, and only result, message and error_code are read.
		/// </summary>
		public class RootObject
		{
			public string error_code { get; set; }
			public string product_ref { get; set; }
			public string result { get; set; }
			public string message { get; set; }
			public string status { get; set; }
			public string max_allowed_domains { get; set; }
			public string email { get; set; }
			public System.Collections.Generic.List<RegisteredDomain> registered_domains { get; set; }
			public string date_created { get; set; }
			public string date_renewed { get; set; }
			public string date_expiry { get; set; }
		}
		/// <summary>
		/// Gives the success message two seconds on screen before navigation; it is started only in
		/// CheckKeyForErrors after Getdate returns true.
		/// </summary>
		private DispatcherTimer timer;

		/// <summary>
		/// Sent in the POST body together with the key below, ahead of the user's license key.
		/// </summary>
		private const string LicensAPIPath = "slm_activate";
		private const string LicentseAliKEY = "YOUR_LICENSE_SECRET_KEY";

		#region "==========[ Properties ]=========="
		public ICommand ContactSupportCommand { get; private set; }
        public ICommand ActivateBtnCommand { get; private set; }
		public ICommand CloseAppCommand { get; private set; }
		public ICommand EnterKeyCommand { get; private set; }
		public ICommand PurchaseCommand { get; private set; }
		public ICommand CheckLicenseCommand { get; private set; }

		private bool _OtherAppIsRunning;
		public bool OtherAppIsRunning
		{
			get { return _OtherAppIsRunning; }
			set { OnPropertyChanged(ref _OtherAppIsRunning, value, nameof(OtherAppIsRunning)); }
		}

		private string _TitleMessage;
		public string TitleMessage
		{
			get { return _TitleMessage; }
			set { OnPropertyChanged(ref _TitleMessage, value, nameof(TitleMessage)); }
		}

		private string _ErrorMessage;
		public string ErrorMessage
		{
			get { return _ErrorMessage; }
			set { OnPropertyChanged(ref _ErrorMessage, value, nameof(ErrorMessage)); }

		}

		private string _LicenseErrorMessage;
		public string LicenseErrorMessage
		{
			get { return _LicenseErrorMessage; }
			set { OnPropertyChanged(ref _LicenseErrorMessage, value, nameof(LicenseErrorMessage)); }
		}

		private string _LicenseInput;
		public string LicenseInput
		{
			get { return _LicenseInput; }
			set { OnPropertyChanged(ref _LicenseInput, value, nameof(LicenseInput)); }
		}

		private bool _ShowSupportButton;
		public bool ShowSupportButton
		{
			get { return _ShowSupportButton; }
			set { OnPropertyChanged(ref _ShowSupportButton, value, nameof(ShowSupportButton)); }
		}

		private bool _ShowCheckButton;
		public bool ShowCheckButton
		{
			get { return _ShowCheckButton; }
			set { OnPropertyChanged(ref _ShowCheckButton, value, nameof(ShowCheckButton)); }
		}

		private bool _ShowSuccessMessage;
		public bool ShowSuccessMessage
		{
			get { return _ShowSuccessMessage; }
			set { OnPropertyChanged(ref _ShowSuccessMessage, value, nameof(ShowSuccessMessage)); }
		}

		private bool _ShowErrorMessage;
		public bool ShowErrorMessage
		{
			get { return _ShowErrorMessage; }
			set { OnPropertyChanged(ref _ShowErrorMessage, value, nameof(ShowErrorMessage)); }
		}

		private bool _ShowEnterKey;
		public bool ShowEnterKey
		{
			get { return _ShowEnterKey; }
			set { OnPropertyChanged(ref _ShowEnterKey, value, nameof(ShowEnterKey)); }
		}

		private bool _ShowStolen;
		public bool ShowStolen
		{
			get { return _ShowStolen; }
			set { OnPropertyChanged(ref _ShowStolen, value, nameof(ShowStolen)); }
		}
		private bool _ShowTrialExp;
		public bool ShowTrialExp
		{
			get { return _ShowTrialExp; }
			set { OnPropertyChanged(ref _ShowTrialExp, value, nameof(ShowTrialExp)); }
		}

		private bool _ShowLicenseExp;
		public bool ShowLicenseExp
		{
			get { return _ShowLicenseExp; }
			set { OnPropertyChanged(ref _ShowLicenseExp, value, nameof(ShowLicenseExp)); }
		}
		#endregion

		/// <summary>
		/// The flags are checked in priority order (stolen, then license expired, then trial
		/// expired), and only the first true one sets its panel and title; the last branch runs
		/// whenever none of the three held, because LicenseExpired is already known to be false
		/// there.
		/// </summary>
		public LPViewModel()
        {
			timer = new DispatcherTimer();
			// A DispatcherTimer raises Tick on the UI thread, so Timer_Tick can change view-bound
			// state and navigate directly.
			timer.Interval = TimeSpan.FromMilliseconds(2000); // 2 seconds
			timer.Tick += Timer_Tick;

			ShowSupportButton = false;
            ShowSuccessMessage = false;

			if (Globals.SoundStolen)
			{
				ShowStolen = true;
				TitleMessage = TorvoTra.Properties.Resources.Daltevia077;
			}
			else if (Globals.LicenseExpired)
			{
				ShowLicenseExp = true;
				TitleMessage = TorvoTra.Properties.Resources.Daltevia078;
			}
			else if (Globals.TrialExpired)
			{
				ShowTrialExp = true;
				ShowCheckButton = true;
				TitleMessage = TorvoTra.Properties.Resources.Daltevia076;
			}
			else if (!Globals.LicenseExpired)
			{
				ShowCheckButton = true;
				ShowEnterKey = true;
			}

			ContactSupportCommand = new RelayCommand(ContactSupport);
			PurchaseCommand = new RelayCommand(Purchase);
			EnterKeyCommand = new RelayCommand(EnterKey);
			CheckLicenseCommand = new RelayCommand(CheckLicense);
			CloseAppCommand = new RelayCommand(CloseApp);

			// Prefills the key box from a resource string before LoadLicense runs.
			LicenseInput = TorvoTra.Properties.Resources.Daltevia079;
			Setup.LoadLicense();
        }

		/// <summary>
		/// Stopping first makes the timer fire once; a second tick would navigate again.
		/// </summary>
		private void Timer_Tick(object e, EventArgs a)
		{
			timer.Stop();

			if (Setup.Settings.SetDone)
			{
				Navigate(new DalteviaViewModel());
			}
			else
			{
				Setup.ShowGameSettings();
			}
		}

		private void CheckLicense()
		{
			CheckKeyForErrors();
		}

		/// <summary>
		/// Opens the purchase page, then swaps any warning panel for the key-entry panel without
		/// touching ShowCheckButton.
		/// </summary>
		private void Purchase()
		{
			Setup.LearnMore();
			ShowStolen = false;
			ShowTrialExp = false;
			ShowLicenseExp = false;
			ShowEnterKey = true;
		}

		/// <summary>
		/// Unlike Purchase, this also brings back the check button, which CheckKeyForErrors hides
		/// before contacting the server.
		/// </summary>
		private void EnterKey()
		{
			ShowStolen = false;
			ShowTrialExp = false;
			ShowLicenseExp = false;
			ShowCheckButton = true;
			ShowEnterKey = true;
		}

		/// <summary>
		/// Sends the user to the support site, then saves the license and closes through the same
		/// call CloseApp uses.
		/// </summary>
		private void ContactSupport()
		{
			GlobalLogger.GotoSupportSite();
			Setup.SaveLicense_Close();
		}

		private void CloseApp()
        {
			// The flag is set before SaveLicense_Close so that call sees the close request.
			Globals.CloseApp = true;
			Setup.SaveLicense_Close();
		}

        /// <summary>
        /// Tests run in this order: too short, wrong prefix, too long. For example, a 10-character
        /// "ABC…" gets Daltevia081, not the prefix message, and a 20-character "EMY…" gets
        /// Daltevia083; only a 16-character key starting with "EMY" reaches the server.
        /// </summary>
        public void CheckKeyForErrors()
        {
			if (LicenseInput.Length < 16)
			{
				ShowErrorMessage = true;
				ShowSuccessMessage = false;
				LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia081;
			} 
			else if (!LicenseInput.StartsWith("EMY"))
            {
				ShowErrorMessage = true; 
				ShowSuccessMessage = false;
				LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia082;
			}
			else if (LicenseInput.Length > 16)
			{
				ShowErrorMessage = true;
				ShowSuccessMessage = false;
				LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia083;
			}
			else if (LicenseInput.Length == 16 && LicenseInput.StartsWith("EMY"))
			{
				// Hidden before the request; no branch of Getdate turns it back on, so a retry
				// needs EnterKey.
				ShowCheckButton = false;

				if (Getdate())
				{
					// KeyNumber is saved here only after Getdate has already saved LicKey and
					// LicenseStatus, and the timer then navigates two seconds later.
					Setup.Settings.KeyNumber = TorvoTra.Properties.Resources.Daltevia080;
					Setup.Settings.SaveESettings();
					timer.Start();
				}
			}
		}

		/// <summary>
		/// Builds a form POST, reads the whole reply, deserializes it and branches on it; it
		/// returns true only when both result and message match, and false for every error_code
		/// branch, unknown reply or exception.
		/// </summary>
		public bool Getdate()
        {
			try 
			{
				string baseWebsite = WebsiteDetails.BaseUrl();
				string licenseApi = LicensAPIPath;
				string aliKeyRef = LicentseAliKEY;

				string licenseKey = LicenseInput;
				string DalteviaOS_Version = Globals.DalteviaOS_Version;

				var ascii = new ASCIIEncoding();
				// ASCIIEncoding turns any non-ASCII character in the key or version into '?'
				// before sending.
				string postData = TorvoTra.Properties.Resources.Daltevia086 + licenseApi + TorvoTra.Properties.Resources.Daltevia087 + aliKeyRef + TorvoTra.Properties.Resources.Daltevia088 + licenseKey + TorvoTra.Properties.Resources.Daltevia089 + DalteviaOS_Version;
				var postBytes = ascii.GetBytes(postData);
				var request = WebRequest.Create(WebsiteDetails.BaseUrl());
				request.Method = TorvoTra.Properties.Resources.Daltevia084;
				request.ContentType = TorvoTra.Properties.Resources.Daltevia090;
				// ContentLength must be set before GetRequestStream; it equals the byte count
				// written below.
				request.ContentLength = postBytes.Length;
				var stream = request.GetRequestStream();
				stream.Write(postBytes, 0, postBytes.Length);
				stream.Close();

				string result;

				// GetResponse throws a WebException for HTTP error statuses, which ends in the
				// catch at the bottom and returns false.
				var httpWebResponse = (HttpWebResponse)request.GetResponse();

				using (var response = new StreamReader(httpWebResponse.GetResponseStream()))
				{
					result = response.ReadToEnd();
					response.Close();
				}

				var earlierResult = JsonConvert.DeserializeObject<RootObject>(result);

				var result_result = earlierResult.result;
				var result_message = earlierResult.message;
				var result_status = earlierResult.status;
				var result_product_ref = earlierResult.product_ref;
				var result_error_code = earlierResult.error_code;

				if (result_result.Equals((TorvoTra.Properties.Resources.Daltevia095)) && result_message.Equals(TorvoTra.Properties.Resources.Daltevia091))
                {
					ShowSuccessMessage = true;
					ShowErrorMessage = false;
					ShowSupportButton = false;
					Setup.Settings.LicKey = LicenseInput;

					// The sound file is looked up in the install folder; a missing file or a
					// playback failure is only logged and does not stop activation.
					string mp3Path = Path.Combine(GlobalLogger.InstalledPath(), TorvoTra.Properties.Resources.Daltevia085);

					if (File.Exists(mp3Path))
					{
						try
						{
							AudioPlaybackEngine.Instance.PlaySound(mp3Path);
						}
						catch (Exception)
						{
							GlobalLogger.Mp3PlaybackError();
						}
					}
					else
					{
						GlobalLogger.CantFindMp3Error(mp3Path);
					}

					// LicKey and LicenseStatus are persisted together by this one save.
					Setup.Settings.LicenseStatus = TorvoTra.Properties.Resources.Daltevia095;
					Setup.Settings.SaveESettings();

					return true;
				}
				else if (result_error_code.Equals(TorvoTra.Properties.Resources.Daltevia096))
                {
					ShowErrorMessage = true;
					ShowSuccessMessage = false;
					ShowCheckButton = false;
					ShowSupportButton = true;
					Setup.Settings.LicKey = TorvoTra.Properties.Resources.Daltevia080;
					LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia099;

					return false;
                }
				else if (result_error_code.Equals(TorvoTra.Properties.Resources.Daltevia097))
                {
					ShowErrorMessage = true;
					ShowSuccessMessage = false;
					ShowCheckButton = false;
					ShowSupportButton = true;
					Setup.Settings.LicKey = TorvoTra.Properties.Resources.Daltevia080;
					LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia100;

					return false;
				}
				else if (result_error_code.Equals(TorvoTra.Properties.Resources.Daltevia098))
                {
					Globals.CloseApp = true;
					Setup.SaveLicense_Close();
					return false;
				}
				else if (result_error_code.Equals(TorvoTra.Properties.Resources.Daltevia074))
				{
					Setup.Settings.KeyNumber = TorvoTra.Properties.Resources.Daltevia080;
					Setup.Settings.SaveESettings();
					ShowErrorMessage = true;
					ShowCheckButton = false;
					ShowSuccessMessage = false;
					ShowSupportButton = true;
					LicenseErrorMessage = TorvoTra.Properties.Resources.Daltevia101;

					return false;
				}
				else
				{
					// For an unrecognised reply only a log entry is made; the screen flags stay as
					// they were, with the check button hidden.
					GlobalLogger.GeneralError(TorvoTra.Properties.Resources.Daltevia094, TorvoTra.Properties.Resources.Daltevia102);
					return false;
				}
			} 
			catch (Exception ex) 
			{ 
				GlobalLogger.WebsiteError(ex.Message);
				return false;
			}
		}
	}
}
