// Stand-in for the SimpleWPF MVVM library (not served by any registry): navigation between view models,
// written from the calls that the five programs make.
using System.Windows;
using System.Windows.Data;
using SimpleWPF.ViewModels;

namespace SimpleWPF.Navigation
{
    public interface INavigationWindow
    {
    }

    public interface INavigationProvider
    {
        NavigationViewModelBase Current { get; set; }
        INavigationWindow Window { get; set; }
    }

    /// <summary>Holds the navigation provider that the program registered at start-up.</summary>
    public class NavigationStore
    {
        public static NavigationStore Default { get; } = new NavigationStore();

        public INavigationProvider Provider { get; set; }
    }

    /// <summary>The main window: its DataContext is the registered provider and it shows the provider's Current.</summary>
    public class NavigationWindow : Window, INavigationWindow
    {
        public NavigationWindow()
        {
            var provider = NavigationStore.Default.Provider;
            if (provider != null)
            {
                provider.Window = this;
                DataContext = provider;
            }
            SetBinding(ContentProperty, new Binding(nameof(INavigationProvider.Current)));
        }
    }
}

namespace SimpleWPF.ViewModels
{
    using SimpleWPF.Components;
    using SimpleWPF.Navigation;

    public class NavigationViewModelBase : ObservableObject
    {
        private readonly NavigationStore navigationStore;

        public NavigationViewModelBase() : this(NavigationStore.Default)
        {
        }

        public NavigationViewModelBase(NavigationStore navigationStore)
        {
            this.navigationStore = navigationStore ?? NavigationStore.Default;
        }

        /// <summary>Shows another view model in the main window.</summary>
        protected void Navigate(NavigationViewModelBase viewModel)
        {
            navigationStore.Provider.Current = viewModel;
        }
    }
}
