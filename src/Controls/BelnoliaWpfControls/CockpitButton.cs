/*
 * A Button subtype that adds no members and behaves as a plain Button.
 */
using System.Windows.Controls;

namespace Belnolia.Client.Controls
{
	public class CockpitButton : Button
	{
	}
}
