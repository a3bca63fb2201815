/*
 * Provides shared layout helpers for the XPS reports: a preset page, paragraphs that follow a
 * letter with a raised and a lowered part, and two border stylers for table rows. Reports call
 * CreateDocument first, then style each row once its cells are in place.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ShewhartControlChart.Database.Report.Xps
{
    public class Tools
    {
        /// <summary>
        /// The page of every report: 768 by 1024 device-independent units (8 by 10.67 inches at 96
        /// per inch); the 60-unit left padding leaves room for binding.
        /// </summary>
        public static FlowDocument CreateDocument()
        {
            // ColumnWidth equals the page width, so text flows in a single column.
            return new FlowDocument
            {
                PageWidth = 768.0,
                PageHeight = 1024.0,
                PagePadding = new Thickness(60, 50, 50, 50),
                IsOptimalParagraphEnabled = true,
                IsHyphenationEnabled = true,
                IsColumnWidthFlexible = true,
                ColumnWidth = 768.0,
                FontSize = 13.0,
                FontFamily = new FontFamily("Times New Roman")
            };
        }

        /// <summary>
        /// Puts three runs in one paragraph. For example, ("Q", "g", "j", true) gives Q with a bar
        /// over it, then g raised and j lowered.
        /// </summary>
        public static Paragraph Superscript(string main, string top, string bot, bool overLine = false)
        {
            return new Paragraph
            {
                FontFamily = new FontFamily("Palatino Linotype"),
                Inlines =
                {
                    new Run(main)
                    {
                        TextDecorations = overLine ? TextDecorations.OverLine : null
                    },
                    new Run(top)
                    {
                        Typography = {Variants = FontVariants.Superscript}
                    },
                    new Run(bot)
                    {
                        Typography = {Variants = FontVariants.Subscript}
                    }
                }
            };
        }

        /// <summary>
        /// Appends the raised and lowered runs to an existing paragraph, switches that paragraph's
        /// font, and returns the same instance rather than a copy.
        /// </summary>
        public static Paragraph Superscript(Paragraph main, string top, string bot, bool overLine = false)
        {
            main.FontFamily = new FontFamily("Palatino Linotype");
            main.Inlines.Add(new Run(top)
            {
                Typography = {Variants = FontVariants.Superscript}
            });
            main.Inlines.Add(new Run(bot)
            {
                Typography = {Variants = FontVariants.Subscript}
            });
            return main;
        }

        /// <summary>
        /// Gives each cell a right and a bottom line, and the first cell also a left line. There is
        /// no top line, so a row stacked under another shares that row's bottom line.
        /// </summary>
        public static void SetBorders(TableRow row)
        {
            for (var i = 0; i < row.Cells.Count; i++)
            {
                row.Cells[i].Padding = new Thickness(2, 0, 2, 0);
                row.Cells[i].BorderThickness = new Thickness(0, 0, 1, 1);
                row.Cells[i].BorderBrush = Brushes.Black;
                if (i == 0) row.Cells[i].BorderThickness = new Thickness(1, 0, 1, 1);
            }
        }

        /// <summary>
        /// Same as SetBorders, but with a top line on every cell, for a header row.
        /// </summary>
        public static void SetTopBorders(TableRow row)
        {
            for (var i = 0; i < row.Cells.Count; i++)
            {
                row.Cells[i].Padding = new Thickness(2, 0, 2, 0);
                row.Cells[i].BorderThickness = new Thickness(0, 1, 1, 1);
                row.Cells[i].BorderBrush = Brushes.Black;
                if (i == 0) row.Cells[i].BorderThickness = new Thickness(1, 1, 1, 1);
            }
        }
    }
}
