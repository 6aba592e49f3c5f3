// Stand-in for Microsoft.Web.Services3 (WSE 3.0), which no package registry serves: the base class of the
// DigiKey proxies.  It adds no WS-Security processing: the calls are plain SOAP 1.1 through SoapHttpClientProtocol.
using System.Web.Services.Protocols;

namespace Microsoft.Web.Services3
{
    public class WebServicesClientProtocol : SoapHttpClientProtocol
    {
    }
}

// The namespace of WSE's security tokens, which PremierResultsHelper imports; the stand-in adds no tokens.
namespace Microsoft.Web.Services3.Security
{
}
