/*
 * Groups four category enums under one class. The class holds no data and its constructor does
 * nothing, so the enums are reached as CatEnum.CharacterCats and so on.
 */
namespace PluginDesigner.Models
{
    public class CatEnum
    {
        public CatEnum()
        {
        }

        /// <summary>
        /// Members are numbered from 0, so a name shared across enums has different values:
        /// CharacterCats.Displays is 4, while InterfaceCats.Displays is 1. Compare such values
        /// within one enum or by name.
        /// </summary>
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

        public enum InterfaceCats
        {
            Wheels,
            Displays,
            Knobs,
            Buttons,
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
