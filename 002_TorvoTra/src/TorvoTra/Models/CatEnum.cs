/*
 * Groups four category enums, each numbered from zero on its own, so the shared name Misc is 11,
 * 4, 4 and 10 respectively.
 */
namespace TorvoTra.Models
{
	public class CatEnum
	{
		public enum CharacterCats
		{
			Weapons,
			Movement,
			Tools,
			Camera,
			Displays,
			Items,
			Maps,
			Medical,
			Crafting,
			Special,
			Role,
			Misc
		}

		public enum MiscCats
		{
			Tools,
			Apps,
			Browser,
			Games,
			Misc
		}

		public enum InterfaceCats
		{
			Wheels,
			Displays,
			Knobs,
			Buttons,
			Misc
		}

		public enum VehicleCats
		{
			Power,
			Targeting,
			Shields,
			Flight,
			Weapons,
			Systems,
			Displays,
			Camera,
			Special,
			Role,
			Misc
		}
	}
}
