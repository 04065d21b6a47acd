// Stand-in for the WpfPropertyGrid library, which no package registry serves: a list of named colours.
using System.Collections.ObjectModel;

namespace System.Windows.Controls.WpfPropertyGrid
{
	public class NamedColorList : ObservableCollection<NamedColor>
	{
		private static NamedColorList m_RecentList = new NamedColorList();

		public static NamedColorList RecentList
		{
			get
			{
				return m_RecentList;
			}
		}
	}
}
