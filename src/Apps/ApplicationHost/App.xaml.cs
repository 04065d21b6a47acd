/*
 * Startup registers a request factory, then shows a main window whose content is a start page
 * built from the application settings, and asks that page to show its content. A "/brushes"
 * argument also opens a brushes window owned by the main window.
 */
using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using Belnolia.Client;

namespace Belnolia
{
	public partial class App : Application
	{
		private void Application_Startup(object sender, StartupEventArgs e)
		{
			BelnoliaResourceWebRequestFactory.Register();

			var startPage = new StartPageControl(new HttpLink(ConfigurationManager.AppSettings));
			var mainWindow = new Window();
			mainWindow.Title = "Belnolia";
			mainWindow.Content = startPage;
			mainWindow.SetResourceReference(Window.BackgroundProperty, "WindowBackgroundBrush");
			mainWindow.Show();
			startPage.ShowOrUpdateContent();

			// The match ignores case, so "/Brushes" or "/BRUSHES" also opens the window.
			if (e.Args.Contains("/brushes", StringComparer.OrdinalIgnoreCase))
			{
				var brushesWindow = new Window();
				brushesWindow.Title = "Brushes";
				brushesWindow.Width = 480;
				brushesWindow.Height = 480;
				brushesWindow.Owner = mainWindow;
				brushesWindow.Content = new BrushesHelper();
				brushesWindow.Show();
			}
		}
	}
}
