/*
 * Builds the measurement protocol for one control group and one operator. CreateDocument writes a
 * title naming the source and device, then a header row with the subgroup number, date, measured
 * values, and the subgroup's mean, maximum, minimum and range. Below it goes one table row per
 * value from WeekSet, followed by the operator and a signature line. Each subgroup's number and
 * statistics sit in cells that span all of that subgroup's rows.
 */
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Report.Xps
{
    public class ValuesReport : IReportXps
    {
        private readonly User _user;
        private readonly ControlGroup _group;

        public ValuesReport(User user, ControlGroup group)
        {
            _user = user;
            _group = group;
        }

        public FlowDocument CreateDocument()
        {
            var doc = Tools.CreateDocument();

            var p1 = new Paragraph
            {
                FontSize = 18.0,
                TextAlignment = TextAlignment.Center
            };
            p1.Inlines.Add(new LineBreak());
            // The same source and device are fetched twice each; the device's serial follows "№".
            p1.Inlines.Add(new Run($"Протокол измерения {App.Database.Sources.Get(_group.SourceId).Name} №" 
                                   + $"{App.Database.Sources.Get(_group.SourceId).Serial} на " 
                                   + $"{App.Database.Devices.Get(_group.DeviceId).Type}-спектрометре/радиометре №"
                                   + $"{App.Database.Devices.Get(_group.DeviceId).Serial}"));
            p1.Inlines.Add(new LineBreak());
            doc.Blocks.Add(p1);

            var table = new Table
            {
                CellSpacing = 0.0,
                TextAlignment = TextAlignment.Left
            };
            // Eight fixed-width columns are declared: 60 pixels for the subgroup number, then 90
            // pixels each.
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(60, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.Columns.Add(new TableColumn
            {
                Width = new GridLength(90, GridUnitType.Pixel)
            });
            table.RowGroups.Add(new TableRowGroup());
            var row0 = new TableRow();
            row0.Cells.Add(new TableCell(new Paragraph(new Run("№ под- группы j")))
            {
                TextAlignment = TextAlignment.Center
            });
            row0.Cells.Add(new TableCell(new Paragraph(new Run("Дата")))
            {
                TextAlignment = TextAlignment.Center
            });
            // The values heading is built in pieces: the units and "(Q" with g raised and i
            // lowered, then ")". The second Superscript overload then appends a lowered j after
            // the parenthesis, all in one paragraph.
            var p2 = Tools.Superscript(_group.Units + "\n(Q", "g", "i");
            p2.Inlines.Add(new Run(")"));
            row0.Cells.Add(new TableCell(Tools.Superscript(p2, "", "j"))
            {
                TextAlignment = TextAlignment.Center
            });
            // The overline marks the subgroup mean Q with a bar; the next three headings are its
            // maximum, minimum and range R.
            row0.Cells.Add(new TableCell(Tools.Superscript("Q", "g", "j", true))
            {
                TextAlignment = TextAlignment.Center
            });
            row0.Cells.Add(new TableCell(Tools.Superscript("Q", "g", "j max"))
            {
                TextAlignment = TextAlignment.Center
            });
            row0.Cells.Add(new TableCell(Tools.Superscript("Q", "g", "j min"))
            {
                TextAlignment = TextAlignment.Center
            });
            row0.Cells.Add(new TableCell(Tools.Superscript("R", "g", "j"))
            {
                TextAlignment = TextAlignment.Center
            });
            // The header row gets a top line; data rows later use SetBorders.
            Tools.SetTopBorders(row0);
            table.RowGroups[0].Rows.Add(row0);

            // WeekSet is queried with the group and user ids; a null result leaves the table with
            // only its header.
            var weekSets = App.Database.ValController.WeekSet(_group.Id, _user.Id);
            if (weekSets != null)
            {
                var set = new TableRowGroup();
                table.RowGroups.Add(set);
                var k = 0;
                foreach (var subset in weekSets)
                {
                    // Subsets with fewer than five values are skipped before k is raised, so
                    // subgroup numbers stay consecutive. For example, sizes 5, 3 and 6 are
                    // numbered 1 and 2, and the three values never appear.
                    if (subset.Count < 5)
                        continue;
                    var n = subset.Count;
                    k++;
                    var i = 0;
                    foreach (var val in subset)
                    {
                        i++;
                        var row = new TableRow();
                        // Only a subset's first row gets the number cell. Its RowSpan of n covers
                        // all rows of the subset, so the rows after it start with their date cell.
                        if (i == 1)
                        {
                            row.Cells.Add(new TableCell(new Paragraph(new Run(k.ToString())))
                            {
                                TextAlignment = TextAlignment.Center
                            });
                            row.Cells[0].RowSpan = n;
                        }

                        row.Cells.Add(new TableCell(new Paragraph(new Run(val.Time.ToShortDateString())))
                        {
                            TextAlignment = TextAlignment.Center
                        });
                        row.Cells.Add(new TableCell(new Paragraph(new Run(val.Value.ToString())))
                        {
                            TextAlignment = TextAlignment.Center
                        });

                        // The statistics are computed once per subset, on its first row, over all
                        // n values.
                        if (i == 1)
                        {
                            var average = subset.Average(x => x.Value);
                            var max = subset.Max(x => x.Value);
                            var min = subset.Min(x => x.Value);
                            var diff = max - min;
                            row.Cells.Add(new TableCell(new Paragraph(new Run(average.ToString())))
                            {
                                TextAlignment = TextAlignment.Center
                            });
                            row.Cells.Add(new TableCell(new Paragraph(new Run(max.ToString())))
                            {
                                TextAlignment = TextAlignment.Center
                            });
                            row.Cells.Add(new TableCell(new Paragraph(new Run(min.ToString())))
                            {
                                TextAlignment = TextAlignment.Center
                            });
                            // The range is printed with two decimals. For example, max 12.4 and
                            // min 10.1 give about 2.3000000000000007, which prints as 2.30 with
                            // the culture's separator; the mean, max and min print unrounded.
                            row.Cells.Add(new TableCell(new Paragraph(new Run(diff.ToString("F2"))))
                            {
                                TextAlignment = TextAlignment.Center
                            });
                            // Cells 3 to 6 are the mean, max, min and range, after the number,
                            // date and value at 0 to 2. These four span the subset's rows, like
                            // the number cell.
                            row.Cells[3].RowSpan = n;
                            row.Cells[4].RowSpan = n;
                            row.Cells[5].RowSpan = n;
                            row.Cells[6].RowSpan = n;
                        }

                        // Borders are set after all of this row's cells are added, because
                        // SetBorders styles only the cells already present.
                        Tools.SetBorders(row);
                        set.Rows.Add(row);
                    }
                }
            }

            doc.Blocks.Add(table);
            var p3 = new Paragraph();
            // The operator prints through User.ToString: the full name, or the login when no name
            // parts are set.
            p3.Inlines.Add(new Run($"Оператор: {_user}"));
            p3.Inlines.Add(new LineBreak());
            p3.Inlines.Add(new Run("Подпись: ____________"));
            doc.Blocks.Add(p3);
            return doc;
        }
    }
}
