/*
 * Treats the brush resources of the running application as a theme. It lists them, replaces them
 * by key, and saves or loads them as XML with each brush written as XAML text. Keys come from the
 * top-level dictionary and its direct merged dictionaries. Loading writes every brush back and
 * then raises StaticPropertyChanged for BrushesList.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace Belnolia.Client.Controls
{
	public class Theme
	{
		private static Theme m_CurrentTheme = new Theme();

		public static event EventHandler<PropertyChangedEventArgs> StaticPropertyChanged;

		public static Theme CurrentTheme
		{
			get
			{
				return m_CurrentTheme;
			}
		}

		private static ResourceDictionary Resources
		{
			get
			{
				return Application.Current.Resources;
			}
		}

		private static IEnumerable<string> BrushKeys
		{
			get
			{
				// Distinct drops keys defined in more than one dictionary, and each key's brush is
				// read through the top-level indexer.
				return Resources.Keys.Cast<object>()
					.Concat(Resources.MergedDictionaries.SelectMany(dictionary => dictionary.Keys.Cast<object>()))
					.OfType<string>()
					.Where(key => Resources[key] is Brush)
					.Distinct()
					.OrderBy(key => key, StringComparer.Ordinal);
			}
		}

		public static List<KeyValuePair<string, Brush>> BrushesList
		{
			get
			{
				var brushes = new List<KeyValuePair<string, Brush>>();

				foreach (string key in BrushKeys)
				{
					var brush = (Brush)Resources[key];

					// A frozen brush is cloned so the list entry can be changed. An unfrozen brush
					// is the same instance that the resources hold.
					if (brush.IsFrozen)
						brush = brush.Clone();

					brushes.Add(new KeyValuePair<string, Brush>(key, brush));
				}

				return brushes;
			}
		}

		public void SetBrush(string name, Brush brush)
		{
			// Writes only to the top-level dictionary, so a merged entry with the same key is
			// shadowed, not changed.
			Resources[name] = brush;
		}

		public XmlDocument Serialize()
		{
			var document = new XmlDocument();
			var root = document.CreateElement("Theme");
			document.AppendChild(root);

			foreach (string key in BrushKeys)
			{
				var element = document.CreateElement("Brush");
				element.SetAttribute("Key", key);
				element.InnerText = XamlWriter.Save(Resources[key]);
				root.AppendChild(element);
			}

			return document;
		}

		public void Deserialize(XmlDocument document)
		{
			foreach (XmlElement element in document.DocumentElement.GetElementsByTagName("Brush"))
				SetBrush(element.GetAttribute("Key"), (Brush)XamlReader.Parse(element.InnerText));

			NotifyStaticPropertyChanged("BrushesList");
		}

		public void NotifyStaticPropertyChanged(string propertyName)
		{
			if (StaticPropertyChanged != null)
				StaticPropertyChanged(null, new PropertyChangedEventArgs(propertyName));
		}
	}
}
