/*
 * Code-behind for a view whose scroll viewer turns mouse-wheel movement into horizontal line
 * scrolling and whose list keeps the selected item scrolled into view.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace TorvoTra.Views
{
    /// <summary>
    /// Interaction logic for InfoView.xaml
    /// </summary>
    public partial class InfoView : UserControl
    {
        public InfoView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = (ScrollViewer)sender;
            // A negative Delta, from turning the wheel toward the user, scrolls right and a
            // positive one scrolls left; marking the event handled stops the default vertical
            // scroll.
            if (e.Delta < 0)
            {
                scrollViewer.LineRight();
            }
            else
            {
                scrollViewer.LineLeft();
            }
            e.Handled = true;
        }

        private void InfoListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            InfoListView.ScrollIntoView(InfoListView.SelectedItem);
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
