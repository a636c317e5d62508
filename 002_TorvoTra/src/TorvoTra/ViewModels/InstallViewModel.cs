/*
 * Drives a license activation screen. Check validates the typed key locally, and only a key
 * exactly 16 characters long that starts with "E" reaches GetData, which posts it as a form to the
 * activation endpoint and maps the JSON reply onto the bound flags and messages. Results are
 * persisted through ECoreData on the aliased Setup class, whose KeyNumber both gates GetData and
 * is written after a successful activation. A success starts a two-second one-shot timer that
 * reveals the continue button, and Done then either navigates onward or asks Setup to set the
 * default path.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Input;
using System.Windows.Threading;
using TorvoTra.ECORE;
using TorvoTra.Services;
using Newtonsoft.Json;
using SimpleWPF.Dialog;
using SimpleWPF.Input;
using SimpleWPF.ViewModels;
using Path = System.IO.Path;

namespace TorvoTra.ViewModels
{
    using TorvoTra = global::TorvoTra.Setup;

    /// <summary>
    /// 활성화 화면 뷰모델
    /// </summary>
    public class InstallViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// 자동 확인 타이머
        /// </summary>
        private DispatcherTimer _timer;

        /// <summary>
        /// 활성화 요청 이름
        /// </summary>
        private const string MLM = "slm_activate";

        /// <summary>
        /// 라이선스 서버 키
        /// </summary>
        private const string LK = "YOUR_LICENSE_SECRET_KEY";

        /// <summary>
        /// 아이템 참조
        /// </summary>
        private const string ItemReference = "YOUR_ITEM_REFERENCE";

        /// <summary>
        /// 윈도우 다이얼로그 서비스
        /// </summary>
        private readonly WindowDialogService _windowDialogService;

        /// <summary>
        /// 다이얼로그 윈도우
        /// </summary>
        private readonly DialogWindow _dialogview;

        /// <summary>
        /// 다이얼로그 서비스
        /// </summary>
        private readonly DialogService _dialogService;

        #region Properties

        /// <summary>
        /// 지원 센터 연결
        /// </summary>
        public ICommand ContactSupportCommand { get; private set; }

        /// <summary>
        /// 라이선스 완료
        /// </summary>
        public ICommand LicenseCompleteCommand { get; private set; }

        /// <summary>
        /// 라이센스 검증
        /// </summary>
        public ICommand CheckLicenseCommand { get; private set; }

        /// <summary>
        /// App Close
        /// </summary>
        public ICommand CloseAppCommand { get; private set; }

        private bool _showErrorMsg;

        /// <summary>
        /// 오류메세지 표시 여부
        /// </summary>
        public bool ShowErrorMessage
        {
            get => _showErrorMsg;
            set => OnPropertyChanged(ref _showErrorMsg, value);
        }

        private bool _showInstBarToggle;

        /// <summary>
        /// 인스트럭션 바 표시 여부 
        /// </summary>
        public bool ShowInstBarToggle
        {
            get => _showInstBarToggle;
            set
            {
                // The backing field is written before the branches, so the checks below read the
                // new value back through the getter.
                OnPropertyChanged(ref _showInstBarToggle, value);
                // Turning the toggle on persists ShowInstructions, opens the help panel and hides
                // the warning; turning it off does the reverse, so after any set these three
                // follow the toggle.
                if (ShowInstBarToggle == true)
                {
                    TorvoTra.ECoreData.ShowInstructions = true;
                    ShowHelp = true;
                    ShowInstructionsWarning = false;
                }
                else if (ShowInstBarToggle == false)
                {
                    TorvoTra.ECoreData.ShowInstructions = false;
                    ShowHelp = false;
                    ShowInstructionsWarning = true;
                }

                // The help text is replaced on every set, in either direction, so whatever help
                // text was showing before is overwritten.
                HelpContent =
                    "When ON, Daltevia will read each instruction to you as you navigate around the software.\nYou don't have to activate this, as there are instructions below, but it helps with the initial installation.";
            }
        }

        private string _licenseErrorMsg;

        /// <summary>
        /// 라이선스 에러 메세지
        /// </summary>
        public string LicenseErrorMessage
        {
            get => _licenseErrorMsg;
            set => OnPropertyChanged(ref _licenseErrorMsg, value);
        }


        private string _eLicenseKey;

        /// <summary>
        /// E 라이선스 키
        /// </summary>
        public string ELicenseKey
        {
            get => _eLicenseKey;
            set => OnPropertyChanged(ref _eLicenseKey, value);
        }

        private bool _showSupportBtn;

        /// <summary>
        /// Show Support Button
        /// </summary>
        public bool ShowSupportButton
        {
            get => _showSupportBtn;
            set => OnPropertyChanged(ref _showSupportBtn, value);
        }

        private bool _showContinueBtn;

        /// <summary>
        /// Show Continue Button
        /// </summary>
        public bool ShowContinueButton
        {
            get => _showContinueBtn;
            set => OnPropertyChanged(ref _showContinueBtn, value);
        }

        private bool _showInstructionsWarning;

        /// <summary>
        /// 인스트럭션 사용 경고 메세지 표시 여부
        /// </summary>
        public bool ShowInstructionsWarning
        {
            get => _showInstructionsWarning;
            set => OnPropertyChanged(ref _showInstructionsWarning, value);
        }

        private bool _showCheckButton;

        /// <summary>
        /// 확인 버튼 표시 여부
        /// </summary>
        public bool ShowCheckButton
        {
            get => _showCheckButton;
            set => OnPropertyChanged(ref _showCheckButton, value);
        }

        private bool _showSuccessMsg;

        /// <summary>
        /// Show Success Message
        /// </summary>
        public bool ShowSuccessMessage
        {
            get => _showSuccessMsg;
            set => OnPropertyChanged(ref _showSuccessMsg, value);
        }

        private bool _showEULAView;

        /// <summary>
        /// EULA 화면 표시 여부
        /// </summary>
        public bool ShowEULAView
        {
            get => _showEULAView;
            set => OnPropertyChanged(ref _showEULAView, value);
        }

        private bool _showWelcomeView;

        /// <summary>
        /// 웰컴 화면 표시 여부
        /// </summary>
        public bool ShowLicenseRegisterView
        {
            // Reads and writes the _showWelcomeView field, so the field name and the property name
            // differ.
            get => _showWelcomeView;
            set => OnPropertyChanged(ref _showWelcomeView, value);
        }

        private string _myHelpContent;

        /// <summary>
        /// HELP 콘텐츠
        /// </summary>
        public string HelpContent
        {
            get => _myHelpContent;
            set => OnPropertyChanged(ref _myHelpContent, value);
        }

        private bool _myShowHelp;

        /// <summary>
        /// HELP SHOW
        /// </summary>
        public bool ShowHelp
        {
            get => _myShowHelp;
            set => OnPropertyChanged(ref _myShowHelp, value);
        }

        #endregion

        #region 생성자

        /// <summary>
        /// 생성자
        /// </summary>
        public InstallViewModel()
        {
            // 라이선스 키 채우기
            ELicenseKey = String.Empty;

            // 초기화 없이 라이선스 키를 만드려고 할 경우를 대비해 화면을 강제로 변경합니다.
            ShowLicenseRegisterView = true;

            // Works as a one-shot delay: the tick handler stops the timer, so each Start after a
            // successful activation shows the continue button once, 2000 ms later.
            _timer = new DispatcherTimer();
            _timer.Tick += _timer_Tick;
            _timer.Interval = TimeSpan.FromMilliseconds(2000);

            // Starting state: only the check button is offered; support and continue appear later
            // depending on the server reply.
            ShowContinueButton = false;
            ShowCheckButton = true;
            ShowSupportButton = false;
            ShowHelp = false;

            // Each command wraps a private method; CheckLicenseCommand is the only path from the
            // view into validation and the network call.
            ContactSupportCommand = new RelayCommand(ShowSupportSite);
            CloseAppCommand = new RelayCommand(CloseApp);
            CheckLicenseCommand = new RelayCommand(Check);
            LicenseCompleteCommand = new RelayCommand(Done);

            _dialogview = new DialogWindow();
            _dialogService = new DialogService(_dialogview);

            // This runs before the assignment below, so the welcome text set at the end of the
            // constructor replaces any help text that CheckInstruction or the toggle setter wrote.
            CheckInstruction();

            _windowDialogService = new WindowDialogService();

            HelpContent =
                "This product ships with its own license system.\nIf you ordered a product key with this product, enter it into the field, then click CHECK LICENSE.\nElse, and to activate the 30 day free trial, CLICK CHECK LICENSE.";
        }

        /// <summary>
        /// Stopping the timer here keeps it from firing again every 2 seconds after the first tick.
        /// </summary>
        private void _timer_Tick(object sender, EventArgs e)
        {
            ShowContinueButton = true;
            _timer.Stop();
        }


        #endregion

        #region 메서드

        /// <summary>
        /// 서포트 사이트 보기
        /// </summary>
        private void ShowSupportSite()
        {
            // Opens the support site and then closes the application through Setup, so the user
            // leaves this screen entirely.
            TorvoTra.ErrorHandler.GotoSupportSite();
            TorvoTra.Close();
        }

        /// <summary>
        /// 라이선스 키 검사
        /// </summary>
        private void Check()
        {
            // Delegates to CheckKeyForErrors, which holds both the local checks and the call into
            // GetData.
            CheckKeyForErrors();
        }


        /// <summary>
        /// 완료를 연결
        /// </summary>
        private void Done()
        {
            // SetDone decides between moving to the next view model and asking Setup to set and
            // check the default path.
            if (TorvoTra.ECoreData.SetDone)
            {
                Navigate(new DalteviaViewModel());
            }
            else
            {
                TorvoTra.SetAndCheckDefaultPath();
            }
        }

        /// <summary>
        /// 앱 닫기
        /// </summary>
        private void CloseApp()
        {
            TorvoTra.Close();
        }

        /// <summary>
        /// 키 에러 검사
        /// </summary>
        public void CheckKeyForErrors()
        {
            // The branches are tried in order, so the first matching message wins: "E12" gets the
            // 16-character message, a 16-character key starting with "X" gets the letter-E
            // message, and a 17-character key starting with "E" gets the too-long message. The
            // prefix test is case sensitive, so a key starting with lowercase "e" fails.
            if (ELicenseKey.Length < 16)
            {
                ShowErrorMessage = true;
                ShowSuccessMessage = false;

                LicenseErrorMessage = "Please enter your 16 character Key";
            }
            else if (!ELicenseKey.StartsWith("E"))
            {
                ShowErrorMessage = true;
                ShowSuccessMessage = false;

                LicenseErrorMessage = "Please enter a valid key - it should begin with the letter E";
            }
            else if (ELicenseKey.Length > 16)
            {
                ShowErrorMessage = true;
                ShowSuccessMessage = false;

                LicenseErrorMessage = "Please check your key - it should be 16 characters long only";
            }
            else if (ELicenseKey.Length == 16 && ELicenseKey.StartsWith("E"))
            {
                // ShowCheckButton is cleared before GetData runs and nothing in this method sets
                // it back, whatever the result.
                ShowCheckButton = false;

                // 라이선스 검증 성공
                if (GetData())
                {
                    // KeyNumber is written and saved only when GetData returns true; GetData
                    // itself refuses to proceed while KeyNumber is the empty string.
                    TorvoTra.ECoreData.KeyNumber = LK;
                    TorvoTra.ECoreData.SaveESettings();
                }
            }
        }


        /// <summary>
        /// 라이선스 키를 서버로 보내 활성화하고 응답을 받습니다.
        /// </summary>
        /// <returns>활성화 성공 여부</returns>
        public bool GetData()
        {
            try
            {
                // The endpoint comes from the resources helper; the body is sent as a URL-encoded
                // form post.
                var request = (HttpWebRequest)WebRequest.Create(DalteviaResources.GetActivate());
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";

                // The body is four name=value pairs joined by &, with the values inserted as they
                // stand; for the key EABCDEFGHIJKLMNO the third pair reads
                // license_key=EABCDEFGHIJKLMNO.
                string postData =
                    "request=" + MLM +
                    "&item_reference=" + ItemReference +
                    "&license_key=" + ELicenseKey +
                    "&product_reference=" + TorvoTra.ProductReference;

                ASCIIEncoding encoding = new ASCIIEncoding();
                var postBytes = encoding.GetBytes(postData);

                // ContentLength has to equal the bytes actually written; ASCII gives one byte per
                // character, so a 120-character body sends 120 bytes.
                request.ContentLength = postBytes.Length;
                Stream postRequestStream = request.GetRequestStream();

                postRequestStream.Write(postBytes, 0, postBytes.Length);
                postRequestStream.Close();

                // GetResponse throws a WebException on an error status or a network failure, and
                // the catch at the end turns that into a website error and a false result.
                var myAwesomeResponse = (HttpWebResponse)request.GetResponse();

                var sr = new StreamReader(myAwesomeResponse.GetResponseStream());
                var jsonResponse = sr.ReadToEnd();
                sr.Close();


                // The reply is deserialized into the nested RootObject; only result, message and
                // error_code are used below.
                RootObject obj = JsonConvert.DeserializeObject<RootObject>(jsonResponse);

                var result = obj.result;
                var message = obj.message;
                var errCode = obj.error_code;

                // This test runs after the round trip. If the stored KeyNumber is the empty
                // string, the reply is ignored, EmergencyFlag is raised, LicKey is cleared and
                // false is returned. Within this class only a successful call sets KeyNumber
                // again, so once it is empty every later call stops here.
                if (TorvoTra.ECoreData.KeyNumber == "")
                {
                    ShowErrorMessage = true;
                    LicenseErrorMessage = "Please Check Your License And Try Again";

                    TorvoTra.EmergencyFlag = true;

                    TorvoTra.ECoreData.LicKey = "";

                    return false;
                }

                // 키 활성화에 성공한 경우
                if (result.Equals("success") && message.Equals("Product Successfully activated"))
                {
                    ShowSuccessMessage = true;
                    ShowErrorMessage = false;
                    ShowSupportButton = false;


                    // Only this branch stores the typed key in LicKey; every failure branch below
                    // sets it to the empty string.
                    TorvoTra.ECoreData.LicKey = ELicenseKey;


                    // 성공 사운드 생성
                    string MYSoundFilePath = Path.Combine(DalteviaResources.GetCorePath(), "success.mp3");

                    // A missing or unplayable sound file is reported through the error handler,
                    // but the method still starts the timer and returns true.
                    if (File.Exists(MYSoundFilePath))
                    {
                        try
                        {
                            AudioPlaybackEngine.Instance.PlaySound(MYSoundFilePath);
                        }
                        catch (Exception)
                        {
                            TorvoTra.ErrorHandler.Mp3PlaybackError();
                        }
                    }
                    else
                    {
                        TorvoTra.ErrorHandler.CantFindMp3Error(MYSoundFilePath);
                    }

                    _timer.Start();

                    return true;
                }

                // 키를 찾을 수 없는 경우
                if (errCode.Equals("E_301"))
                {
                    ShowContinueButton = false;
                    ShowErrorMessage = true;
                    ShowCheckButton = false;
                    ShowSupportButton = true;

                    TorvoTra.ECoreData.LicKey = "";
                    LicenseErrorMessage =
                        "License key not found. Please check your key and network connection and try again";

                    return false;
                }

                // 라이선스가 차단된 경우
                if (errCode.Equals("E_302"))
                {
                    ShowContinueButton = false;
                    ShowErrorMessage = true;
                    ShowCheckButton = false;
                    ShowSupportButton = true;

                    TorvoTra.ECoreData.LicKey = "";
                    LicenseErrorMessage = "Blocked distribution license";

                    return false;
                }

                // Clears LicKey and closes the application without setting any message on this
                // view model.
                if (errCode.Equals("E_102"))
                {
                    TorvoTra.ECoreData.LicKey = "";

                    TorvoTra.Close();

                    return false;
                }

                // Clears KeyNumber and saves it, so the next GetData call stops at the empty-key
                // check above even if the server would now accept the key.
                if (errCode.Equals("E_401"))
                {
                    TorvoTra.ECoreData.KeyNumber = "";

                    TorvoTra.ECoreData.SaveESettings();

                    ShowErrorMessage = true;
                    ShowCheckButton = false;
                    ShowSuccessMessage = false;
                    ShowSupportButton = true;
                    LicenseErrorMessage = "Please Check Your License And Try Again";

                    return false;
                }

                // Reached for a reply that is neither a success nor one of the four handled codes;
                // the method still returns false.
                TorvoTra.ErrorHandler.GeneralError("Something went wrong",
                    "We could not locate or register your license with Daltevia AAC.");

                return false;
            }
            catch (Exception ex)
            {
                // Every exception raised during the request or the parsing ends here, including a
                // null result or error_code.
                TorvoTra.ErrorHandler.WebsiteError(ex.Message);

                return false;
            }
        }

        /// <summary>
        /// 인스트럭션 바 체크
        /// </summary>
        private void CheckInstruction()
        {
            // 표시하도록 설정할 수 있습니다.
            ShowInstBarToggle = TorvoTra.ECoreData.ShowInstructions;

            // 인스트럭션에 따라 인스트럭션 바 on/off
            if (TorvoTra.ECoreData.ShowInstructions)
            {
                // Setting ShowInstBarToggle above has already set ShowHelp and written the same
                // value back to ECoreData; this branch only swaps in the longer help text, which
                // the constructor later replaces.
                ShowHelp = true;
                HelpContent =
                    "When ON, Daltevia will read each instruction to you as you navigate around the software.\nYou can skip this for now - below are instructions you can read, and once the program is configured, and you've exited the installation, you can click on ALT-F5 for helper options to turn the audio on.";
            }
            else //표시하지 않을 수도 있습니다.
            {
                ShowHelp = false;
            }
        }

        /// <summary>
        /// One entry of the registered_domains array in the activation reply; this class never
        /// reads its fields.
        /// </summary>
        public class RegisteredDomain
        {
            public string id { get; set; }
            public string lic_key_id { get; set; }
            public string lic_key { get; set; }
            public string registered_domain { get; set; }
        }

        /// <summary>
        /// Newtonsoft matches JSON names to these properties without regard to case by default, and
        /// fields missing from the reply stay null. The date fields are kept as raw strings and are
        /// not parsed.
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
            public List<RegisteredDomain> registered_domains { get; set; }
            public string date_created { get; set; }
            public string date_renewed { get; set; }
            public string date_expiry { get; set; }
        }

        #endregion
    }
}
