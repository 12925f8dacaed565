/*
 * Declares engineering item operations: reading, searching, creating, modifying and deleting
 * items, and managing the instances under an item. Most calls return an EngineeringApiResult; the
 * detach and delete calls return only a bool.
 */
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.Engineering;
using NLog;
using RestSharp;
using RestSharp.Serialization.Xml;

namespace GalteTix.Controllers.Space
{
    public interface IEngineeringApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<EngineeringApiResult> GetEngineeringItemById(string engineeringItemId);

        /// <summary>
        /// Takes a list, so several items can be created in one call.
        /// </summary>
        PlatformResponseHolder<EngineeringApiResult> CreateEngineeringItem(List<EngineeringItemRequest> itemsToCreate);

        /// <summary>
        /// Instance lookups and changes take the owning item id alongside the instance id.
        /// </summary>
        PlatformResponseHolder<EngineeringApiResult> GetEngineeringItemInstanceById(string engineeringItemId, string engineeringItemInstanceId);
        PlatformResponseHolder<EngineeringApiResult> GetAllEngineeringItemInstanceByEngineeringItemId(string engineeringItemId);

        PlatformResponseHolder<EngineeringApiResult> CreateEngineeringItemInstance(
            string engineeringItemId,
            List<EngineeringItemInstanceRequest> engineeringItemInstanceRequests);

        /// <summary>
        /// Takes only instance ids, with no item id, unlike the other instance calls.
        /// </summary>
        PlatformResponseHolder<bool> DetachEngineeringItemInstances(
            List<string> listOfEngineeringItemInstanceId);

        PlatformResponseHolder<EngineeringApiResult> GetEngineeringItems(string search);

        PlatformResponseHolder<EngineeringApiResult> ModifyEngineeringItem(
            string engineeringItemId,
            EngineeringItemRequest engineeringItemRequest);

        PlatformResponseHolder<EngineeringApiResult> ModifyEngineeringItemInstance(
            string engineeringItemId,
            string engineeringIteminstanceId,
            EngineeringItemInstanceRequest engItemInstanceRequest);

        PlatformResponseHolder<bool> DeleteEngineeringItem(string engineeringItemId);
    }
}
