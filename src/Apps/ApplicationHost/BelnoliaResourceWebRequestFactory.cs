/*
 * Serves image streams embedded as WPF resources to WebRequest callers that use the custom scheme.
 * Register installs one shared factory instance; each request it creates yields a response whose
 * GetResponseStream takes the URI host as a file name under Images/ in the configured resource
 * assembly. If that lookup throws or no assembly is configured, it retries in the default
 * assembly.
 */
using System;
using System.IO;
using System.Net;
using System.Windows;

public sealed class BelnoliaResourceWebRequestFactory : IWebRequestCreate
{
    public const string Scheme = "nixxisresource";
    private const string DefaultResourceAssembly = "BelnoliaWpfControls";
    /// <summary>
    /// Static, so a new value applies to every later lookup from any request.
    /// </summary>
    private static string m_ResourceAssembly = DefaultResourceAssembly;

    public static string ResourceAssembly
    {
        get { return m_ResourceAssembly; }
        set { m_ResourceAssembly = value; }
    }

    private class BelnoliaResourceWebRequest : WebRequest
    {
        public BelnoliaResourceWebRequest(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; set; }

        public override WebResponse GetResponse()
        {
            return new BelnoliaResourceWebResponse(Uri);
        }
    }

    private class BelnoliaResourceWebResponse : WebResponse
    {
        public BelnoliaResourceWebResponse(Uri uri)
        {
            Uri = uri;
        }

        public Uri Uri { get; set; }

        public override Stream GetResponseStream()
        {
            Exception resultEx = null;
            try
            {
                if (ResourceAssembly != null)
                    return Application.GetResourceStream(new Uri("pack://application:,,,/" + ResourceAssembly + ";component/Images/" + Uri.Host)).Stream;
            }
            catch (Exception ex)
            {
                resultEx = ex;
            }

            // A null or non-default assembly falls back here; an exception from this second lookup
            // is not caught.
            if (ResourceAssembly != DefaultResourceAssembly)
                return Application.GetResourceStream(new Uri("pack://application:,,,/" + DefaultResourceAssembly + ";component/Images/" + Uri.Host)).Stream;

            // Reached only when the configured assembly is the default and its lookup failed, so
            // the first failure is rethrown.
            throw resultEx;
        }
    }

    private static BelnoliaResourceWebRequestFactory _factory = new BelnoliaResourceWebRequestFactory();

    public static void Register()
    {
        WebRequest.RegisterPrefix(Scheme, _factory);
    }

    WebRequest IWebRequestCreate.Create(Uri uri)
    {
        return new BelnoliaResourceWebRequest(uri);
    }

    /// <summary>
    /// Private, so the static _factory instance is the only one registered.
    /// </summary>
    private BelnoliaResourceWebRequestFactory()
    {
    }
}
