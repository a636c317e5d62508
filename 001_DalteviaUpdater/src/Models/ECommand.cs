/*
 * Defines the bindable ECommand record and, nested inside it, the EAction records held in its
 * ActionList. Every property follows the same pattern: the getter returns a private backing field,
 * and the setter passes that field by reference to ObservableObject.OnPropertyChanged, which
 * stores the value and raises the change notification for bindings. The classes hold no logic. No
 * related properties are tied together and no value is checked, so whoever fills an ECommand
 * decides which combinations are valid.
 */
namespace DalteviaUpdater.Models
{
    using SimpleWPF.Components;
    using System.Collections.ObjectModel;

    /// <summary>
    /// No constructor is declared, so a new instance starts with null strings, false flags and a
    /// null ActionList.
    /// </summary>
    public class ECommand : ObservableObject
    {
        private string _spknCmd;
        public string SpknCmd
        {
            get { return _spknCmd; }
            set { OnPropertyChanged(ref _spknCmd, value); }
        }

        private string _cat;
        public string Cat
        {
            get { return _cat; }
            set { OnPropertyChanged(ref _cat, value); }
        }

        /// <summary>
        /// SimCmd, HasSimCmds and Partof are independent fields, and setting one never updates the
        /// others.
        /// </summary>
        private bool _simCmd;
        public bool SimCmd
        {
            get { return _simCmd; }
            set { OnPropertyChanged(ref _simCmd, value); }
        }

        private string _partof;
        public string Partof
        {
            get { return _partof; }
            set { OnPropertyChanged(ref _partof, value); }
        }

        private bool _hasSimCmds;
        public bool HasSimCmds
        {
            get { return _hasSimCmds; }
            set { OnPropertyChanged(ref _hasSimCmds, value); }
        }

        /// <summary>
        /// HasRevCmd neither clears nor requires RevCmd and RevMp3; each of them is stored as
        /// given.
        /// </summary>
        private bool _hasRevCmd;
        public bool HasRevCmd
        {
            get { return _hasRevCmd; }
            set { OnPropertyChanged(ref _hasRevCmd, value); }
        }

        private bool _isOppositeCmd;
        public bool IsOppositeCmd
        {
            get { return _isOppositeCmd; }
            set { OnPropertyChanged(ref _isOppositeCmd, value); }
        }

        private string _revCmd;
        public string RevCmd
        {
            get { return _revCmd; }
            set { OnPropertyChanged(ref _revCmd, value); }
        }

        private string _revMp3;
        public string RevMp3
        {
            get { return _revMp3; }
            set { OnPropertyChanged(ref _revMp3, value); }
        }

        /// <summary>
        /// HasChangeMode and ModeToChangeTo are likewise set separately from each other.
        /// </summary>
        private bool _hasChangeMode;
        public bool HasChangeMode
        {
            get { return _hasChangeMode; }
            set { OnPropertyChanged(ref _hasChangeMode, value); }
        }

        private string _modeToChangeTo;
        public string ModeToChangeTo
        {
            get { return _modeToChangeTo; }
            set { OnPropertyChanged(ref _modeToChangeTo, value); }
        }

        private bool _hasRevAction;
        public bool HasRevAction
        {
            get { return _hasRevAction; }
            set { OnPropertyChanged(ref _hasRevAction, value); }
        }

        private string _descrip;
        public string Descrip
        {
            get { return _descrip; }
            set { OnPropertyChanged(ref _descrip, value); }
        }

        private string _critNotes;
        public string CritNotes
        {
            get { return _critNotes; }
            set { OnPropertyChanged(ref _critNotes, value); }
        }

        private bool _hasCBB;
        public bool HasCBB
        {
            get { return _hasCBB; }
            set { OnPropertyChanged(ref _hasCBB, value); }
        }

        /// <summary>
        /// The three button fields and BtnType are plain strings, and no format is enforced here.
        /// </summary>
        private string _xBoxButton;
        public string XBoxButton
        {
            get { return _xBoxButton; }
            set { OnPropertyChanged(ref _xBoxButton, value); }
        }

        private string _joy1Button;
        public string Joy1Button
        {
            get { return _joy1Button; }
            set { OnPropertyChanged(ref _joy1Button, value); }
        }

        private string _joy2Button;
        public string Joy2Button
        {
            get { return _joy2Button; }
            set { OnPropertyChanged(ref _joy2Button, value); }
        }

        private string _btnType;
        public string BtnType
        {
            get { return _btnType; }
            set { OnPropertyChanged(ref _btnType, value); }
        }

        /// <summary>
        /// Replacing the whole collection raises PropertyChanged. Adding or removing items is
        /// reported only by the collection's own CollectionChanged event.
        /// </summary>
        private ObservableCollection<EAction> _actionList;
        public ObservableCollection<EAction> ActionList
        {
            get { return _actionList; }
            set { OnPropertyChanged(ref _actionList, value); }
        }

        /// <summary>
        /// Nested, so outside code names it ECommand.EAction. It uses the same backing-field
        /// pattern as its outer class.
        /// </summary>
        public class EAction : ObservableObject
        {
            private string _eType;
            public string EType
            {
                get { return _eType; }
                set { OnPropertyChanged(ref _eType, value); }
            }

            private string _eValue;
            public string EValue
            {
                get { return _eValue; }
                set { OnPropertyChanged(ref _eValue, value); }
            }

            /// <summary>
            /// EHold and ERepeat accept any int, including zero and negative values; no range is
            /// checked here.
            /// </summary>
            private int _eHold;
            public int EHold
            {
                get { return _eHold; }
                set { OnPropertyChanged(ref _eHold, value); }
            }

            private int _eRepeat;
            public int ERepeat
            {
                get { return _eRepeat; }
                set { OnPropertyChanged(ref _eRepeat, value); }
            }

            private string _keyLock;
            public string KeyLock
            {
                get { return _keyLock; }
                set { OnPropertyChanged(ref _keyLock, value); }
            }

            /// <summary>
            /// Flag1 and Flag2 are strings rather than booleans, so their meaning rests on whatever
            /// text callers store in them.
            /// </summary>
            private string _flag1;
            public string Flag1
            {
                get { return _flag1; }
                set { OnPropertyChanged(ref _flag1, value); }
            }

            private string _flag2;
            public string Flag2
            {
                get { return _flag2; }
                set { OnPropertyChanged(ref _flag2, value); }
            }
        }
    }



}
