using CoreService;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.Xml;
using System.Xml.Linq;
using Capture.Core.Data.Serialization;
using WebCapture.Contracts.Services;

namespace WebCapture.Services
{
    /// <summary>
    /// Instantiates new instances of Core MTOM services and returns them.
    /// </summary>
    public class MTOMServiceFactory : IMTOMServiceFactory
    {
        /// <summary>
        /// Creates an instance of the MTOM service to be used for uploading to Core.
        /// </summary>
        /// <param name="mtomServiceURL">URL to the Core MTOM Service.</param>
        /// <param name="xmlBindingInformation">XML string representing any custom information to be used by the service.</param>
        public ICoreServiceMTOM CreateInstance(string mtomServiceURL, string xmlBindingInformation)
        {
            return CreateMTOMServiceClient(mtomServiceURL, xmlBindingInformation);
        }

        /// <summary>
        /// Creates an MTOM compliant service client used to communicate to the server with.
        /// </summary>
        /// <param name="mtomServiceUrl">The Core URL endpoint</param>
        /// <returns>MTOM compliant service client</returns>
        private ICoreServiceMTOM CreateMTOMServiceClient(string mtomServiceUrl, string xmlBindingInformation)
        {
            BasicHttpBinding binding = GenerateBinding(mtomServiceUrl, xmlBindingInformation);

            // We need to create a service by using the ChannelFactory class.
            ChannelFactory<ICoreServiceMTOM> factory = new ChannelFactory<ICoreServiceMTOM>(
                binding,
                new EndpointAddress(mtomServiceUrl));

            // We need to override the data contract serializer behavior with a custom one
            // that resolves our contracts. The default one associates the XML in the SOAP message 
            // with specific .Net types we have shared for the service.
            // Resolving the contracts in the store causes issues, especially for batch fields of 
            // a derived type. It appears as though the client will serialize
            // it as a Document or Batch type, whereas the server will serialize to a BatchField,
            // losing the data of the enum or date fields.
            // Loop over the operations and set the resolver to the custom one.
            foreach (var operation in factory.Endpoint.Contract.Operations)
            {
                DataContractSerializerOperationBehavior dataContractBehavior =
                    operation.Behaviors.Find<DataContractSerializerOperationBehavior>()
                        as DataContractSerializerOperationBehavior;
                dataContractBehavior.DataContractResolver = new CoreDataContractResolver();
            }

            // Create and store the channel that we use the proxy to make serveice calls.
            return factory.CreateChannel();
        }

        /// <summary>
        /// Generates the binding to be used for a given service.
        /// </summary>
        /// <param name="mtomServiceURL">The MTOM service URL to consume</param>
        /// <param name="xmlBindingInformation">Xml containing any custom binding attributes to be used (Max Receive Message Size, for example)</param>
        /// <returns>BasicHttpBinding to use in connecting to MTOM service</returns>
        private BasicHttpBinding GenerateBinding(string mtomServiceURL, string xmlBindingInformation)
        {
            BasicHttpBinding binding = GetDefaultBinding();

            if (!string.IsNullOrWhiteSpace(mtomServiceURL))
            {
                binding.Security.Mode = mtomServiceURL.ToLower().Contains("https") ?
                    BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;
                binding.Security.Transport.ClientCredentialType = mtomServiceURL.ToLower().Contains("https") ?
                    HttpClientCredentialType.Windows : HttpClientCredentialType.None;
            }

            if (!string.IsNullOrWhiteSpace(xmlBindingInformation))
            {
                UpdateBindingFromXML(binding, xmlBindingInformation);
            }

            return binding;
        }

        /// <summary>
        /// Generates the default binding to be used for consuming the MTOM service
        /// </summary>
        /// <returns>BasicHttpBinding to be used for consuming MTOM service</returns>
        private BasicHttpBinding GetDefaultBinding()
        {
            return new BasicHttpBinding
            {
                // Increase max message size to accomodate the possibly large file sizes.
                MaxReceivedMessageSize = 65536,
                MaxBufferPoolSize = 524288,
                // Set service security. For OnRamp dev no Auth.
                Security =
                {
                    Mode = BasicHttpSecurityMode.None,
                    Transport = { ClientCredentialType = HttpClientCredentialType.None }
                },
                // Set reader quotas.
                ReaderQuotas = XmlDictionaryReaderQuotas.Max,
                MessageEncoding = WSMessageEncoding.Mtom,
                ReceiveTimeout = TimeSpan.Parse("00:10:00"),
                SendTimeout = TimeSpan.Parse("00:10:00")
            };
        }

