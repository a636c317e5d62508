// Stand-in for the SimpleWPF MVVM library (not served by any registry): modal dialogs and their results,
// written from the calls that the five programs make.
using System;
using System.Windows.Threading;
using SimpleWPF.Components;

namespace SimpleWPF.Dialog
{
    public enum DialogResults
    {
        Undefined,
        OK,
        Yes,
        No,
        Continue,
        Contact
    }

    public interface IDialogWindow
    {
        bool? DialogResult { get; set; }
        object DataContext { get; set; }
        bool? ShowDialog();
    }

    public abstract class DialogViewModelBase<T> : ObservableObject
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Solution { get; set; }
        public T DialogResult { get; set; }

        protected DialogViewModelBase(string title, string message) : this(title, message, string.Empty)
        {
        }

        protected DialogViewModelBase(string title, string message, string solution)
        {
            Title = title;
            Message = message;
            Solution = solution;
        }

        /// <summary>Records the result and closes the dialog window.</summary>
        public void CloseDialogWithResult(IDialogWindow dialog, T result)
        {
            DialogResult = result;
            if (dialog != null)
            {
                dialog.DialogResult = true;
            }
        }
    }

    public interface IDialogService
    {
        T OpenDialog<T>(DialogViewModelBase<T> viewModel);
    }

    /// <summary>Shows a dialog view model in a modal window of the given window's type.</summary>
    public class DialogService : IDialogService
    {
        private readonly IDialogWindow window;
        private bool windowUsed;

        public DialogService(IDialogWindow window)
        {
            this.window = window;
        }

        public T OpenDialog<T>(DialogViewModelBase<T> viewModel)
        {
            // A call from another thread shows the dialog on the thread that made the window (a worker thread can't make one).
            if (window is DispatcherObject owner && !owner.CheckAccess())
            {
                return owner.Dispatcher.Invoke(() => OpenDialog(viewModel));
            }
            // A window shows once: later calls get a new one.
            IDialogWindow dialog = windowUsed ? (IDialogWindow)Activator.CreateInstance(window.GetType()) : window;
            windowUsed = true;
            dialog.DataContext = viewModel;
            dialog.ShowDialog();
            return viewModel.DialogResult;
        }
    }
}
