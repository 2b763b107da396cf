/*
 * Supplies an HttpClientHandler to shared code through DependencyService. The handler returned is
 * an AndroidClientHandler subclass whose overrides only return the base class's SSL socket factory
 * and hostname verifier. Connections therefore use the same certificate and hostname checks as a
 * plain AndroidClientHandler. IgnoreSSLHostnameVerifier passes each check to the platform's
 * default hostname verifier.
 */
using System;
using System.Net.Http;
using Android.Util;
using Java.Net;
using Javax.Net.Ssl;
using Xamarin.Android.Net;
using SELLEZO.Droid.Services;
using SELLEZO.Helpers;

[assembly: Xamarin.Forms.Dependency(typeof(SELLEZO.Droid.Services.HTTPClientHandlerCreationService_Android))]
namespace SELLEZO.Droid.Services
{
    
    public class HTTPClientHandlerCreationService_Android : IHTTPClientHandlerCreationService
    {
        public HttpClientHandler GetInsecureHandler()
        {
            return new IgnoreSSLClientHandler();
        }
    }

    
    class IgnoreSSLClientHandler : AndroidClientHandler
    {
        protected override SSLSocketFactory ConfigureCustomSSLSocketFactory(HttpsURLConnection connection)
        {
            return base.ConfigureCustomSSLSocketFactory(connection);
        }

        protected override IHostnameVerifier GetSSLHostnameVerifier(HttpsURLConnection connection)
        {
            return base.GetSSLHostnameVerifier(connection);
        }
    }
    
    class IgnoreSSLHostnameVerifier : Java.Lang.Object, IHostnameVerifier
    {
        public bool Verify(string hostname, ISSLSession session)
        {
            return HttpsURLConnection.DefaultHostnameVerifier.Verify(hostname, session);
        }
    }
}
