// Stand-in for the ColorPickerControls library, which no package registry serves:
// it edits the colour of its DataContext (ColorText, A, R, G and B) with a text box and four sliders.
using System.Windows.Controls;
using System.Windows.Data;

namespace ColorPickerControls.Pickers
{
	public class ColorPickerStandardWithAlpha : UserControl
	{
		public ColorPickerStandardWithAlpha()
		{
			var panel = new StackPanel();
			var colorText = new TextBox();
			colorText.SetBinding(TextBox.TextProperty, new Binding("ColorText") { Mode = BindingMode.TwoWay });
			panel.Children.Add(colorText);

			foreach (string channel in new[] { "A", "R", "G", "B" })
			{
				var slider = new Slider { Minimum = 0, Maximum = 255, IsSnapToTickEnabled = true, TickFrequency = 1 };
				slider.SetBinding(Slider.ValueProperty, new Binding(channel) { Mode = BindingMode.TwoWay });
				panel.Children.Add(new TextBlock { Text = channel });
				panel.Children.Add(slider);
			}

			Content = panel;
		}
	}
}
