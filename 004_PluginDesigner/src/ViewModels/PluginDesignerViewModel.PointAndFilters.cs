/*
 * Declares a sequential-layout POINT struct that converts to System.Drawing.Point, plus predicates
 * that decide which ECommand entries pass a text search or a selection list. The three list
 * filters share one shape. Each drops the command equal to the current selection, then any with a
 * reverse command, sim flag, mode change or sim commands. Last, it drops any whose ActionList
 * satisfies one of its numbered exclusion predicates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using SimpleWPF.ViewModels;
using PluginDesigner.Models;
using System.Drawing;

namespace PluginDesigner.ViewModels
{
    public partial class PluginDesignerViewModel : NavigationViewModelBase
    {
        /// <summary>
        /// Sequential layout keeps X then Y in declaration order as two 32-bit ints, matching a
        /// native point's field layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct POINT
        {
            public int X;
            public int Y;

            /// <summary>
            /// Being implicit, a POINT can be passed wherever a Point is expected without a cast.
            /// </summary>
            public static implicit operator Point(POINT point)
            {
                return new Point(point.X, point.Y);
            }
        }

        /// <summary>
        /// True when the action's EValue equals the spoken command of the currently selected
        /// reverse command.
        /// </summary>
        private bool IsSelectedRevAction(ECommand.EAction e) => e.EValue == ESelectedRevCmd.SpknCmd;

        private bool IsSelectedAction(ECommand.EAction e) => e.EValue == ESelectedCmd.SpknCmd;

        /// <summary>
        /// Case-insensitive substring match, so "lig" matches "Lights On"; an empty SearchText
        /// matches every name, and sim or opposite commands stay hidden either way.
        /// </summary>
        private bool SearchFilter(object e) => (e as ECommand).SpknCmd.IndexOf(SearchText, StringComparison.OrdinalIgnoreCase) >= 0 && !((ECommand)e).SimCmd && !((ECommand)e).IsOppositeCmd;

        private bool MainCmdFilter(object e) => ((ECommand)e).SpknCmd != ESelectedMainCmd.SpknCmd && !((ECommand)e).HasRevCmd && !((ECommand)e).SimCmd && !((ECommand)e).HasChangeMode && !((ECommand)e).HasSimCmds && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromMain1) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromMain2) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromMain3) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromMain4);

        /// <summary>
        /// Through the null-conditional, when no command is selected the name is compared with
        /// null, so every command with a non-null name passes this clause.
        /// </summary>
        private bool CmdFilter(object e) => ((ECommand)e).SpknCmd != ESelectedCmd?.SpknCmd && !((ECommand)e).HasRevCmd && !((ECommand)e).SimCmd && !((ECommand)e).HasChangeMode && !((ECommand)e).HasSimCmds && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromCmd1) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromCmd2) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromCmd3);

        /// <summary>
        /// Compares against the PrimaryCmd value itself rather than a selected command object.
        /// </summary>
        private bool PrimaryCmdFilter(object e) => ((ECommand)e).SpknCmd != PrimaryCmd && !((ECommand)e).HasRevCmd && !((ECommand)e).SimCmd && !((ECommand)e).HasChangeMode && !((ECommand)e).HasSimCmds && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromPrimary1) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromPrimary2) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromPrimary3) && !((IEnumerable<ECommand.EAction>)((ECommand)e).ActionList.ToList()).Any<ECommand.EAction>(ExcludesFromPrimary4);
    }
}
