/*
 * Lazily walks the visual tree below an element, depth first, and yields each FrameworkElement
 * with the given name. The starting element itself is never tested.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Belnolia.Client.Controls
{
	public static class Helpers
	{
		public static IEnumerable<FrameworkElement> FindInVisualTreeDown(DependencyObject parent, string name)
		{
			for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				var child = VisualTreeHelper.GetChild(parent, i);
				var element = child as FrameworkElement;

				if (element != null && element.Name == name)
					yield return element;

				// The walk goes on into a child even after it matched, so nested elements with the
				// same name are all returned, parents first.
				foreach (var found in FindInVisualTreeDown(child, name))
					yield return found;
			}
		}
	}
}
