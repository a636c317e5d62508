using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml;
using TorvoTra;

namespace Derp
{
    /// <summary>
    /// One command read from XML, holding its list of actions and the different ways to run that
    /// list.
    /// </summary>
    public class ECmdLoader
    {
        public List<EActions> actionList;
        public List<EActions> RandomActionsList;
        public List<EActions> SimCmdRandoActionsList;
        public List<EActions> ECRandomActionsList;
        public List<EActions> ECActionsList;
        public List<EActions> RandomCBBActionsList;
        public string EName { get; set; }
        public string Partof { get; set; }
        public string RevMp3 { get; set; }
        public string RevCmd { get; set; }
        public bool HasSimCmds { get; set; }
        public bool HasRevAction { get; set; }
        public string ModeToChangeTo { get; set; }
        public string XBoxButton { get; set; }
        public string Joy1Button { get; set; }
        public string Joy2Button { get; set; }
        public string BtnType { get; set; }
        public bool PlayRandom = false;
        public bool PlaySimRandom = false;
        public bool PlayECRandom = false;
        public bool PlayCBBRandom = false;
        private Random rnd1 = new Random();
        private Random rnd2 = new Random();
        private Random rnd3 = new Random();
        private Random rnd4 = new Random();

        /// <summary>
        /// The action kinds that the plugin designer writes as EType, each to the action class
        /// that does it. A mode change names its target in its value: back to the last mode, the
        /// master mode it is in, or a mode file.
        /// </summary>
        private static readonly Dictionary<string, string> ActionClasses = new Dictionary<string, string>
        {
            { "Press and Release", "KP" }, { "Press and Hold", "KD" }, { "Release", "KU" }, { "Key Combo", "KC" },
            { "Reset Key Monitors", "RAKM" }, { "Reset Command Locks", "CACL" },
            { "MOUSEPRESS", "MP" }, { "MOUSEHOLD", "MD" }, { "MOUSEUP", "MU" }, { "MOUSEWHEEL", "MW" },
            { "MOUSEDEFAULTSTART", "MAN" }, { "MOUSEMOVE", "RTP" }, { "MOUSEDOWN", "MMR" }, { "MOUSEDISTART", "MMAR" }, { "MOUSEROUNDTRIP", "MMAR" },
            { "MOUSEDASTART", "MSP" }, { "MOUSEDAEND", "MEP" },
            { "HOLD", "W" }, { "LOADAPP", "LA" }, { "OPENWEBSITE", "LW" }, { "SENDTEXT", "ST" }, { "MP3FILE", "Mp3" },
            { "CHANGEMODE", "LP" }, { "REDIRECTLASTMODE", "LLM" }, { "REDIRECTMASTER", "LLMM" },
            { "LOADPLUGIN", "CM" }, { "EXECUTECMD", "EC" },
        };
        public ECmdLoader(string daName)
        {
            EName = daName;
        }

