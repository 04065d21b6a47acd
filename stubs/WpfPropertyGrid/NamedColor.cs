// Stand-in for the WpfPropertyGrid library, which no package registry serves: a colour with its name.
using System.Windows.Media;

namespace System.Windows.Controls.WpfPropertyGrid
{
	public class NamedColor
	{
		public NamedColor(string name, Color color)
		{
			Name = name;
			Color = color;
		}

		public string Name { get; private set; }

		public Color Color { get; private set; }
	}
}
