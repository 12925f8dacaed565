/*
 * Declares the relational explorer calls: fetching the ecosystem of one or several objects by
 * physical id, with an optional list of relation types that defaults to null, and reading link
 * information for one or several link ids.
 */
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.RelationnalExplorer;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IRelationalExplorerApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<GetEcoSystemResponse> GetEcoSystem(string physicalId,
            List<string> listOfRelationsType = null);

        PlatformResponseHolder<GetEcoSystemResponse> GetEcoSystem(List<string> physicalIds,
            List<string> listOfRelationsType = null);

        PlatformResponseHolder<GetLinkInfoResponse> GetLinkInfo(string linksId);
        PlatformResponseHolder<GetLinkInfoResponse> GetLinkInfo(List<string> linksIds);
    }
}
