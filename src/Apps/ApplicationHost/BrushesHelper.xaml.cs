/*
 * Code-behind of a theme brush editor. Choosing an entry in cboBrushes loads it into the
 * "solidColorBrushHelper" resource, and swatch buttons set that helper's colour, which saves into
 * the current theme. Save and Load write the current theme to an XML file and read it back. A
 * context menu picks the preview background with radio-style checking, and a combo box resizes the
 * main window, whose size Resolution reports.
 */
using Belnolia.Client.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Xml;

namespace Belnolia
{
    /// <summary>
    /// Interaction logic for BrushesHelper.xaml
    /// </summary>
    public partial class BrushesHelper : UserControl, System.ComponentModel.INotifyPropertyChanged
	{
		public static string Translate(string text)
		{
			return TranslationContext.Translate(text);
		}

		private static TranslationContext TranslationContext = new TranslationContext("BrushesHelper");

		/// <summary>
		/// Holds the Name of the checked preview menu item; "None" until one is picked.
		/// </summary>
		string m_PreviewBackground = "None";

		public BrushesHelper()
        {
			InitializeComponent();
			// Requires the main window to exist when this control is constructed; Resolution is
			// re-notified on every resize.
			Application.Current.MainWindow.SizeChanged += MainWindow_SizeChanged;
        }

		void MainWindow_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			FirePropertyChanged("Resolution");
		}

		private void Save(object sender, RoutedEventArgs e)
		{
			Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

			dlg.DefaultExt = ".xml";
			dlg.Filter = "XML|*.xml";
			dlg.AddExtension = true;
			dlg.CheckFileExists = false;

			// ShowDialog returns a nullable bool; null counts as cancelled.
			if (dlg.ShowDialog() ?? false)
			{
				WaitScreen wait = new WaitScreen();
				wait.Text = TranslationContext.Translate("Please wait...");
				wait.Owner = Application.Current.MainWindow;
				wait.Show();

				// The wait screen closes in finally whether serialization succeeds or fails;
				// failures are shown in a message box.
				try
				{
					XmlDocument theDocument = Theme.CurrentTheme.Serialize();
					theDocument.Save(dlg.FileName);
				}
				catch (Exception ex)
				{
					MessageBox.Show(ex.Message, TranslationContext.Translate("Save"), MessageBoxButton.OK, MessageBoxImage.Error);
				}
				finally
				{
					wait.Close();
				}
			}
		}

		private void Load(object sender, RoutedEventArgs e)
		{
			Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

			dlg.DefaultExt = ".xml";
			dlg.Filter = "XML|*.xml";
			dlg.CheckFileExists = true;
			dlg.Multiselect = false;

			if (dlg.ShowDialog() ?? false)
			{
				WaitScreen wait = new WaitScreen();
				wait.Text = TranslationContext.Translate("Please wait...");
				wait.Owner = Application.Current.MainWindow;
				wait.Show();

				try
				{
					XmlDocument theDocument = new XmlDocument();
					// A null resolver stops the loader from fetching external DTDs or entities
					// named in the file.
					theDocument.XmlResolver = null;
					theDocument.Load(dlg.FileName);
					Theme.CurrentTheme.Deserialize(theDocument);
					// Writes the loaded document back to the same file; any failure in loading,
					// deserializing or writing is swallowed.
					theDocument.Save(dlg.FileName);
				}
				catch (Exception)
				{
				}
				finally
				{
					wait.Close();
				}
			}
		}

		private void cboBrushes_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			BrushHelper brushHelper = this.Resources["solidColorBrushHelper"] as BrushHelper;

			if (cboBrushes.SelectedItem != null)
			{
				// Items are KeyValuePair<string, Brush> pairs of brush name and brush.
				string name = (cboBrushes.SelectedItem as KeyValuePair<string, Brush>?).Value.Key;

				brushHelper.SetBrush(name, (cboBrushes.SelectedItem as KeyValuePair<string, Brush>?).Value.Value);
			}
			else
				brushHelper.SetBrush(null, null);

			// Needed because SetBrush writes the colour fields directly and raises only
			// InitialColor and Name.
			brushHelper.ForceRefresh();
		}

		private void cboBrushes_DropDownOpened(object sender, EventArgs e)
		{
			// Re-notifies the brush list so the drop-down shows current theme brushes.
			Theme.CurrentTheme.NotifyStaticPropertyChanged("BrushesList");
		}

		public string PreviewBackground
		{
			get
			{
				return m_PreviewBackground;
			}
			set
			{
				m_PreviewBackground = value;
				FirePropertyChanged("PreviewBackground");
			}
		}

		private void MenuItemChecked(object sender, RoutedEventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			PreviewBackground = menuItem.Name;
			var menuItems = menuItem.Parent as ContextMenu;
			// Unchecking the other items fires MenuItemUnChecked for them; that handler returns
			// early because the item just clicked is already checked.
			foreach (MenuItem item in menuItems.Items)
				item.IsChecked = (item == menuItem);
			e.Handled = true;
		}

		private void MenuItemUnChecked(object sender, RoutedEventArgs e)
		{
			MenuItem menuItem = sender as MenuItem;
			var menuItems = menuItem.Parent as ContextMenu;
			// If the user unchecks the only checked item, it is checked again, so one preview
			// background always stays selected.
			foreach (var item in menuItems.Items)
				if ((item as MenuItem).IsChecked)
				{
					e.Handled = true;
					return;
				}
			
			menuItem.IsChecked = true;
			e.Handled = true;
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public void FirePropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
		}

		private void Button_Click(object sender, RoutedEventArgs e)
		{
			// Assumes the button template has an element named "Rectangle" filled with a
			// SolidColorBrush; going through the Color setter causes a single save.
			Rectangle rect = Helpers.FindInVisualTreeDown(sender as Button, "Rectangle").First() as Rectangle;

			BrushHelper brushHelper = this.Resources["solidColorBrushHelper"] as BrushHelper;
			brushHelper.Color = (rect.Fill as SolidColorBrush).Color;
		}

		private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			var combo = sender as ComboBox;
			// Index 0 leaves the window as it is; 1, 2 and 3 restore the window from maximized and
			// set 1280x720, 1920x1080 or 3840x2160.
			if (combo.SelectedIndex == 1)
			{
				Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
				Application.Current.MainWindow.Width = 1280;
				Application.Current.MainWindow.Height = 720;
			}
			else if (combo.SelectedIndex == 2)
			{
				Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
				Application.Current.MainWindow.Width = 1920;
				Application.Current.MainWindow.Height = 1080;
			}
			else if (combo.SelectedIndex == 3)
			{
				Application.Current.MainWindow.WindowState = System.Windows.WindowState.Normal;
				Application.Current.MainWindow.Width = 3840;
				Application.Current.MainWindow.Height = 2160;
			}
		}

		public string Resolution
		{
			get
			{
				// For example a 1280 by 720 window gives "1280x720".
				return string.Format("{0}x{1}", Application.Current.MainWindow.Width, Application.Current.MainWindow.Height);
			}
		}
	}
}
