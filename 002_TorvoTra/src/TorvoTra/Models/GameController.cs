/*
 * Holds one controller name as a property that raises a change notice under the name
 * ControllerName.
 */
using SimpleWPF.Components;
namespace TorvoTra.Models
{
	public class GameController : ObservableObject
	{
		public string ControllerName
		{
			get => controllerName;
			set => base.OnPropertyChanged<string>(ref controllerName, value, "ControllerName");
		}
		private string controllerName;
	}
}
