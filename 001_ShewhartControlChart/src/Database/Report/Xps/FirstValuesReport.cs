/*
 * Builds the printable protocol for a control group's initial determination of the mean specific
 * activity. CreateDocument takes a page from Tools.CreateDocument and looks up the group's source,
 * device and operator through App.Database by the ids stored in the group. It then stacks headed
 * blocks: reference sample, spectrometer/radiometer, a two-row table of the five measurements and
 * their mean, then operator, date and signature lines. Nothing is cached, so every call queries
 * the database again and returns a new document.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using ShewhartControlChart.Database.Model;

namespace ShewhartControlChart.Database.Report.Xps
{
    public class FirstValuesReport : IReportXps
    {
        private readonly ControlGroup _group;

        public FirstValuesReport(ControlGroup group)
        {
            _group = group;
        }

        public FlowDocument CreateDocument()
        {
            var device = App.Database.Devices.Get(_group.DeviceId);
            var source = App.Database.Sources.Get(_group.SourceId);
            var doc = Tools.CreateDocument();
            var pName = new Paragraph
            {
                FontSize = 18.0,
                TextAlignment = TextAlignment.Center
            };
            // The title reads as a protocol for determining the assigned mean value of specific
            // activity.
            pName.Inlines.Add(new Run("ПРОТОКОЛ ОПРЕДЕЛЕНИЯ ЗАДАННОГО " +
                                      "СРЕДНЕГО ЗНАЧЕНИЯ УДЕЛЬНОЙ АКТИВНОСТИ"));
            doc.Blocks.Add(pName);

            var pTitle1 = new Paragraph
            {
                FontSize = 16.0
            };
            pTitle1.Inlines.Add(new Underline(new Run("Реперный образец:")));
            doc.Blocks.Add(pTitle1);

            var pInfo1 = new Paragraph();
            pInfo1.Inlines.Add(new Run($"Тип: {source.Type},  "));
            pInfo1.Inlines.Add(new Run($"Заводской №: {source.Serial},  "));
            // Only the four-digit year of the release date is printed.
            pInfo1.Inlines.Add(new Run($"Год выпуска: {source.ReleaseDate.ToString("yyyy")},  "));
            pInfo1.Inlines.Add(new Run($"№ паспорта: {source.Passport}"));
            doc.Blocks.Add(pInfo1);

            var pTitle2 = new Paragraph
            {
                FontSize = 16.0
            };
            pTitle2.Inlines.Add(new Underline(new Run("Спектрометр/радиометр:")));
            doc.Blocks.Add(pTitle2);

            var pInfo2 = new Paragraph();
            pInfo2.Inlines.Add(new Run($"Тип: {device.Type},  "));
            pInfo2.Inlines.Add(new Run($"Заводской №: {device.Serial},  "));
            pInfo2.Inlines.Add(new Run($"Год выпуска: {device.ReleaseDate.ToString("yyyy")}"));
            doc.Blocks.Add(pInfo2);

            var pTitle3 = new Paragraph
            {
                FontSize = 16.0
            };
            pTitle3.Inlines.Add(new Underline(new Run("Результаты измерений:")));
            doc.Blocks.Add(pTitle3);

            // No TableColumn is added. Each row holds a label cell followed by six value cells
            // (five measurements and the mean), and both rows must keep the same cell count for
            // their cells to line up.
            var table = new Table
            {
                CellSpacing = 0.0,
                TextAlignment = TextAlignment.Left
            };
            // One row group holds both rows; the code below reaches it through RowGroups[0].
            table.RowGroups.Add(new TableRowGroup());

            var number = new TableRow();
            number.Cells.Add(new TableCell(new Paragraph(new Run("№ измерения")))
            {
                TextAlignment = TextAlignment.Center
            });
            var data = new TableRow();
            data.Cells.Add(new TableCell(new Paragraph(new Run("Удельная активность, Бк/г")))
            {
                TextAlignment = TextAlignment.Center
            });

            // Six paragraphs for the header cells: the numbers 1 to 5 and the word for average.
            var p1 = new Paragraph();
            var p2 = new Paragraph();
            var p3 = new Paragraph();
            var p4 = new Paragraph();
            var p5 = new Paragraph();
            var p6 = new Paragraph();

            p1.Inlines.Add(new Run("1"));
            p2.Inlines.Add(new Run("2"));
            p3.Inlines.Add(new Run("3"));
            p4.Inlines.Add(new Run("4"));
            p5.Inlines.Add(new Run("5"));
            p6.Inlines.Add(new Run("Среднее"));

            number.Cells.Add(new TableCell(p1)
            {
                TextAlignment = TextAlignment.Center
            });
            number.Cells.Add(new TableCell(p2)
            {
                TextAlignment = TextAlignment.Center
            });
            number.Cells.Add(new TableCell(p3)
            {
                TextAlignment = TextAlignment.Center
            });
            number.Cells.Add(new TableCell(p4)
            {
                TextAlignment = TextAlignment.Center
            });
            number.Cells.Add(new TableCell(p5)
            {
                TextAlignment = TextAlignment.Center
            });
            number.Cells.Add(new TableCell(p6)
            {
                TextAlignment = TextAlignment.Center
            });
            // This runs after every cell is added, because it styles only the cells already in the
            // row. The header row also gets a top line, while SetBorders on the data row leaves
            // its top line off, so the two rows share a single line between them.
            Tools.SetTopBorders(number);
            table.RowGroups[0].Rows.Add(number);

            // Fresh paragraphs are needed because the previous six now belong to header cells, and
            // a WPF text element can have only one parent.
            p1 = new Paragraph();
            p2 = new Paragraph();
            p3 = new Paragraph();
            p4 = new Paragraph();
            p5 = new Paragraph();
            p6 = new Paragraph();

            // The values use double.ToString with the current culture, so the decimal separator
            // follows the machine settings and no rounding is applied.
            p1.Inlines.Add(new Run(_group.FirstMeasure.ToString()));
            p2.Inlines.Add(new Run(_group.SecondMeasure.ToString()));
            p3.Inlines.Add(new Run(_group.ThirdMeasure.ToString()));
            p4.Inlines.Add(new Run(_group.FourthMeasure.ToString()));
            p5.Inlines.Add(new Run(_group.FifthMeasure.ToString()));
            // ResultMeasure is shown as stored, under the average heading; it is not recomputed
            // here from the five values.
            p6.Inlines.Add(new Run(_group.ResultMeasure.ToString()));


            data.Cells.Add(new TableCell(p1)
            {
                TextAlignment = TextAlignment.Center
            });
            data.Cells.Add(new TableCell(p2)
            {
                TextAlignment = TextAlignment.Center
            });
            data.Cells.Add(new TableCell(p3)
            {
                TextAlignment = TextAlignment.Center
            });
            data.Cells.Add(new TableCell(p4)
            {
                TextAlignment = TextAlignment.Center
            });
            data.Cells.Add(new TableCell(p5)
            {
                TextAlignment = TextAlignment.Center
            });
            data.Cells.Add(new TableCell(p6)
            {
                TextAlignment = TextAlignment.Center
            });
            Tools.SetBorders(data);
            table.RowGroups[0].Rows.Add(data);
            doc.Blocks.Add(table);

            var pTitle4 = new Paragraph {FontSize = 16.0};
            pTitle4.Inlines.Add(new Underline(new Run("Оператор:")));
            doc.Blocks.Add(pTitle4);

            var pInfo4 = new Paragraph();
            // The operator's name is the ToString of the record Users.Get returns; the position
            // line is left blank to be filled in by hand.
            pInfo4.Inlines.Add(new Run($"ФИО: {App.Database.Users.Get(_group.UserId)}"));
            pInfo4.Inlines.Add(new LineBreak());
            pInfo4.Inlines.Add(new Run("Должность: ______________________________________"));
            pInfo4.Inlines.Add(new LineBreak());
            doc.Blocks.Add(pInfo4);

            var date = new Paragraph();
            date.Inlines.Add(new Run("Дата "));
            // "d" is the current culture's short date pattern.
            date.Inlines.Add(new Run($"{_group.MeasTime.ToString("d")}"));
            doc.Blocks.Add(date);

            var sign = new Paragraph();
            sign.Inlines.Add(new Run("Подпись _____________"));
            doc.Blocks.Add(sign);
            return doc;
        }
    }
}
