// Stand-ins for RoundtripOriginalAttribute, DomainServiceFault and QueryResult<T> of the RIA
// client library (System.ServiceModel.DomainServices.Client), which no registry serves; the
// generated client only names them.
using System;

namespace System.ServiceModel.DomainServices.Client
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Class)]
    public sealed class RoundtripOriginalAttribute : Attribute
    {
    }

    public class DomainServiceFault
    {
    }

    public class QueryResult<T>
    {
    }
}