        /// <summary>
        /// The name, part-of, reverse and mode attributes are required, and a missing one throws
        /// NullReferenceException. The button attributes are optional and stay null when absent.
        /// </summary>
        public ECmdLoader(XmlNode element)
        {
            actionList = new List<EActions>();

            EName = element.Attributes[Constants.SpknCmdAttribute()].Value;
            Partof = element.Attributes[Constants.PartofAttribute()].Value;
            RevMp3 = element.Attributes[Constants.RevMp3Attribute()].Value;
            RevCmd = element.Attributes[Constants.RevCmdAttribute()].Value;
            HasSimCmds = Convert.ToBoolean(element.Attributes[Constants.HasSimCmdsAttribute()].Value);
            HasRevAction = Convert.ToBoolean(element.Attributes[Constants.HasRevActionAttribute()].Value);
            ModeToChangeTo = element.Attributes[Constants.ModeToChangeToAttribute()].Value;
            if (element.Attributes[Constants.XBoxButtonAttribute()] != null)
                XBoxButton = element.Attributes[Constants.XBoxButtonAttribute()].Value;
            if (element.Attributes[Constants.Joy1ButtonAttribute()] != null)
                Joy1Button = element.Attributes[Constants.Joy1ButtonAttribute()].Value;
            if (element.Attributes[Constants.Joy2ButtonAttribute()] != null)
                Joy2Button = element.Attributes[Constants.Joy2ButtonAttribute()].Value;
            if (element.Attributes[Constants.BtnTypeAttribute()] != null)
                BtnType = element.Attributes[Constants.BtnTypeAttribute()].Value;

            foreach (XmlNode node in element.ChildNodes)
            {
                // Child nodes are matched with Contains, not equality, so any node whose name
                // contains the marker is read as an action.
                if (node.Name.Contains(Constants.ActionElement()))
                {
                    var EValueKind = node.Attributes.GetNamedItem(Constants.ETypeAttribute()).Value;
                    var EValue = node.Attributes.GetNamedItem(Constants.EValueAttribute()).Value;
                    var EHold = node.Attributes.GetNamedItem(Constants.EHoldAttribute()).Value;
                    // The repeat count must parse as an integer. A value of 0 or less still adds
                    // the action once, and a value of 3 adds the same instance three times.
                    int ERepeat = Convert.ToInt32(node.Attributes.GetNamedItem(Constants.ERepeatAttribute()).Value);
                    string EKeyLock = node.Attributes.GetNamedItem(Constants.KeyLockAttribute()).Value;
                    string EFlag = node.Attributes.GetNamedItem(Constants.Flag1Attribute()).Value;
                    string variant = node.Attributes.GetNamedItem(Constants.Flag2Attribute()).Value;
                    // The action type name is built by prepending a prefix to the class of the kind
                    // (of the value, for a mode change). An unknown kind gives a null type, and
                    // CreateInstance then throws.
                    if (EValueKind == "CHANGEMODE" && ActionClasses.ContainsKey(EValue))
                        EValueKind = EValue;
                    ActionClasses.TryGetValue(EValueKind, out string actionClass);
                    Type? type = Type.GetType(Constants.ActionNamespace() + actionClass);
                    // The constructor found must accept five strings in the order value, hold, key
                    // lock, flag, variant.
                    object? instance = Activator.CreateInstance(type, new object[] { EValue, EHold, EKeyLock, EFlag, variant });
                    if (ERepeat > 0)
                    {
                        for (int i = 0; i < ERepeat; i++)
                        {
                            if (instance != null)
                            {
                                actionList.Add((EActions)instance);
                            }
                        }
                    }
                    else
                    {
                        if (instance != null)
                        {
                            actionList.Add((EActions)instance);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs each action in order. Actions flagged as random are collected instead of run, and
        /// one of them is picked at the end.
        /// </summary>
        public void runCBBWithRandomAction()
        {
            RandomCBBActionsList = new List<EActions>();
            foreach (EActions cmd in actionList)
            {
                // The flag is checked before every action, so setting it while the loop runs skips
                // the remaining actions and the random pick.
                if (!App.daCancel)
                {
                    if (cmd.Flag1 == Constants.FlagOn())
                    {
                        RandomCBBActionsList.Add(cmd);
                        PlayCBBRandom = true;

                    }
                    else
                    {
                        // A key-locked action is skipped when its value matches any stored key.
                        if (cmd.KeyLock == Constants.FlagTrue())
                        {
                            bool bannedKey = false;
                            // The stored keys are copied with ToList before they are compared.
                            var ListOfSKeys = DalteviaMain.Engine.StoredKeys.ToList();
                            foreach (var sKey in ListOfSKeys)
                            {
                                if (cmd.EValue == sKey)
                                {
                                    bannedKey = true;
                                }
                            }

                            if (!bannedKey)
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                        else
                        {
                            // An action of this type runs only when EHold is non-blank. It then
                            // waits EHold milliseconds, for example "250" waits 250 ms. A
                            // non-numeric value throws.
                            if (cmd.EType == Constants.룀())
                            {
                                if (!String.IsNullOrWhiteSpace(cmd.EHold))
                                {
                                    int Delay = Convert.ToInt32(cmd.EHold);
                                    cmd.ERun();
                                    Thread.Sleep(Delay);
                                }
                            }
                            else
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                    }
                }
            }
            // PlayCBBRandom is set to true only when at least one action was collected, so Next
            // never gets a count of zero here.
            if (PlayCBBRandom)
            {
                if (!App.daCancel)
                {
                    int c = rnd1.Next(RandomCBBActionsList.Count);
                    RandomCBBActionsList[c].ERun();
                    PlayCBBRandom = false;
                }
            }
            // The stop flag is cleared after the run, so the next run starts unblocked.
            App.daCancel = false;
        }

        /// <summary>
        /// Same steps as runCBBWithRandomAction, but it collects into RandomActionsList.
        /// </summary>
        public void runWithRandomAction()
        {
            RandomActionsList = new List<EActions>();
            foreach (EActions cmd in actionList)
            {
                if(!App.daCancel)
                {
                    if (cmd.Flag1 == Constants.FlagOn())
                    {
                        RandomActionsList.Add(cmd);
                        PlayRandom = true;
                    }
                    else
                    {
                        if(cmd.KeyLock == Constants.FlagTrue())
                        {
                            bool bannedKey = false;
                            var ListOfSKeys = DalteviaMain.Engine.StoredKeys.ToList();
                            foreach(var sKey in ListOfSKeys)
                            {
                                if (cmd.EValue == sKey)
                                {
                                    bannedKey = true;
                                }
                            }

                            if(!bannedKey)
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                        else
                        {
                            if (cmd.EType == Constants.룀())
                            {
                                if (!String.IsNullOrWhiteSpace(cmd.EHold))
                                {
                                    int Delay = Convert.ToInt32(cmd.EHold);
                                    cmd.ERun();
                                    Thread.Sleep(Delay);
                                }
                            }
                            else
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                    }
                }
            }
            if (PlayRandom)
            {
                if(!App.daCancel)
                {
                    int c = rnd1.Next(RandomActionsList.Count);
                    RandomActionsList[c].ERun();
                    PlayRandom = false;
                }
            }
            App.daCancel = false;
        }

        /// <summary>
        /// Same steps, except the stop flag is not cleared at the end, so a stop stays in effect
        /// after this method returns.
        /// </summary>
        public void runECWithRandomAction()
        {
            ECRandomActionsList = new List<EActions>();
            foreach (EActions cmd in actionList)
            {
                if (!App.daCancel)
                {
                    if (cmd.Flag1 == Constants.FlagOn())
                    {
                        ECRandomActionsList.Add(cmd);
                        PlayECRandom = true;
                    }
                    else
                    {
                        if (cmd.KeyLock == Constants.FlagTrue())
                        {
                            bool bannedKey = false;
                            var ListOfSKeys = DalteviaMain.Engine.StoredKeys.ToList();
                            foreach (var sKey in ListOfSKeys)
                            {
                                if (cmd.EValue == sKey)
                                {
                                    bannedKey = true;
                                }
                            }

                            if (!bannedKey)
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                        else
                        {
                            if (cmd.EType == Constants.룀())
                            {
                                if (!String.IsNullOrWhiteSpace(cmd.EHold))
                                {
                                    int Delay = Convert.ToInt32(cmd.EHold);
                                    cmd.ERun();
                                    Thread.Sleep(Delay);
                                }
                            }
                            else
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                    }
                }
            }
            if (PlayECRandom)
            {
                if (!App.daCancel)
                {
                    int c = rnd3.Next(ECRandomActionsList.Count);
                    ECRandomActionsList[c].ERun();
                    PlayECRandom = false;
                }
            }
        }

        /// <summary>
        /// Uses the separate flag App.releaseCancel instead. Every action that is not random and not
        /// key-locked runs with a 15 ms pause, with no special case for delays.
        /// </summary>
        public void runSimCmdWithRandomAction()
        {
            SimCmdRandoActionsList = new List<EActions>();
            foreach (EActions cmd in actionList)
            {
                if (!App.releaseCancel)
                {
                    if (cmd.Flag1 == Constants.FlagOn())
                    {
                        SimCmdRandoActionsList.Add(cmd);
                        PlaySimRandom = true;
                    }
                    else
                    {
                        if (cmd.KeyLock == Constants.FlagTrue())
                        {
                            bool bannedKey = false;
                            var ListOfSKeys = DalteviaMain.Engine.StoredKeys.ToList();
                            foreach (var sKey in ListOfSKeys)
                            {
                                if (cmd.EValue == sKey)
                                {
                                    bannedKey = true;
                                }
                            }

                            if (!bannedKey)
                            {
                                cmd.ERun();
                                Thread.Sleep(15);
                            }
                        }
                        else
                        {
                            cmd.ERun();
                            Thread.Sleep(15);
                        }
                    }
                }
            }
            if (PlaySimRandom)
            {
                if (!App.releaseCancel)
                {
                    int c = rnd2.Next(SimCmdRandoActionsList.Count);
                    SimCmdRandoActionsList[c].ERun();
                    PlaySimRandom = false;
                }
            }

            App.releaseCancel = false;
        }
    }
}
