/*
 * Shows a FlowDocument in a reader window with a print button. Before the reader gets the
 * document, it is laid out once in a hidden throwaway window. It is then detached from that
 * window, because a FlowDocument can sit in only one viewer at a time. Closing the window removes
 * a pack URI from the PackageStore.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Threading;
using System.Xml;

namespace ShewhartControlChart.Views
{
    /// <summary>
    /// Логика взаимодействия для ReportView.xaml
    /// </summary>
    public partial class ReportView : Window
    {
        public ReportView(FlowDocument document)
        {
            InitializeComponent();
            ForceRenderFlowDocument(document);
            DocReader.Document = document;
        }

        private void PrintButton_Click(object sender, RoutedEventArgs e)
        {
            DocReader.Print();
        }

        static string ForceRenderFlowDocumentXaml = @"<Window xmlns=""http://schemas.microsoft.com/netfx/2007/xaml/presentation""
                  xmlns:x=""http://schemas.microsoft.com/winfx/2006/xaml"">
               <FlowDocumentScrollViewer Name=""viewer""/>
          </Window>";

        public static void ForceRenderFlowDocument(FlowDocument document)
        {
            using (var xmlReader = new XmlTextReader(new StringReader(ForceRenderFlowDocumentXaml)))
            {
                var window = XamlReader.Load(xmlReader) as Window;
                var viewer = LogicalTreeHelper.FindLogicalNode(window, "viewer") as FlowDocumentScrollViewer;
                viewer.Document = document;
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Moved off-screen to int.MaxValue and kept out of the taskbar so the user never
                // sees it.
                window.Top = int.MaxValue;
                window.Left = int.MaxValue;
                window.ShowInTaskbar = false;
                window.Show();
                // Invoking an empty action at Loaded priority blocks until the queued layout and
                // render work has run.
                Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Loaded, new Action(delegate { }));
                viewer.Document = null;
                window.Close();
            }
        }

        private void ReportView_OnClosing(object sender, CancelEventArgs e)
        {
            PackageStore.RemovePackage(new Uri("pack://filename.xps"));
        }
    }
}
