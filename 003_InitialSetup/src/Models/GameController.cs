/*
 * Bindable model holding one controller name; ControllerName is backed by _daGameController and
 * set through ObservableObject's OnPropertyChanged.
 */
using SimpleWPF.Components;

namespace InitialSetup.Models
{
	public class GameController : ObservableObject
	{
        #region GameController Members

        private string _daGameController;


		public string ControllerName
		{
			get
			{
				return _daGameController;
			}
			set
			{
                // nameof passes the property's name, not the backing field's, so the name stays in
                // step if ControllerName is renamed.
                OnPropertyChanged(ref _daGameController, value, nameof(ControllerName));
			}
		}

        #endregion
    }
}
