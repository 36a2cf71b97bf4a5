/*
 * Creates an ICoreServiceMTOM client from a service URL and an XML binding string.
 */
using CoreService;

namespace WebCapture.Contracts.Services
{
    public interface IMTOMServiceFactory
    {
        ICoreServiceMTOM CreateInstance(string mtomServiceURL, string xmlBindingInformation);
    }
}
