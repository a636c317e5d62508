/*
 * Renders a command reference sheet as a PDF with QuestPDF and offers WPF file dialogs for
 * choosing an input file or a PDF save location. PDFService builds its category list from the
 * plugin's mode type when constructed. QuestPDF's Compose call then lays out a header, one colored
 * banner per category and a table of that category's commands. The category being drawn reaches
 * the table step through the shared Cat field of daLocalCmd, so each table must be composed right
 * after that field is set. WindowDialogService stands apart: each method shows one modal dialog
 * and returns the chosen path or null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Microsoft.Win32;
using QuestPDF.Drawing;
using QuestPDF.Fluent;
using QuestPDF.Helpers;
using QuestPDF.Infrastructure;

using TorvoTra.Models;

namespace TorvoTra.Services
{
    using swch = global::TorvoTra.Properties.Resources;

    /// <summary>
    /// A QuestPDF document model: the caller hands an instance to QuestPDF, which calls GetMetadata
    /// and Compose to produce the pages.
    /// </summary>
    public class PDFService : IDocument
    {
        /// <summary>
        /// The categories, in enum declaration order, that decide how many sections the PDF gets
        /// and their order; the list of commands is not filtered by it.
        /// </summary>
        private ObservableCollection<Category> _cats;
        private readonly List<ECommand> _cmds;
        /// <summary>
        /// Used only as a cursor: its Cat holds the category currently being laid out so that
        /// ComposeTable knows which commands to print.
        /// </summary>
        private readonly ECommand _localcmd;
        private readonly GPDetail _pluginInfo;

        public ObservableCollection<Category> ECategories
        {
            get => _cats;
            set => _cats = value;
        }

        public List<ECommand> ECommands { get { return _cmds; } }

        public ECommand daLocalCmd { get => _localcmd; }
        public GPDetail PluginInfo { get => _pluginInfo; }

        /// <summary>
        /// The plugin info is assigned first because GetCategoryList reads PluginInfo.ModeType;
        /// loading the categories before that would dereference a null field.
        /// </summary>
        public PDFService(GPDetail pluginInfo, List<ECommand> eCommands)
        {
            _pluginInfo = pluginInfo;
            _cmds = eCommands;
            // This empty collection is replaced at once by LoadCats on the next line.
            ECategories = new ObservableCollection<Category>();
            LoadCats(GetCategoryList());
            // Starts the cursor at the default category; ComposeContent overwrites Cat for every
            // category it draws.
            _localcmd = new ECommand() { Cat = swch.DefaultCategoryName };
        }

        public DocumentMetadata GetMetadata() => DocumentMetadata.Default;

        #region Export Methods/Flow
        /// <summary>
        /// Shared style for the three table header cells, applied through Element so every header
        /// cell gets the same bold text, background and black 1-point border.
        /// </summary>
        static IContainer HeaderCellStyle(IContainer container)
        {
            return container.DefaultTextStyle(x => x.Bold()).Background(swch.HeaderCellBackground).Border(1).BorderColor(Colors.Black);
        }

        /// <summary>
        /// Body cells get a minimum height of 50, so short entries still produce rows of even
        /// height.
        /// </summary>
        static IContainer CellStyle(IContainer container)
        {
            return container.DefaultTextStyle(x => x.SemiBold()).MinHeight(50).Border(1).BorderColor(Colors.Black);
        }

        /// <summary>
        /// One page template is reused for every page QuestPDF generates; content that overflows
        /// continues onto further landscape A4 pages with the same header and footer.
        /// </summary>
        public void Compose(IDocumentContainer container)
        {
            container.Page(page =>
            {
                page.Size(PageSizes.A4.Landscape());
                page.Margin(25);
                page.Header().Element(ComposeHeader);
                page.Content().Element(ComposeContent);
                // Prints the page counter as, for example, "3 / 10" on the third page of ten.
                page.Footer().AlignCenter().Text(x =>
                {
                    x.CurrentPageNumber();
                    x.Span(" / ");
                    x.TotalPages();
                });
            });
        }

        /// <summary>
        /// The row is split into two equal relative parts of 325 on either side of a fixed 50-point
        /// icon slot: the left part stacks mode name over mode type, and the right part shows the
        /// plugin name.
        /// </summary>
        void ComposeHeader(IContainer container)
        {
            var textStyle = TextStyle.Default.FontSize(20).FontColor(Colors.Black).Bold();

            container.Row(row =>
            {
                row.RelativeItem(325).AlignMiddle().AlignLeft().Column(column =>
                {
                    column.Item().AlignCenter().Text(_pluginInfo.ModeName).Style(textStyle);
                    column.Item().AlignCenter().Text(_pluginInfo.ModeType).Style(textStyle);
                });

                // The icon is held to 50 points in both width and height here, so a larger image
                // is scaled down to fit this slot.
                row.ConstantItem(50).Height(50, Unit.Point).AlignMiddle().Image(_pluginInfo.GPIcon);
                row.RelativeItem(325).AlignMiddle().AlignRight().Text(_pluginInfo.GPName).Style(textStyle);
            });
        }

        /// <summary>
        /// For each category in ECategories, emits a colored banner followed by that category's
        /// table; a category with no matching commands still gets a banner and a table with only
        /// its header row.
        /// </summary>
        void ComposeContent(IContainer container)
        {
            var textStyle = TextStyle.Default.FontSize(18).FontColor(Colors.Blue.Medium).Bold();

            container.Column(column =>
            {
                foreach (var cat in this.ECategories)
                {
                    // Must come before ComposeTable below, because the table filters commands by
                    // daLocalCmd.Cat; after the loop the cursor is left on the last category.
                    daLocalCmd.Cat = cat.CatName;
                    var tarCol = string.Empty;

                    // Each case compares the name with a resource string and picks the banner
                    // color; the first match wins, so if two resource names were equal the earlier
                    // case would apply.
                    switch (cat.CatName)
                    {
                        case var expression when cat.CatName == swch.DefaultCategoryName:
                            tarCol = Colors.Cyan.Accent1;
                            break;
                        case var expression when cat.CatName == swch.CatName02:
                            tarCol = Colors.Cyan.Lighten4;
                            break;
                        case var expression when cat.CatName == swch.CatName03:
                            tarCol = Colors.Blue.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName04:
                            tarCol = Colors.Blue.Accent2;
                            break;
                        case var expression when cat.CatName == swch.CatName05:
                            tarCol = Colors.Purple.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName06:
                            tarCol = Colors.Purple.Lighten4;
                            break;
                        case var expression when cat.CatName == swch.ModeMisc:
                            tarCol = Colors.Red.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName08:
                            tarCol = Colors.Red.Medium;
                            break;
                        case var expression when cat.CatName == swch.CatName09:
                            tarCol = Colors.Orange.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName10:
                            tarCol = Colors.Green.Lighten4;
                            break;
                        case var expression when cat.CatName == swch.CatName11:
                            tarCol = Colors.Grey.Lighten2;
                            break;
                        case var expression when cat.CatName == swch.CatName12:
                            tarCol = Colors.Brown.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName13:
                            tarCol = Colors.Pink.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName14:
                            tarCol = Colors.Amber.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName15:
                            tarCol = Colors.BlueGrey.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName16:
                            tarCol = Colors.DeepOrange.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName17:
                            tarCol = Colors.DeepPurple.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName18:
                            tarCol = Colors.Teal.Lighten3;
                            break;
                        case var expression when cat.CatName == swch.CatName19:
                            tarCol = swch.CatColor19;
                            break;
                        case var expression when cat.CatName == swch.CatName20:
                            tarCol = swch.CatColor20;
                            break;
                        case var expression when cat.CatName == swch.CatName21:
                            tarCol = swch.CatColor21;
                            break;
                        // Names that match none of the resource strings, such as an enum name
                        // spelled differently from its resource, get a black banner.
                        default:
                            tarCol = Colors.Black;
                            break;
                    }

                    // Banner layout: a 200-point block in the category color on the left, and the
                    // category name centered in a 590-wide light grey box to its right.
                    column.Item().Row(row =>
                    {
                        row.ConstantItem(200).Background(tarCol);
                        row.RelativeItem().AlignCenter().AlignMiddle().Decoration(x =>
                        {
                            x.Content().Background(Colors.Grey.Lighten4).Width(590).AlignCenter()
                            .Text(cat.CatName)
                                    .Style(textStyle);
                        });
                    });

                    // QuestPDF runs ComposeTable during this call, while daLocalCmd.Cat still
                    // holds this category's name.
                    column.Item().Element(ComposeTable);
                }
            });
        }

        /// <summary>
        /// Builds a three-column table of spoken command, description and notes for the commands
        /// whose Cat equals daLocalCmd.Cat.
        /// </summary>
        public void ComposeTable(IContainer container)
        {
            var headerStyle = TextStyle.Default.FontSize(16).FontColor(Colors.Blue.Medium).Bold();
            var contentStyle = TextStyle.Default.FontSize(12).FontColor(Colors.Black).Bold();

            // PDF TABLE
            container.Table(table =>
            {
                // The first column is fixed at 150 points and the rest of the width is split 1:2,
                // so notes get twice the width of the description.
                table.ColumnsDefinition(columns =>
                {
                    columns.ConstantColumn(150);
                    columns.RelativeColumn();
                    columns.RelativeColumn(2);
                });

                table.Header(header =>
                {
                    header.Cell().Element(HeaderCellStyle).AlignCenter().Text(swch.HeaderSpokenCommand).Style(headerStyle);
                    header.Cell().Element(HeaderCellStyle).AlignCenter().Text(swch.HeaderDescription).Style(headerStyle);
                    header.Cell().Element(HeaderCellStyle).AlignCenter().Text(swch.HeaderNotes).Style(headerStyle);
                });

                // The whole command list is scanned once per category, so every command whose Cat
                // matches no category name is left out of the PDF.
                foreach (var cmd in ECommands)
                {
                    // Plain string equality, so the match is case-sensitive and needs the exact
                    // name; each match adds three cells, which fill exactly one table row.
                    if (cmd.Cat == daLocalCmd.Cat)
                    {
                        table.Cell().Element(CellStyle).Padding(5).AlignCenter().AlignMiddle().Text(cmd.SpknCmd).Style(contentStyle);
                        table.Cell().Element(CellStyle).Padding(5).AlignMiddle().Text(cmd.Descrip).Style(contentStyle);
                        table.Cell().Element(CellStyle).Padding(5).Text(cmd.CritNotes).Style(contentStyle);
                    }
                }

            });
        }

        #endregion

        #region Category Methods
        /// <summary>
        /// Replaces the collection with a new instance instead of clearing the old one, so anything
        /// still holding the previous collection keeps the old contents.
        /// </summary>
        public void LoadCats(IEnumerable<Category> eCats)
        {
            ECategories = new ObservableCollection<Category>(eCats);
        }

        /// <summary>
        /// Turns the names of one category enum into Category objects, choosing the enum by
        /// comparing PluginInfo.ModeType with the mode resource strings.
        /// </summary>
        public List<Category> GetCategoryList()
        {
            var _result = new List<Category>();

            // The four checks are separate ifs, not else-ifs; a mode type that matches none of
            // them gives an empty list and a PDF with a header but no sections.
            if (PluginInfo.ModeType == swch.ModeCharacter)
            {
                foreach (var element in System.Enum.GetNames(typeof(CatEnum.CharacterCats)))
                {
                    var cat = new Category();
                    cat.CatName = element;
                    _result.Add(cat);
                }
            }

            if (PluginInfo.ModeType == swch.ModeVehicle)
            {
                foreach (var element in System.Enum.GetNames(typeof(CatEnum.VehicleCats)))
                {
                    var cat = new Category();
                    cat.CatName = element;
                    _result.Add(cat);
                }
            }

            if (PluginInfo.ModeType == swch.ModeInterface)
            {
                foreach (var element in System.Enum.GetNames(typeof(CatEnum.InterfaceCats)))
                {
                    var cat = new Category();
                    cat.CatName = element;
                    _result.Add(cat);
                }
            }

            if (PluginInfo.ModeType == swch.ModeMisc)
            {
                foreach (var element in System.Enum.GetNames(typeof(CatEnum.MiscCats)))
                {
                    var cat = new Category();
                    cat.CatName = element;
                    _result.Add(cat);
                }
            }

            // For example, a ModeType equal to ModeVehicle yields one Category per VehicleCats
            // member, named exactly like the enum member.
            return _result;
        }
        #endregion
    }

    /// <summary>
    /// Thin wrappers over WPF file dialogs; each method blocks until the user closes its dialog.
    /// </summary>
    public class WindowDialogService
    {
        /// <summary>
        /// Starts in the folder from MusicFolderPath in the settings and allows only one file, so
        /// FileName holds a single path.
        /// </summary>
        public string LoadMp3Dialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                InitialDirectory = Properties.Settings.Default.MusicFolderPath,
                Title = swch.OpenFileDialogTitle,
                DefaultExt = swch.OpenFileDefaultExt,
                Multiselect = false,
                Filter = swch.OpenFileFilter,
            };

            // ShowDialog returns a nullable bool; GetValueOrDefault maps null to false, so only an
            // explicit OK counts as a selection.
            bool dialog = openFileDialog.ShowDialog().GetValueOrDefault();
            if (dialog == true)
            {
                string selectedFilePath = openFileDialog.FileName;
                return selectedFilePath;
            }
            // Null means the dialog was cancelled or closed, and callers need to handle it.
            return null;
        }

        /// <summary>
        /// Same as LoadMp3Dialog, with the same title, default extension and filter, except that it
        /// opens in the folder from the QC_VP_FolderLocation setting.
        /// </summary>
        public string LoadDalteviaCoreVoicePackDialog()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                InitialDirectory = Properties.Settings.Default.QC_VP_FolderLocation,
                Title = swch.OpenFileDialogTitle,
                DefaultExt = swch.OpenFileDefaultExt,
                Multiselect = false,
                Filter = swch.OpenFileFilter,
            };

            bool dialog = openFileDialog.ShowDialog().GetValueOrDefault();
            if (dialog == true)
            {
                string selectedFilePath = openFileDialog.FileName;
                return selectedFilePath;
            }
            return null;
        }

        /// <summary>
        /// Asks where to save the PDF, pre-filling the suggested file name and returning the full
        /// chosen path, or null on cancel.
        /// </summary>
        public string PDFSavePathDialog(string filename)
        {
            // Starts on the current user's desktop; the filter and DefaultExt add ".pdf" when the
            // user types a name without an extension.
            SaveFileDialog saveFileDialog = new SaveFileDialog()
            {
                InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Desktop),
                Title = "Set PDF Save Path",
                DefaultExt = ".pdf",
                FileName = filename,
                Filter = "PDF Files (*.pdf)|*.pdf",
            };

            bool dialog = saveFileDialog.ShowDialog().GetValueOrDefault();
            if (dialog == true)
            {
                string pdfSaveName = saveFileDialog.FileName;
                return pdfSaveName;
            }
            return null;
        }
    }
}
