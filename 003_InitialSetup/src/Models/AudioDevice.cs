/*
 * Bindable model for one input device name, whose setter routes through ObservableObject's
 * OnPropertyChanged.
 */
using SimpleWPF.Components;

namespace InitialSetup.Models
{
	public class AudioDevice : ObservableObject
	{
        private string _InputName;

        public string InputName
		{
			get
			{
				return _InputName;
			}
			set
			{
				OnPropertyChanged(ref _InputName, value, nameof(InputName));
			}
		}
	}
}
