using System;
using System.Collections.Generic;
using GalteTix.Models.HTTP.Lifecycle;
using System.Linq;
using RestSharp;
using System.Dynamic;
using GalteTix.Models;
using System.Runtime.Serialization;
using Dassault.Systemes.FrameworkExtensions;
using Dassault.Systemes.FrameworkExtensions.Collection;
using static GalteTix.Controllers.Space.LifecycleApiClient;


namespace GalteTix.Controllers.Space;

/// <summary>
/// Client that interacts with DSDataAccessAccessAPI in order to make requests with Space part of the platform. 
/// </summary>
public class LifecycleApiClient : Abstract3DSpaceWebServiceClient, ILifecycleApiClient
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="platformConnectionInfo"> platform connection information, needed to make the requests. </param>
    /// <param name="securityContext"> security context which will help for the request. </param>
    internal LifecycleApiClient(PlatformConnectionInfo platformConnectionInfo, string securityContext) : base(platformConnectionInfo, securityContext) { }

    /// <summary>
    /// Get revision number proposals according policy and creation request.
    /// </summary>
    /// <param name="phId">
    /// Parent physical id. 
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<GetVersionNumberProposalResponse> GetVersionNumberProposal(string phId)
    {
        dynamic body = new ExpandoObject();

        // A single add request where the parent is both the copy source and the only ancestor.
        // Semantic "LAST" asks for proposals relative to the latest version of that parent.
        body.addRequests= new List<AddRequest> { new() {
            CopyId = phId,
            Ancestors = new List<Ancestor> { new() {
                 Id = phId,
                 Semantic = "LAST"
            } }
        } };

        RestRequest request = new(GetApiUrl("/resources/v1/dslc/getversionnumberproposal"), Method.Post);
        // Casting the ExpandoObject to IDictionary makes the serializer write each dynamic member
        // as a JSON key named exactly as assigned, such as "addRequests", rather than treating it
        // as an opaque object. Every method in this client builds its body this way, so member
        // names here are wire names.
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<GetVersionNumberProposalResponse>(request, "Get revision number proposals according policy and creation request.");
    }

    /// <summary>
    /// Get state graph using the physicalid.
    /// </summary>
    /// <param name="phId">
    /// Physical ids we want to have the state graph.
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<GetStateGraphResponse> GetStateGraph(string phId) =>
        GetStateGraph(new List<string> { phId });

    /// <summary>
    /// Get state graph using the physicalid.
    /// </summary>
    /// <param name="listOfPhId">
    /// List of physical ids.
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<GetStateGraphResponse> GetStateGraph(List<string> listOfPhId)
    {
        dynamic body = new ExpandoObject();
        // Select is lazy. The sequence is only enumerated when the body is serialized inside
        // ExecuteRequest, so changes to the caller's list before then still show up in the
        // request. The (object) cast lets anonymous items sit in one sequence while the serializer
        // still writes their runtime properties.
        body.data = listOfPhId.Select(phid => (object)new { physicalid = phid });

        RestRequest request = new(GetApiUrl("/resources/lifecycle/maturity/getStateGraph"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<GetStateGraphResponse>(request, "Get state graph");
    }

    /// <summary>
    /// Get version Graph using the physicalid.
    /// </summary>
    /// <param name="phId">
    /// Physical ids we want to have the graph version.
    /// </param>
    /// <param name="attributesToGet">
    /// list of attribute you want to be taken in the informational entry, 'Name Revision EnterpriseExtension.V_PartNumber Owner Policy Type Project Ispublished Reserved ReservedBy Organization PLMReference.V_versionComment Vault XCADRepExtension.V_CADFileOrigin' list by default
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
        string phId,
        HashSet<GraphRequestAttribut>? attributesToGet = null)
        => GetVersionGraph(new List<(string, HashSet<GraphRequestAttribut>?)> { (phId, attributesToGet) });

    /// <summary>
    /// Get version Graph using the physicalid.
    /// </summary>
    /// <param name="listOfPhId">
    /// Physical ids we want to have the graph version.
    /// </param>
    /// <param name="attributesToGet">
    /// list of attribute you want to be taken in the informational entry, 'Name Revision EnterpriseExtension.V_PartNumber Owner Policy Type Project Ispublished Reserved ReservedBy Organization PLMReference.V_versionComment Vault XCADRepExtension.V_CADFileOrigin' list by default. You can specify the list of attribut by gathering all the entry you want by using the keyword %;%
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
        List<string> listOfPhId,
        HashSet<GraphRequestAttribut> attributesToGet)
    {
        List<(string, HashSet<GraphRequestAttribut>)> listOfObjectToGetVersionGraphs = new();

        // The same attribute set instance is paired with every id. Passing null here makes each id
        // fall back to the default attribute set in the overload below.
        listOfObjectToGetVersionGraphs.AddRange(listOfPhId.Select(phId => (phId, attributesToGet)));

        return GetVersionGraph(listOfObjectToGetVersionGraphs);
    }

    /// <summary>
    /// Get version Graph using the physicalid.
    /// </summary>
    /// <param name="listOfObjectToGetVersionGraph">
    /// Physical ids we want to have the graph version.
    /// </param>
    /// <returns>
    /// Request response.
    /// </returns>
    public PlatformResponseHolder<LifeCycleResultPrivate> GetVersionGraph(
        List<(string, HashSet<GraphRequestAttribut>?)> listOfObjectToGetVersionGraph)
    {
        // This default set is used only for entries whose attribute set is null. A non-null but
        // empty set is sent as an empty attributes array, not replaced by these defaults.
        HashSet<GraphRequestAttribut> defaultAttRequested = new()
        {
            GraphRequestAttribut.Name
            , GraphRequestAttribut.Revision
            , GraphRequestAttribut.EnterpriseExtension_V_PartNumber
            , GraphRequestAttribut.Owner
            , GraphRequestAttribut.Policy
            , GraphRequestAttribut.Type
            , GraphRequestAttribut.Project
            , GraphRequestAttribut.Ispublished
            , GraphRequestAttribut.Reserved
            , GraphRequestAttribut.ReservedBy
            , GraphRequestAttribut.Organization
            , GraphRequestAttribut.PLMReference_V_versionComment
            , GraphRequestAttribut.Vault
            , GraphRequestAttribut.XCADRepExtension_V_CADFileOrigin
        };

        dynamic body = new ExpandoObject();
        body.graphRequests = new List<dynamic>();

        foreach ((string phId, HashSet<GraphRequestAttribut>? attToGet) in listOfObjectToGetVersionGraph)
        {
            body.graphRequests.Add(new
            {
                physicalid = phId,
                attributes = (attToGet ?? defaultAttRequested).Select(att => att.GetAttributeOfType<EnumMemberAttribute>().Value)
            });
        }

        RestRequest request = new(GetApiUrl("/resources/v1/dslc/versiongraph"), Method.Post);
        // These four flags are sent as "1" on every call, so every graph returned includes
        // thumbnails, attributes, copy-from links and the is-last-version marker.
        request.AddQueryParameter("withThumbnail", "1");
        request.AddQueryParameter("withAttributes", "1");
        request.AddQueryParameter("withCopyFrom", "1");
        request.AddQueryParameter("withIsLastVersion", "1");
        // The tenant is passed as a query parameter on this endpoint only. It comes from the
        // current platform connection.
        request.AddQueryParameter("tenant", CurrentPlatformTenantName);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResultPrivate>(request, "Get version graph info");
    }

    /// <summary> 
    /// Reserve a LifeCycle object using the private API (/resources/v1/collabServices). 
    /// </summary> 
    /// <param name="objectIdToReserve"> 
    /// Physical id of the object to reserve 
    /// </param> 
    /// <returns> 
    /// Response entry 
    /// </returns> 
    public PlatformResponseHolder<ResultEntry> ReservePrivate(string objectIdToReserve)
    {
        // The single-object overload reuses the list call and then narrows the response to its
        // first entry.
        PlatformResponseHolder<LifeCycleResultPrivate> response = ReservePrivate(new List<string> { objectIdToReserve });

        PlatformResponseHolder<ResultEntry> result = new();
        result.PartialClone(response);
        // Only the first result entry is kept. GetOrNull leaves the payload null when the response
        // or its Results has nothing at index 0. Status and error fields come from PartialClone.
        result.FormattedPlatformResponse = response.FormattedPlatformResponse?.Results.GetOrNull(0);

        return result;
    }

    /// <summary> 
    /// Reserve LifeCycle objects using the private API (/resources/v1/collabServices). 
    /// </summary> 
    /// <param name="listObjectIdToReserve"> 
    /// Physical ids of objects to reserve. 
    /// </param> 
    /// <returns> 
    /// Data needed for revision. 
    /// </returns> 
    public PlatformResponseHolder<LifeCycleResultPrivate> ReservePrivate(List<string> listObjectIdToReserve)
    {
        dynamic body = new ExpandoObject();
        // The private reservation service takes object URLs rather than physicalid objects. Each
        // id becomes "model//" plus the id, with the double slash kept as written.
        body.urls = listObjectIdToReserve.Select(idToReserve => (object)$"model//{idToReserve}");

        // isMultiSel is "1" for any non-empty list, including a single id, and "0" only for an
        // empty list.
        RestRequest request = new RestRequest(GetApiUrl("/resources/v1/collabServices/reservation/op/reserve"), Method.Post)
            .AddQueryParameter("isMultiSel", listObjectIdToReserve.Count == 0 ? "0" : "1")
            .AddQueryParameter("select", "physicalid");

        request.AddJsonBody((IDictionary<string, object>)body);

        PlatformResponseHolder<LifeCycleResultPrivate> response = ExecuteRequest<LifeCycleResultPrivate>(request, "Reserve object with private API");
        // Only the first error of the first result entry is copied into ErrorMessage. Errors on
        // later entries of a multi-object call stay only inside FormattedPlatformResponse, so
        // batch callers must inspect every entry themselves.
        // An empty id list, results list or errors list leaves ErrorMessage unset.
        if (response.FormattedPlatformResponse?.Results?.FirstOrDefault()?.Errors?.Count > 0)
        {
            response.ErrorMessage = response.FormattedPlatformResponse.Results[0].Errors![0].Message;
        }

        return response;
    }

    /// <summary> 
    /// Reserve a LifeCycle object. 
    /// </summary> 
    /// <param name="objectIdToReserve"> 
    /// Physical id of the object to reserve 
    /// </param> 
    /// <returns> 
    /// Response entry 
    /// </returns> 
    public PlatformResponseHolder<ResultEntry> Reserve(string objectIdToReserve)
    {
        // Same narrowing as ReservePrivate, but for the modeler reservation endpoint.
        PlatformResponseHolder<LifeCycleResult> response = Reserve(new List<string> { objectIdToReserve });

        PlatformResponseHolder<ResultEntry> result = new();
        result.PartialClone(response);
        result.FormattedPlatformResponse = response.FormattedPlatformResponse?.Results.GetOrNull(0);

        return result;
    }

    /// <summary> 
    /// Reserve LifeCycle objects. 
    /// </summary> 
    /// <param name="listObjectIdToReserve"> 
    /// Physical ids of objects to reserve. 
    /// </param> 
    /// <returns> 
    /// Data needed for revision. 
    /// </returns> 
    public PlatformResponseHolder<LifeCycleResult> Reserve(List<string> listObjectIdToReserve)
    {
        dynamic body = new ExpandoObject();
        // The modeler reservation endpoint takes physicalid objects under "data", unlike the
        // collabServices variant, which takes URLs under "urls".
        body.data = listObjectIdToReserve.Select(idToReserve => (object)new { physicalid = idToReserve });

        RestRequest request = new(GetApiUrl("/resources/v1/modeler/dslc/reservation/reserve"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        PlatformResponseHolder<LifeCycleResult> response = ExecuteRequest<LifeCycleResult>(request, "Reserve object");
        // An empty id list, results list or errors list leaves ErrorMessage unset.
        if (response.FormattedPlatformResponse?.Results?.FirstOrDefault()?.Errors?.Count > 0)
        {
            response.ErrorMessage = response.FormattedPlatformResponse.Results[0].Errors![0].Message;
        }

        return response;
    }

    /// <summary> 
    /// Unreserve a LifeCycle object using the private API (/resources/v1/collabServices). 
    /// </summary> 
    /// <param name="objectIdToUnreserve"> 
    /// Physical id of the object to unreserve 
    /// </param> 
    /// <returns> 
    /// Response entry 
    /// </returns> 
    public PlatformResponseHolder<ResultEntry> UnreservePrivate(string objectIdToUnreserve)
    {
        // Same narrowing as ReservePrivate, for the unreserve call.
        PlatformResponseHolder<LifeCycleResultPrivate> response = UnreservePrivate(new List<string> { objectIdToUnreserve });

        PlatformResponseHolder<ResultEntry> result = new();
        result.PartialClone(response);
        result.FormattedPlatformResponse = response.FormattedPlatformResponse?.Results.GetOrNull(0);

        return result;
    }

    /// <summary> 
    /// Unreserve LifeCycle objects using the private API (/resources/v1/collabServices). 
    /// </summary> 
    /// <param name="listObjectIdToUnreserve"> 
    /// Physical ids of objects to unreserve. 
    /// </param> 
    /// <returns> 
    /// Data needed for revision. 
    /// </returns> 
    public PlatformResponseHolder<LifeCycleResultPrivate> UnreservePrivate(List<string> listObjectIdToUnreserve)
    {
        dynamic body = new ExpandoObject();
        body.urls = listObjectIdToUnreserve.Select(idToUnreserve => (object)$"model//{idToUnreserve}");

        RestRequest request = new RestRequest(GetApiUrl("/resources/v1/collabServices/reservation/op/unreserve"), Method.Post)
            .AddQueryParameter("isMultiSel", listObjectIdToUnreserve.Count == 0 ? "0" : "1")
            .AddQueryParameter("select", "physicalid");

        request.AddJsonBody((IDictionary<string, object>)body);

        PlatformResponseHolder<LifeCycleResultPrivate> response = ExecuteRequest<LifeCycleResultPrivate>(request, "Unreserve object with private API");
        // An empty id list, results list or errors list leaves ErrorMessage unset.
        if (response.FormattedPlatformResponse?.Results?.FirstOrDefault()?.Errors?.Count > 0)
        {
            response.ErrorMessage = response.FormattedPlatformResponse.Results[0].Errors![0].Message;
        }

        return response;
    }

    /// <summary> 
    /// Unreserve a LifeCycle object. 
    /// </summary> 
    /// <param name="objectIdToUnreserve"> 
    /// Physical id of the object to unreserve 
    /// </param> 
    /// <returns> 
    /// Response entry 
    /// </returns> 
    public PlatformResponseHolder<ResultEntry> Unreserve(string objectIdToUnreserve)
    {
        // Same narrowing as Reserve, for the unreserve call.
        PlatformResponseHolder<LifeCycleResult> response = Unreserve(new List<string> { objectIdToUnreserve });

        PlatformResponseHolder<ResultEntry> result = new();
        result.PartialClone(response);
        result.FormattedPlatformResponse = response.FormattedPlatformResponse?.Results.GetOrNull(0);

        return result;
    }

    /// <summary> 
    /// Unreserve LifeCycle objects. 
    /// </summary> 
    /// <param name="listObjectIdToUnreserve"> 
    /// Physical ids of objects to unreserve. 
    /// </param> 
    /// <returns> 
    /// Data needed for revision. 
    /// </returns> 
    public PlatformResponseHolder<LifeCycleResult> Unreserve(List<string> listObjectIdToUnreserve)
    {
        dynamic body = new ExpandoObject();
        // Same body shape as Reserve. Only the endpoint differs.
        body.data = listObjectIdToUnreserve.Select(idToUnreserve => (object)new { physicalid = idToUnreserve });

        RestRequest request = new(GetApiUrl("/resources/v1/modeler/dslc/reservation/unreserve"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        PlatformResponseHolder<LifeCycleResult> response = ExecuteRequest<LifeCycleResult>(request, "unreserve object");
        // An empty id list, results list or errors list leaves ErrorMessage unset.
        if (response.FormattedPlatformResponse?.Results?.FirstOrDefault()?.Errors?.Count > 0)
        {
            response.ErrorMessage = response.FormattedPlatformResponse.Results[0].Errors![0].Message;
        }

        return response;
    }

    /// <summary>
    /// Create new major revision for an object. Can be used to create new revision on a previously reserved object. You may need to unreserve
    /// the object after revision.
    /// </summary>
    /// <param name="objectIdToCreateNewRevision"> Physical id of the object to create new revision. </param>
    /// <returns> Response Entry </returns>
    /// <exception cref="NullReferenceException"> The physical id of the object doesnt exist. </exception>
    public PlatformResponseHolder<ResultEntry> CreateNewRevision(string objectIdToCreateNewRevision)
    {
        PlatformResponseHolder<ResultEntry> result = new();

        // The single id is wrapped in a list so both overloads share one request path.
        PlatformResponseHolder<LifeCycleResult> response = CreateNewRevision(new List<string> { objectIdToCreateNewRevision });
        result.PartialClone(response);
        // The entry is picked by matching DerivedFrom against the requested id, not by position.
        // The result is null when no returned entry derives from that id. A successful HTTP status
        // can therefore come with a null FormattedPlatformResponse.
        result.FormattedPlatformResponse =
        response.FormattedPlatformResponse?.Results?
        .FirstOrDefault(o => o.DerivedFrom.Equals(objectIdToCreateNewRevision));

        return result;
    }

    /// <summary>
    /// Create new major revision for objects. Can be used to create new revision on a previously reserved object. You may need to unreserve
    /// the object after revision.
    /// </summary>
    /// <param name="listObjectDataToRevise"> Physical id of the object to create new revision. </param>
    /// <returns> Response Entrys </returns>
    public PlatformResponseHolder<LifeCycleResultPrivate> CreateMajorRevision(List<(string id, string versionComment)> listObjectDataToRevise)
    {
        dynamic body = new ExpandoObject();

        // Each object carries its version comment under the PLM attribute key
        // "PLMReference.V_versionComment".
        body.data = listObjectDataToRevise.Select(e => (object)new
        {
            id = e.id,
            attributes = new Dictionary<string, string> { ["PLMReference.V_versionComment"] = e.versionComment }
        });

        RestRequest request = new(GetApiUrl("/resources/lifecycle/revise/major"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResultPrivate>(request, "Create major revision (private API)");
    }

    /// <summary>
    /// Create new minor revision for objects. Can be used to create new revision on a previously reserved object. You may need to unreserve
    /// the object after revision.
    /// </summary>
    /// <param name="listObjectDataToCreateNewBranch"> Physical id of the object to create new revision. </param>
    /// <returns> Response Entrys </returns>
    public PlatformResponseHolder<LifeCycleResultPrivate> CreateNewBranch(
        List<(string id, string? newName, string versionComment)> listObjectDataToCreateNewBranch)
    {
        dynamic body = new ExpandoObject();

        body.data = listObjectDataToCreateNewBranch.Select(e =>
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "PLMReference.V_versionComment", e.versionComment }
            };
            // The name attribute is added only when a non-empty new name is given. With a null or
            // empty name the request carries only the version comment.
            if(!string.IsNullOrEmpty(e.newName))
                data.Add("PLMEntity.V_Name", e.newName);
            return (object)new
            {
                id = e.id,
                attributes = data
            };
        });

        RestRequest request = new(GetApiUrl("/resources/lifecycle/newbranch/execute_newbranch"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResultPrivate>(request, "Create new branch (private API)");
    }

    /// <summary>
    /// Duplicate the structure of objects.
    /// </summary>
    /// <param name="listOfPhIdToDuplicateObject"> Physical ids of the objects to duplicate. </param>
    /// <param name="prefix"> Prefix given to the duplicated objects, none when empty. </param>
    /// <returns> Response Entrys </returns>
    public PlatformResponseHolder<DuplicateStructureResult> DuplicateStructure(
        List<string> listOfPhIdToDuplicateObject, string prefix = "")
    {
        dynamic body = new ExpandoObject();

        body.data = listOfPhIdToDuplicateObject.Select(phId => (object)new { physicalid = phId });
        // With a null or empty prefix the options member is never created, so the JSON body has
        // only "data".
        if (!string.IsNullOrEmpty(prefix))
        {
            // The prefix is sent as a single text option named "prefix".
            body.options = new List<dynamic>() {
                new {
                    type = "text",
                    value = prefix,
                    name = "prefix"
                }
            };
        }

        RestRequest request = new(GetApiUrl("/resources/lifecycle/duplicate/structure"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<DuplicateStructureResult>(request, "Duplicate structure (private API)");
    }

    /// <summary>
    /// Create new minor revision for objects. Can be used to create new revision on a previously reserved object. You may need to unreserve
    /// the object after revision.
    /// </summary>
    /// <param name="listObjectIdToCreateNewRevision"> Physical id of the object to create new revision. </param>
    /// <returns> Response Entrys </returns>
    public PlatformResponseHolder<LifeCycleResult> CreateNewRevision(List<string> listObjectIdToCreateNewRevision)
    {
        dynamic body = new ExpandoObject();
        // The response may hold one entry per new version. The single-id overload above matches
        // entries by DerivedFrom rather than by index.
        body.data = listObjectIdToCreateNewRevision.Select(idToRevise => (object)new { physicalid = idToRevise });

        RestRequest request = new(GetApiUrl("/resources/v1/modeler/dslc/version/create"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResult>(request, "Create new revision");
    }

    /// <summary>
    /// Get all the next maturity states for a list of objects.
    /// </summary>
    /// <param name="listObjectIdToCheckMaturityStates"> list of object ids to check </param>
    /// <returns></returns>
    public PlatformResponseHolder<LifeCycleResult> GetNextMaturityStates(List<string> listObjectIdToCheckMaturityStates)
    {
        dynamic body = new ExpandoObject();
        // One physicalid object per id, in the same order as the input list.
        body.data = listObjectIdToCheckMaturityStates.Select(idToCheck => (object)new { physicalid = idToCheck });

        RestRequest request = new(GetApiUrl("/resources/v1/modeler/dslc/maturity/getNextStates"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResult>(request, "Get next maturity states");
    }

    /// <summary>
    /// Set maturity states for a list object.
    /// </summary>
    /// <param name="listObjectIdNextMaturity"> An associative list of the object id and the maturity states that you want to promote to 
    /// </param>
    /// <returns></returns>
    public PlatformResponseHolder<LifeCycleResult> ChangeMaturityStates(List<(string id, MaturityStates maturityStateToSet)> listObjectIdNextMaturity)
    {
        dynamic body = new ExpandoObject();
        // One entry per tuple. Duplicate ids are sent as they are.
        body.data = listObjectIdNextMaturity.Select(entry => (object)new
        {
            physicalid = entry.id,
            nextMaturityState = Enum.GetName(typeof(MaturityStates), entry.maturityStateToSet)
        });

        RestRequest request = new(GetApiUrl("/resources/v1/modeler/dslc/maturity/changeState"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResult>(request, "Change maturity states");

    }

    /// <summary>
    /// Change LifeCycle modifiers.  
    /// </summary>
    /// <param name="listObjectIdNextMaturity"> An associative list of the object id and the maturity modifier to put on.</param>
    public PlatformResponseHolder<LifeCycleResultPrivate> PromoteMaturityState(List<(string id, MaturityStates maturityStateToSet)> listObjectIdNextMaturity)
    {
        dynamic body = new ExpandoObject();
        body.data = listObjectIdNextMaturity.Select(entry => (object)new
        {
            id = entry.id,
            V_modifier = Enum.GetName(typeof(MaturityStates), entry.maturityStateToSet)
        });

        RestRequest request = new(GetApiUrl("/resources/lifecycle/maturity/promote"), Method.Post);
        request.AddJsonBody((IDictionary<string, object>)body);

        return ExecuteRequest<LifeCycleResultPrivate>(request, "Change maturity states (private API)");
    }
}
