/*
 * Models one command and the actions it holds, as notifying properties for binding. ECommand keeps
 * the command's text, flags and button names. Its ActionList holds EAction items, each with a
 * type, a value, hold and repeat counts, a key lock and two flags. Every setter reports its change
 * through the base class's OnPropertyChanged, and no property checks or updates another.
 */
using System.Collections.ObjectModel;
using SimpleWPF.Components;

namespace PluginDesigner.Models
{
    public class ECommand: ObservableObject
    {
        private string _spknCmd;
        private string _cat;
        /// <summary>
        /// SimCmd and HasSimCmds are separate flags, and setting one never changes the other.
        /// </summary>
        private bool _simCmd;
        private string _partof;
        private bool   _hasSimCmds;
        /// <summary>
        /// Each Has flag is independent of its text value. HasRevCmd can be true while RevCmd is
        /// null, and turning the flag off does not clear RevCmd.
        /// </summary>
        private bool _hasRevCmd;
        private bool _isOppositeCmd;
        private string _revCmd;
        private string _revMp3;
        /// <summary>
        /// The same holds for HasChangeMode and ModeToChangeTo: either one can be set without the
        /// other.
        /// </summary>
        private bool _hasChangeMode;
        private string _modeToChangeTo;
        private bool _hasRevAction;
        private string _descrip;
        private string _critNotes;
        private bool _hasCBB;
        private string _xBoxButton;
        private string _joy1Button;
        private string _joy2Button;
        private string _btnType;
        /// <summary>
        /// Has no initializer, so ActionList is null until a collection is assigned. Code that adds
        /// actions must check for null or create the collection first.
        /// </summary>
        private ObservableCollection<EAction> _actionList;

        public string SpknCmd
        {
            get { return _spknCmd; }
            set { this.OnPropertyChanged(ref _spknCmd, value); }
        }

        public string Cat
        {
            get { return _cat; }
            set { this.OnPropertyChanged(ref _cat, value); }
        }

        public bool SimCmd
        {
            get { return _simCmd; }
            set { this.OnPropertyChanged(ref _simCmd, value); }
        }

        public string Partof
        {
            get { return _partof; }
            set { this.OnPropertyChanged(ref _partof, value); }
        }

        public bool HasSimCmds
        {
            get { return _hasSimCmds; }
            set { this.OnPropertyChanged(ref _hasSimCmds, value); }
        }

        public bool HasRevCmd
        {
            get { return _hasRevCmd; }
            set { this.OnPropertyChanged(ref _hasRevCmd, value); }
        }

        public bool IsOppositeCmd
        {
            get { return _isOppositeCmd; }
            set { this.OnPropertyChanged(ref _isOppositeCmd, value); }
        }

        public string RevCmd
        {
            get { return _revCmd; }
            set { this.OnPropertyChanged(ref _revCmd, value); }
        }

        public string RevMp3
        {
            get { return _revMp3; }
            set { this.OnPropertyChanged(ref _revMp3, value); }
        }

        public bool HasChangeMode
        {
            get { return _hasChangeMode; }
            set { this.OnPropertyChanged(ref _hasChangeMode, value); }
        }

        public string ModeToChangeTo
        {
            get { return _modeToChangeTo; }
            set { this.OnPropertyChanged(ref _modeToChangeTo, value); }
        }

        public bool HasRevAction
        {
            get { return _hasRevAction; }
            set { this.OnPropertyChanged(ref _hasRevAction, value); }
        }

        public string Descrip
        {
            get { return _descrip; }
            set { this.OnPropertyChanged(ref _descrip, value); }
        }

        public string CritNotes
        {
            get { return _critNotes; }
            set { this.OnPropertyChanged(ref _critNotes, value); }
        }

        public bool HasCBB
        {
            get { return _hasCBB; }
            set { this.OnPropertyChanged(ref _hasCBB, value); }
        }

        public string XBoxButton
        {
            get { return _xBoxButton; }
            set { this.OnPropertyChanged(ref _xBoxButton, value); }
        }

        public string Joy1Button
        {
            get { return _joy1Button; }
            set { this.OnPropertyChanged(ref _joy1Button, value); }
        }

        public string Joy2Button
        {
            get { return _joy2Button; }
            set { this.OnPropertyChanged(ref _joy2Button, value); }
        }

        public string BtnType
        {
            get { return _btnType; }
            set { this.OnPropertyChanged(ref _btnType, value); }
        }

        /// <summary>
        /// Assigning a new collection raises this property's notification. Adding or removing items
        /// raises only the collection's own CollectionChanged event.
        /// </summary>
        public ObservableCollection<EAction> ActionList
        {
            get { return _actionList; }
            set { this.OnPropertyChanged(ref _actionList, value); }
        }

        /// <summary>
        /// A nested type, so code outside the class names it ECommand.EAction.
        /// </summary>
        public class EAction: ObservableObject
        {
            private string _eType;
            private string _eValue;
            /// <summary>
            /// EHold and ERepeat default to 0. No range is enforced, so a negative value is stored
            /// as given.
            /// </summary>
            private int _eHold;
            private int _eRepeat;
            /// <summary>
            /// KeyLock, Flag1 and Flag2 all start null.
            /// </summary>
            private string _keyLock;
            private string _flag1;
            private string _flag2;

            public string EType
            {
                get { return _eType; }
                set { this.OnPropertyChanged(ref _eType, value); }
            } 

            public string EValue
            {
                get { return _eValue; }
                set { this.OnPropertyChanged(ref _eValue, value); }
            }

            public int EHold
            {
                get { return _eHold; }
                set { this.OnPropertyChanged(ref _eHold, value); }
            }

            public int ERepeat
            {
                get { return _eRepeat; }
                set { this.OnPropertyChanged(ref _eRepeat, value); }
            }

            public string KeyLock
            {
                get { return _keyLock; }
                set { this.OnPropertyChanged(ref _keyLock, value); }
            }

            public string Flag1
            {
                get { return _flag1; }
                set { this.OnPropertyChanged(ref _flag1, value); }
            }

            public string Flag2
            {
                get { return _flag2; }
                set { this.OnPropertyChanged(ref _flag2, value); }
            }
        }
    }
}
