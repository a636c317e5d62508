// Stand-in for the SimpleWPF MVVM library (not served by any registry): start-up and view lookup by
// naming convention, written from the calls that the five programs make.
using System;
using System.Linq;
using System.Reflection;
using System.Windows;
using SimpleWPF.Navigation;
using SimpleWPF.ViewModels;

namespace SimpleWPF.Core
{
    public class SimpleCore
    {
        /// <summary>Registers the provider that the navigation window shows, and navigates it to the first view model.</summary>
        public void Startup(INavigationProvider provider, NavigationViewModelBase defaultNavigation, bool forceDefaultNavigation)
        {
            NavigationStore.Default.Provider = provider;
            if (forceDefaultNavigation || provider.Current == null)
            {
                provider.Current = defaultNavigation;
            }
        }
    }

    public class DataTemplateManager
    {
        /// <summary>Pairs each XxxViewModel of the program with its XxxView as an application-wide DataTemplate.</summary>
        public void LoadDataTemplatesByConvention()
        {
            Assembly assembly = Assembly.GetEntryAssembly() ?? Assembly.GetCallingAssembly();
            Type[] types = assembly.GetTypes();
            foreach (Type viewModel in types.Where(t => t.IsClass && t.Name.EndsWith("ViewModel", StringComparison.Ordinal)))
            {
                string viewName = viewModel.Name.Substring(0, viewModel.Name.Length - "Model".Length);
                Type view = types.FirstOrDefault(t => t.Name == viewName && typeof(FrameworkElement).IsAssignableFrom(t));
                if (view == null)
                {
                    continue;
                }
                var template = new DataTemplate(viewModel) { VisualTree = new FrameworkElementFactory(view) };
                Application.Current.Resources[new DataTemplateKey(viewModel)] = template;
            }
        }
    }
}
