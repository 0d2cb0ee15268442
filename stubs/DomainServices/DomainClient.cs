// Stand-in for DomainClient and WebDomainClient<TContract> of the RIA client library
// (System.ServiceModel.DomainServices.Client), which no registry serves: runs a query as an HTTP
// GET and reads the DataContract XML array of the entity type that the service answers with.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;

namespace System.ServiceModel.DomainServices.Client
{
    /// <summary>
    /// The transport that a DomainContext runs its queries through; Query is called on the load's
    /// own thread and fails the load by throwing.
    /// </summary>
    public abstract class DomainClient
    {
        public abstract IEnumerable<Entity> Query(EntityQuery query);
    }

    public class WebDomainClient<TContract> : DomainClient where TContract : class
    {
        private readonly Uri serviceUri;

        /// <summary>
        /// A relative address resolves against the address of the page that hosts the box, read from
        /// the environment variable HOST_PAGE_URI.
        /// </summary>
        public WebDomainClient(Uri serviceUri)
        {
            this.serviceUri = serviceUri.IsAbsoluteUri ? serviceUri : new Uri(new Uri(Environment.GetEnvironmentVariable("HOST_PAGE_URI")), serviceUri);
        }

        /// <summary>
        /// GET {serviceUri}/{queryName}?{name}={value}&amp;...; a refused connection or a non-success
        /// status throws WebException.
        /// </summary>
        public override IEnumerable<Entity> Query(EntityQuery query)
        {
            StringBuilder address = new StringBuilder(this.serviceUri.AbsoluteUri).Append('/').Append(query.QueryName);
            if (query.Parameters != null)
            {
                char separator = '?';
                foreach (KeyValuePair<string, object> parameter in query.Parameters)
                {
                    address.Append(separator).Append(Uri.EscapeDataString(parameter.Key)).Append('=')
                        .Append(Uri.EscapeDataString(Convert.ToString(parameter.Value, CultureInfo.InvariantCulture)));
                    separator = '&';
                }
            }

            byte[] body;
            using (WebClient client = new WebClient())
            {
                body = client.DownloadData(address.ToString());
            }
            DataContractSerializer serializer = new DataContractSerializer(query.EntityType.MakeArrayType());
            return ((Array)serializer.ReadObject(new MemoryStream(body))).Cast<Entity>().ToList();
        }
    }
}
