/*
 * A non-resizable tool window, centred on its owner and sized to its content, that shows a text
 * block with a 24-unit margin. Text reads and writes that block's text directly.
 */
using System.Windows;
using System.Windows.Controls;

namespace Belnolia.Client.Controls
{
	public class WaitScreen : Window
	{
		private TextBlock m_TextBlock = new TextBlock();

		public WaitScreen()
		{
			WindowStyle = WindowStyle.ToolWindow;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			SizeToContent = SizeToContent.WidthAndHeight;
			ResizeMode = ResizeMode.NoResize;
			m_TextBlock.Margin = new Thickness(24);
			Content = m_TextBlock;
		}

		public string Text
		{
			get
			{
				return m_TextBlock.Text;
			}
			set
			{
				m_TextBlock.Text = value;
			}
		}
	}
}
