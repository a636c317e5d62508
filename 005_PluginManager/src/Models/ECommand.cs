/*
 * Holds one command entry as a bindable object: text, flag and button properties, plus an ordered
 * list of EAction steps defined in the nested class. Every setter hands its backing field by
 * reference, the new value and the property's own name to the OnPropertyChanged helper inherited
 * from ObservableObject. The class holds no logic of its own. Nothing keeps a Has... flag in step
 * with its companion string, and nothing checks that strings are filled in or that ints fall in
 * any range.
 */
using System.Collections.ObjectModel;
using SimpleWPF.Components;

namespace PluginManager.Models
{
    public class ECommand : ObservableObject
    {
        private string _SpknCmd;
        public string SpknCmd
        {
            get { return _SpknCmd; }
            set { OnPropertyChanged(ref _SpknCmd, value, nameof(SpknCmd)); }
        }

        private string _Cat;
        public string Cat
        {
            get { return _Cat; }
            set { OnPropertyChanged(ref _Cat, value, nameof(Cat)); }
        }

        /// <summary>
        /// SimCmd and HasSimCmds are independent bools, so setting one never changes the other.
        /// </summary>
        private bool _SimCmd;
        public bool SimCmd
        {
            get { return _SimCmd; }
            set { OnPropertyChanged(ref _SimCmd, value, nameof(SimCmd)); }
        }

        private string _Partof;
        public string Partof
        {
            get { return _Partof; }
            set { OnPropertyChanged(ref _Partof, value, nameof(Partof)); }
        }

        private bool _HasSimCmds;
        public bool HasSimCmds
        {
            get { return _HasSimCmds; }
            set { OnPropertyChanged(ref _HasSimCmds, value, nameof(HasSimCmds)); }
        }

        /// <summary>
        /// HasRevCmd is not derived from RevCmd, so a command can carry RevCmd text while this is
        /// false. Readers should test the flag and the string separately.
        /// </summary>
        private bool _HasRevCmd;
        public bool HasRevCmd
        {
            get { return _HasRevCmd; }
            set { OnPropertyChanged(ref _HasRevCmd, value, nameof(HasRevCmd)); }
        }

        private bool _IsOppositeCmd;
        public bool IsOppositeCmd
        {
            get { return _IsOppositeCmd; }
            set { OnPropertyChanged(ref _IsOppositeCmd, value, nameof(IsOppositeCmd)); }
        }

        private string _RevCmd;
        public string RevCmd
        {
            get { return _RevCmd; }
            set { OnPropertyChanged(ref _RevCmd, value, nameof(RevCmd)); }
        }
               
        private string _RevMp3;
        public string RevMp3
        {
            get { return _RevMp3; }
            set { OnPropertyChanged(ref _RevMp3, value, nameof(RevMp3)); }
        }

        /// <summary>
        /// HasChangeMode and ModeToChangeTo are likewise stored separately, and no value of one is
        /// required by the other.
        /// </summary>
        private bool _HasChangeMode;
        public bool HasChangeMode
        {
            get { return _HasChangeMode; }
            set { OnPropertyChanged(ref _HasChangeMode, value, nameof(HasChangeMode)); }
        }

        private string _ModeToChangeTo;
        public string ModeToChangeTo
        {
            get { return _ModeToChangeTo; }
            set { OnPropertyChanged(ref _ModeToChangeTo, value, nameof(ModeToChangeTo)); }
        }

        private bool _HasRevAction;
        public bool HasRevAction
        {
            get { return _HasRevAction; }
            set { OnPropertyChanged(ref _HasRevAction, value, nameof(HasRevAction)); }
        }

        private string _Descrip;
        public string Descrip
        {
            get { return _Descrip; }
            set { OnPropertyChanged(ref _Descrip, value, nameof(Descrip)); }
        }

        private string _CritNotes;
        public string CritNotes
        {
            get { return _CritNotes; }
            set { OnPropertyChanged(ref _CritNotes, value, nameof(CritNotes)); }
        }

        /// <summary>
        /// HasCBB is a separate bool with no link to the three button strings below.
        /// </summary>
        private bool _HasCBB;
        public bool HasCBB
        {
            get { return _HasCBB; }
            set { OnPropertyChanged(ref _HasCBB, value, nameof(HasCBB)); }
        }
       
        private string _XBoxButton;
        public string XBoxButton
        {
            get { return _XBoxButton; }
            set { OnPropertyChanged(ref _XBoxButton, value, nameof(XBoxButton)); }
        }

        private string _Joy1Button;
        public string Joy1Button
        {
            get { return _Joy1Button; }
            set { OnPropertyChanged(ref _Joy1Button, value, nameof(Joy1Button)); }
        }

        private string _Joy2Button;
        public string Joy2Button
        {
            get { return _Joy2Button; }
            set { OnPropertyChanged(ref _Joy2Button, value, nameof(Joy2Button)); }
        } 
        
        /// <summary>
        /// BtnType is a free string, and no set of allowed values is enforced here.
        /// </summary>
        private string _BtnType;
        public string BtnType 
        { 
            get { return _BtnType; }
            set { OnPropertyChanged(ref _BtnType, value, nameof(BtnType)); }
        }

        
        /// <summary>
        /// This starts null because nothing in this class creates a collection, so a caller must
        /// assign one before adding steps. Replacing the whole collection goes through the setter.
        /// Adding or removing items instead raises the collection's own CollectionChanged event.
        /// </summary>
        private ObservableCollection<EAction> _ActionList;
        public ObservableCollection<EAction> ActionList
        {
            get { return _ActionList; }
            set { OnPropertyChanged(ref _ActionList, value, nameof(ActionList)); }
        }

        /// <summary>
        /// One step of a command's ActionList. Because it is nested, outside code names it
        /// ECommand.EAction, and every value is stored exactly as given.
        /// </summary>
        public class EAction : ObservableObject
        {
            private string _EType;
            public string EType
            {
                get { return _EType; }
                set { OnPropertyChanged(ref _EType, value, nameof(EType)); }
            }
        
            private string _EValue;
            public string EValue
            {
                get { return _EValue; }
                set { OnPropertyChanged(ref _EValue, value, nameof(EValue)); }
            }
            
            /// <summary>
            /// EHold and ERepeat default to 0 and accept any int, negatives included. Nothing here
            /// interprets them.
            /// </summary>
            private int _EHold;
            public int EHold
            {
                get { return _EHold; }
                set { OnPropertyChanged(ref _EHold, value, nameof(EHold)); }
            }
            
            private int _ERepeat;
            public int ERepeat
            {
                get { return _ERepeat; }
                set { OnPropertyChanged(ref _ERepeat, value, nameof(ERepeat)); }
            }             
            
            private string _KeyLock;
            public string KeyLock 
            { 
                get { return _KeyLock; }
                set { OnPropertyChanged(ref _KeyLock, value, nameof(KeyLock)); }
            }

            /// <summary>
            /// Flag1 and Flag2 are plain strings rather than bools, so any text can be stored in
            /// them.
            /// </summary>
            private string _Flag1;
            public string Flag1 
            { 
                get { return _Flag1; }
                set { OnPropertyChanged(ref _Flag1, value, nameof(Flag1)); }
            }            
            private string _Flag2;
            public string Flag2 
            { 
                get { return _Flag2; }
                set { OnPropertyChanged(ref _Flag2, value, nameof(Flag2)); }
            }
        }
    }
}
