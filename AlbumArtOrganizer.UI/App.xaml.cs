using System;
using System.ComponentModel.Composition.Hosting;
using System.Windows;

namespace AlbumArtOrganizer.UI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            // The plug-in assemblies lie beside the exe, so the container fills MainWindow's
            // imports with every scanner factory and image finder found there.
            var catalog = new AggregateCatalog(new AssemblyCatalog(typeof(App).Assembly),
                                               new DirectoryCatalog(AppDomain.CurrentDomain.BaseDirectory));
            var container = new CompositionContainer(catalog);

            container.GetExportedValue<Window>("MainWindow").Show();
        }
    }
}