        /// <summary>
        /// Updates the given binding object with the settings given in the xml binding information
        /// </summary>
        /// <param name="mtomBinding">BasicHttpBinding to update</param>
        /// <param name="xmlBindingInformation">Xml containing custom binding values</param>
        private void UpdateBindingFromXML(BasicHttpBinding mtomBinding, string xmlBindingInformation)
        {
            XDocument bindingInformation = XDocument.Parse(xmlBindingInformation);
            XAttribute maxReceivedMessageSize = bindingInformation
                .Descendants()
                .Attributes("maxReceivedMessageSize")
                .FirstOrDefault();
            XAttribute maxBufferPoolSize = bindingInformation
                .Descendants()
                .Attributes("maxBufferPoolSize")
                .FirstOrDefault();
            XAttribute receiveTimeout = bindingInformation
               .Descendants()
               .Attributes("receiveTimeout")
               .FirstOrDefault();
            XAttribute sendTimeout = bindingInformation
               .Descendants()
               .Attributes("sendTimeout")
               .FirstOrDefault();

            if (maxReceivedMessageSize != null && !string.IsNullOrWhiteSpace(maxReceivedMessageSize.Value))
            {
                mtomBinding.MaxReceivedMessageSize = Convert.ToInt32(maxReceivedMessageSize.Value);
            }

            if (maxBufferPoolSize != null && !string.IsNullOrWhiteSpace(maxBufferPoolSize.Value))
            {
                mtomBinding.MaxBufferPoolSize = Convert.ToInt32(maxBufferPoolSize.Value);
            }

            if (receiveTimeout != null && !string.IsNullOrWhiteSpace(receiveTimeout.Value))
            {
                mtomBinding.ReceiveTimeout = TimeSpan.Parse(receiveTimeout.Value);
            }

            if (sendTimeout != null && !string.IsNullOrWhiteSpace(sendTimeout.Value))
            {
                mtomBinding.SendTimeout = TimeSpan.Parse(sendTimeout.Value);
            }

            var readerQuotas = bindingInformation
                .Descendants("readerQuotas")
                .FirstOrDefault();
            if (readerQuotas != null)
            {
                XmlDictionaryReaderQuotas quotas = new XmlDictionaryReaderQuotas();
                XmlDictionaryReaderQuotas.Max.CopyTo(quotas);
                XAttribute maxArrayLength = readerQuotas.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName.Equals("MaxArrayLength", StringComparison.OrdinalIgnoreCase));
                XAttribute maxBytesPerRead = readerQuotas.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName.Equals("MaxBytesPerRead", StringComparison.OrdinalIgnoreCase));
                XAttribute maxDepth = readerQuotas.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName.Equals("MaxDepth", StringComparison.OrdinalIgnoreCase));
                XAttribute maxNameTableCharCount = readerQuotas.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName.Equals("MaxNameTableCharCount", StringComparison.OrdinalIgnoreCase));
                XAttribute maxStringContentLength = readerQuotas.Attributes()
                    .FirstOrDefault(a => a.Name.LocalName.Equals("MaxStringContentLength", StringComparison.OrdinalIgnoreCase));

                if (maxArrayLength != null && !string.IsNullOrWhiteSpace(maxArrayLength.Value))
                {
                    quotas.MaxArrayLength = Convert.ToInt32(maxArrayLength.Value);
                }

                if (maxBytesPerRead != null && !string.IsNullOrWhiteSpace(maxBytesPerRead.Value))
                {
                    quotas.MaxBytesPerRead = Convert.ToInt32(maxBytesPerRead.Value);
                }

                if (maxDepth != null && !string.IsNullOrWhiteSpace(maxDepth.Value))
                {
                    quotas.MaxDepth = Convert.ToInt32(maxDepth.Value);
                }

                if (maxNameTableCharCount != null && !string.IsNullOrWhiteSpace(maxNameTableCharCount.Value))
                {
                    quotas.MaxNameTableCharCount = Convert.ToInt32(maxNameTableCharCount.Value);
                }

                if (maxStringContentLength != null && !string.IsNullOrWhiteSpace(maxStringContentLength.Value))
                {
                    quotas.MaxStringContentLength = Convert.ToInt32(maxStringContentLength.Value);
                }

                mtomBinding.ReaderQuotas = quotas;
            }

            var securitySettings = bindingInformation
                .Descendants("security")
                .FirstOrDefault();
            if (securitySettings != null)
            {
                XAttribute mode = securitySettings.Attributes("mode")
                    .FirstOrDefault();
                XAttribute clientType = securitySettings.Descendants("transport")
                    .Attributes("clientCredentialType")
                    .FirstOrDefault();
                if (mode != null && !string.IsNullOrWhiteSpace(mode.Value))
                {
                    mtomBinding.Security.Mode = (BasicHttpSecurityMode)Enum.Parse(typeof(BasicHttpSecurityMode), mode.Value);
                }
                if (clientType != null && !string.IsNullOrWhiteSpace(clientType.Value))
                {
                    mtomBinding.Security.Transport.ClientCredentialType = (HttpClientCredentialType)Enum.Parse(typeof(HttpClientCredentialType), clientType.Value);
                }
            }
        }
    }
}
