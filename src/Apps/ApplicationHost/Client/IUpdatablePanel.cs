/*
 * Contract for a panel that can be asked to refresh itself.
 */
namespace Belnolia.Client.Agent
{
	public interface IUpdatablePanel
	{
		void Refresh();
	}
}
