/*
 * Contract for a cockpit: whether its lower pane is hidden, and showing or updating content.
 */
namespace Belnolia.Client.Agent
{
	public interface ICockpit
	{
		bool HideLowerPane { get; }

		void ShowOrUpdateContent();
	}
}
