/*
 * Runs ASP.NET requests in process. SiteHost lives in the site's application domain and is called
 * through a remoting proxy. Process wraps each call in a SimpleWorkerRequest subclass, passes it
 * to HttpRuntime and waits for EndOfRequest. It then returns a SiteResponse that is copied back by
 * serialization. Request fills that response from the header callbacks, while the page body is
 * written into the StringWriter.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Hosting;
using System.Web.Security;

namespace CIP.Tests
{
    /// <summary>One answer of the in-process site.</summary>
    [Serializable]
    public class SiteResponse
    {
        /// <summary>
        /// Being Serializable and not MarshalByRefObject, a SiteResponse crosses the domain
        /// boundary as a copy.
        /// </summary>
        public int Status;
        public string Location;
        public List<string> SetCookies = new List<string>();
        public string ContentType;
        public string Body;
    }

    /// <summary>
    /// Lives in the site's application domain (created by ApplicationHost, this assembly copied into the
    /// site's bin/) and runs requests through ASP.NET.
    /// </summary>
    public class SiteHost : MarshalByRefObject
    {
        public override object InitializeLifetimeService()
        {
            // A null lease keeps the host alive for the whole test run instead of letting remoting
            // release it after the default lease time.
            return null;
        }

        /// <summary>A forms-authentication cookie for the user, minted by the site itself.</summary>
        public string AuthCookie(string user)
        {
            FormsAuthentication.Initialize();
            // The ticket is not persistent and expires after 60 minutes. It is encrypted inside
            // the site's own domain, so the site accepts it as its own.
            FormsAuthenticationTicket ticket = new FormsAuthenticationTicket(user, false, 60);
            return FormsAuthentication.FormsCookieName + "=" + FormsAuthentication.Encrypt(ticket);
        }

        /// <summary>Makes the site read its configuration again, as a preferences change does.</summary>
        public void UnloadConfiguration()
        {
            SYDALIX.CIP.CIPConfiguration.Unload();
        }

        public bool ValidateUser(string user, string password)
        {
            // Validation goes through whatever Membership provider the site configures.
            return Membership.ValidateUser(user, password);
        }

        public SiteResponse Process(string verb, string path, string query, string body, string contentType, string cookie)
        {
            StringWriter output = new StringWriter();
            Request request = new Request(path, query, output, verb, body, contentType, cookie);
            HttpRuntime.ProcessRequest(request);
            // HttpRuntime may finish the request on another thread, so the call waits for Done,
            // for at most 60 seconds.
            request.Done.WaitOne(TimeSpan.FromSeconds(60));
            // The body is read only after the wait, once the page has finished writing.
            request.Response.Body = output.ToString();
            return request.Response;
        }

        private class Request : SimpleWorkerRequest
        {
            private readonly string verb;
            private readonly byte[] body;
            private readonly string contentType;
            private readonly string cookie;
            public readonly SiteResponse Response = new SiteResponse();
            public readonly System.Threading.ManualResetEvent Done = new System.Threading.ManualResetEvent(false);

            public Request(string page, string query, TextWriter output, string verb, string body, string contentType, string cookie)
                : base(page, query, output)
            {
                this.verb = verb;
                // A null body becomes an empty array, so the length header below is "0" rather
                // than failing.
                this.body = Encoding.UTF8.GetBytes(body ?? "");
                this.contentType = contentType;
                this.cookie = cookie;
            }

            public override string GetHttpVerbName() { return verb; }
            public override byte[] GetPreloadedEntityBody() { return body; }
            /// <summary>
            /// The whole body is handed over up front, so ReadEntityBody never has more to give and
            /// returns 0.
            /// </summary>
            public override bool IsEntireEntityBodyIsPreloaded() { return true; }
            public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

            public override string GetKnownRequestHeader(int index)
            {
                switch (index)
                {
                    // Content type and length are reported only for POST.
                    case HeaderContentType: return verb == "POST" ? contentType : null;
                    case HeaderContentLength: return verb == "POST" ? body.Length.ToString() : null;
                    case HeaderCookie: return cookie;
                    // Every request claims host localhost.
                    case HeaderHost: return "localhost";
                    default: return base.GetKnownRequestHeader(index);
                }
            }

            public override void SendStatus(int statusCode, string statusDescription)
            {
                Response.Status = statusCode;
            }

            public override void SendKnownResponseHeader(int index, string value)
            {
                // Only Location, Set-Cookie and Content-Type are kept, and each Set-Cookie header
                // adds one entry.
                if (index == HeaderLocation) Response.Location = value;
                else if (index == HeaderSetCookie) Response.SetCookies.Add(value);
                else if (index == HeaderContentType) Response.ContentType = value;
            }

            public override void SendUnknownResponseHeader(string name, string value)
            {
                // Headers sent by name are mapped to a known index, so a Location or Set-Cookie
                // sent this way is still captured. Names that match none of the three kept headers
                // are dropped.
                SendKnownResponseHeader(GetKnownResponseHeaderIndex(name), value);
            }

            public override void EndOfRequest()
            {
                base.EndOfRequest();
                // Done is set only after the base class has finished ending the request, which
                // releases the wait in Process.
                Done.Set();
            }
        }
    }
}
