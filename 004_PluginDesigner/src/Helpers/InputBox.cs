using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace PluginDesigner
{
    /// <summary>Asks for one line of text in a modal window on the UI thread, from any thread.</summary>
    public static class InputBox
    {
        public static Task<string> ShowDialog(string prompt)
        {
            string answer = Application.Current.Dispatcher.Invoke(() =>
            {
                var text = new TextBox { Margin = new Thickness(0, 8, 0, 8) };
                var ok = new Button { Content = "OK", IsDefault = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
                var panel = new StackPanel { Margin = new Thickness(12) };
                panel.Children.Add(new TextBlock { Text = prompt, TextWrapping = TextWrapping.Wrap });
                panel.Children.Add(text);
                panel.Children.Add(ok);
                var window = new Window { Content = panel, Width = 420, SizeToContent = SizeToContent.Height, Owner = Application.Current.MainWindow, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = "Plugin Designer" };
                ok.Click += (s, e) => window.DialogResult = true;
                return window.ShowDialog() == true ? text.Text : null;
            });
            return Task.FromResult(answer);
        }
    }

    /// <summary>A message window over the designer: the message, a note and a close button.</summary>
    public class Error
    {
        private readonly Window owner;

        public Error(Window owner)
        {
            this.owner = owner;
        }

        public string Message { get; set; }
        public string Notification { get; set; }
        public string CloseButtonText { get; set; }

        /// <summary>Must run on the UI thread.</summary>
        public void Show()
        {
            var close = new Button { Content = CloseButtonText, IsCancel = true, Width = 80, HorizontalAlignment = HorizontalAlignment.Right };
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = Message, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(new TextBlock { Text = Notification, Margin = new Thickness(0, 8, 0, 8), TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(close);
            var window = new Window { Content = panel, Width = 420, SizeToContent = SizeToContent.Height, Owner = owner, WindowStartupLocation = WindowStartupLocation.CenterOwner, Title = "Plugin Designer" };
            close.Click += (s, e) => window.Close();
            window.Show();
        }
    }
}
