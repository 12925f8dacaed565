/*
 * Declares the lifecycle operations: version number proposals, state and version graphs, reserving
 * and unreserving, revisions, branches, structure duplication and maturity changes. Reserve,
 * Unreserve, their Private variants and CreateNewRevision each come in a single-id form that
 * returns one ResultEntry and a list form that returns the whole result. The list forms of the
 * Private variants return LifeCycleResultPrivate where the public ones return LifeCycleResult.
 */
using System.Collections.Generic;
using GalteTix.Models;
using GalteTix.Models.HTTP.Lifecycle;
using NLog;
using RestSharp;

namespace GalteTix.Controllers.Space
{
    public interface ILifecycleApiClient : IAbstract3DSpaceWebServiceClient
    {
        PlatformResponseHolder<GetVersionNumberProposalResponse> GetVersionNumberProposal(string phId);

        PlatformResponseHolder<GetStateGraphResponse> GetStateGraph(string phId);
        PlatformResponseHolder<GetStateGraphResponse> GetStateGraph(List<string> listOfPhId);

        /// <summary>
        /// Three overloads: this one sets the attributes per object, the next applies one set to
        /// every id in a list, and the last takes one id with a set that defaults to null.
        /// </summary>
        PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
            List<(string phId, HashSet<GraphRequestAttribut> attributesToGet)> listOfObjectToGetVersionGraph);

        PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
            List<string> listOfPhId,
            HashSet<GraphRequestAttribut> attributesToGet);

        PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
            string phId,
            HashSet<GraphRequestAttribut> attributesToGet = null);

        PlatformResponseHolder<ResultEntry> ReservePrivate(string objectIdToReserve);
        PlatformResponseHolder<LifeCycleResultPrivate> ReservePrivate(List<string> listObjectIdToReserve);

        PlatformResponseHolder<ResultEntry> Reserve(string objectIdToReserve);
        PlatformResponseHolder<LifeCycleResult> Reserve(List<string> listObjectIdToReserve);

        PlatformResponseHolder<ResultEntry> UnreservePrivate(string objectIdToUnreserve);
        PlatformResponseHolder<LifeCycleResultPrivate> UnreservePrivate(List<string> listObjectIdToUnreserve);

        PlatformResponseHolder<ResultEntry> Unreserve(string objectIdToUnreserve);
        PlatformResponseHolder<LifeCycleResult> Unreserve(List<string> listObjectIdToUnreserve);

        PlatformResponseHolder<ResultEntry> CreateNewRevision(string objectIdToCreateNewRevision);
        PlatformResponseHolder<LifeCycleResult> CreateNewRevision(List<string> listObjectIdToCreateNewRevision);

        /// <summary>
        /// Each tuple gives the object's id together with its version comment.
        /// </summary>
        PlatformResponseHolder<LifeCycleResultPrivate> CreateMajorRevision(List<(string id, string versionComment)> listObjectDataToRevise);

        /// <summary>
        /// Each tuple gives the object's id, a new name (none when empty) and a version comment.
        /// </summary>
        PlatformResponseHolder<LifeCycleResultPrivate> CreateNewBranch(
            List<(string id, string? newName, string versionComment)> listObjectDataToCreateNewBranch);

        /// <summary>
        /// prefix defaults to an empty string.
        /// </summary>
        PlatformResponseHolder<DuplicateStructureResult> DuplicateStructure(List<string> listOfPhIdToDuplicateObject, string prefix = "");


        /// <summary>
        /// Takes only ids; the two calls below pair each id with the MaturityStates value to set,
        /// ChangeMaturityStates returning LifeCycleResult and PromoteMaturityState returning
        /// LifeCycleResultPrivate.
        /// </summary>
        PlatformResponseHolder<LifeCycleResult> GetNextMaturityStates(List<string> listObjectIdToCheckMaturityStates);

        PlatformResponseHolder<LifeCycleResult> ChangeMaturityStates(
            List<(string id, MaturityStates maturityStateToSet)> listObjectIdNextMaturity);

        PlatformResponseHolder<LifeCycleResultPrivate> PromoteMaturityState(
            List<(string id, MaturityStates maturityStateToSet)> listObjectIdNextMaturity);
    }
}
