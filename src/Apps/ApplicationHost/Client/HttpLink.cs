/*
 * Holds the settings collection it is given and returns that same reference through
 * ClientSettings.
 */
using System.Collections.Specialized;

namespace Belnolia.Client
{
	public class HttpLink
	{
		private NameValueCollection m_ClientSettings;

		public HttpLink(NameValueCollection clientSettings)
		{
			m_ClientSettings = clientSettings;
		}

		public NameValueCollection ClientSettings
		{
			get
			{
				return m_ClientSettings;
			}
		}
	}
}
