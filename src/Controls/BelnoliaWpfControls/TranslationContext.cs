namespace Belnolia.Client.Controls
{
	public class TranslationContext
	{
		public TranslationContext(string context)
		{
		}

		// No translations ship with the program: the text is shown as it is.
		public string Translate(string text)
		{
			return text;
		}
	}
}
