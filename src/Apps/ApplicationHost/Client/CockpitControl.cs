using System.Windows.Controls;

namespace Belnolia.Client.Agent
{
	// What a cockpit shows comes from the application server, which is not part of this program.
	public class CockpitControl : UserControl, IUpdatablePanel
	{
		public CockpitControl(HttpLink clientLink)
		{
		}

		/// <summary>
		/// Only redraws the control; nothing is fetched again.
		/// </summary>
		public void Refresh()
		{
			InvalidateVisual();
		}
	}
}
