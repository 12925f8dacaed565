/*
 * Wraps the platform's CAD-integration REST endpoints for xCAD objects: creating, reading,
 * searching, updating, deleting, linking and unlinking them, and moving their files into and out
 * of file storage. Most calls build a RestRequest on a path from GetApiUrl that holds the object
 * type's enum name as "dsxcad:{name}", and return a PlatformResponseHolder. When one method builds
 * on another, the holder fields are copied across with PartialClone. An upload first gets a
 * check-in ticket and stores the file, and CreateFileStructureInPlatform then adds the file name
 * and MD5 to the receipt before StoreNewXCadFile or UpdateXCadFile send it. A download asks for a
 * ticket and then fetches the file from the ticket URL into a folder.
 */
using Dassault.Systemes.FrameworkExtensions;
using Dassault.Systemes.FrameworkExtensions.Collection;
using GalteTix.Converters;
using GalteTix.Models;
using GalteTix.Models.HTTP.CadDesignIntegration;
using GalteTix.Models.HTTP.Space;
using RestSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GalteTix.Controllers.Space;

/// <summary>
/// API client for CAD Design Integration services in DS 3DSpace platform.
/// </summary>
public class CADDesignIntegrationApiClient : Abstract3DSpaceWebServiceClient, ICADDesignIntegrationApiClient
{
    /// <summary>
    /// Both arguments are handed unchanged to the base class constructor, and the internal modifier
    /// limits construction to this assembly.
    /// </summary>
    internal CADDesignIntegrationApiClient( PlatformConnectionInfo platformConnectionInfo, string securityContext ) : base(
        platformConnectionInfo, securityContext ) { }

    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> CreateLinkXCadFile(string nameOfLink, CadObjectType cadObjectTypeOrigin,
        string platformIdOrigin, CadObjectTypeDestination cadObjectTypeDestination, string platformIdDestination)
    {
        // The body describes the destination object, while the origin is given separately by type
        // and id in the URL. An EngineeringItem destination uses the dseng type and path, and any
        // other destination uses the dsxcad type named after the enum member. For example, Drawing
        // with id 42 gives type dsxcad:Drawing and path resource/v1/dsxcad/dsxcad:Drawing/42.
        AttachRequest attachRequestCadOrigin = new AttachRequest();
        if( cadObjectTypeDestination == CadObjectTypeDestination.EngineeringItem )
        {
            attachRequestCadOrigin.Cadlinktype = nameOfLink;
            attachRequestCadOrigin.Id = platformIdDestination;
            attachRequestCadOrigin.Source = "$3DSpace";
            attachRequestCadOrigin.Type = "dseng:EngItem";
            attachRequestCadOrigin.RelativePath = "resource/v1/dseng/dseng:EngItem/" + platformIdDestination;
        }
        else
        {
            attachRequestCadOrigin.Cadlinktype = nameOfLink;
            attachRequestCadOrigin.Id = platformIdDestination;
            attachRequestCadOrigin.Source = "$3DSpace";
            attachRequestCadOrigin.Type = $"dsxcad:{cadObjectTypeDestination}";
            attachRequestCadOrigin.RelativePath = $"resource/v1/dsxcad/dsxcad:{cadObjectTypeDestination}/{platformIdDestination}";
        }
        // The link is created on the origin object, and the Attach endpoint's holder is returned
        // unchanged.
        return AttachToXCadFile(cadObjectTypeOrigin, attachRequestCadOrigin, platformIdOrigin);
    }

    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> RemoveLinkXCadFile(string nameOfLink, CadObjectType cadObjectTypeOrigin,
        string platformIdOrigin, CadObjectTypeDestination cadObjectTypeDestination, string platformIdDestination)
    {
        // Builds the same destination body as CreateLinkXCadFile and differs only in the final
        // call, which posts to the Detach endpoint, so a change to one builder must be made in
        // both.
        var attachRequestCadOrigin = new AttachRequest();
        if( cadObjectTypeDestination == CadObjectTypeDestination.EngineeringItem )
        {
            attachRequestCadOrigin.Cadlinktype = nameOfLink;
            attachRequestCadOrigin.Id = platformIdDestination;
            attachRequestCadOrigin.Source = "$3DSpace";
            attachRequestCadOrigin.Type = "dseng:EngItem";
            attachRequestCadOrigin.RelativePath = "resource/v1/dseng/dseng:EngItem/" + platformIdDestination;
        }
        else
        {
            attachRequestCadOrigin.Cadlinktype = nameOfLink;
            attachRequestCadOrigin.Id = platformIdDestination;
            attachRequestCadOrigin.Source = "$3DSpace";
            attachRequestCadOrigin.Type = $"dsxcad:{cadObjectTypeDestination}";
            attachRequestCadOrigin.RelativePath = $"resource/v1/dsxcad/dsxcad:{cadObjectTypeDestination}/{platformIdDestination}";
        }
        return DetachFromXCadFile(cadObjectTypeOrigin, attachRequestCadOrigin, platformIdOrigin);
    }
    /// <inheritdoc />
    public PlatformResponseHolder<bool> LinkEngineeringItemWithXCadFile( CadObjectType cadObjectType, string platformId, string engineeringItemId, string cadLinkType )
    {
        PlatformResponseHolder<bool> presponseholder = new PlatformResponseHolder<bool>();
        // Empty ids are rejected before any request, giving a false result and a message.
        // cadLinkType is not checked here.
        if( string.IsNullOrEmpty( platformId ) || string.IsNullOrEmpty( engineeringItemId ) )
        {
            presponseholder.FormattedPlatformResponse = false;
            presponseholder.DebugErrorMessage = "platformId or engineeringItemId is null or empty";
            return presponseholder;
        }

        AttachRequest attachRequestEngineeringItem = new AttachRequest()
        {
            Cadlinktype = cadLinkType,
            Id = engineeringItemId,
            Source = "$3DSpace",
            Type = "dseng:EngItem",
            RelativePath = "resource/v1/dseng/dseng:EngItem/" + engineeringItemId
        };
        PlatformResponseHolder<CadDesignIntegrationApiResult> cadResponseCall = this.AttachToXCadFile( cadObjectType, attachRequestEngineeringItem, platformId );
        presponseholder.PartialClone( cadResponseCall );
        // Success is reduced to whether the attach call produced a parsed body: non-null gives
        // true and anything else gives false. Status and error fields arrive through PartialClone
        // on the line above.
        presponseholder.FormattedPlatformResponse = cadResponseCall.FormattedPlatformResponse != null;
        return presponseholder;
    }
    /// <inheritdoc />
    public PlatformResponseHolder<bool> LinkEngineeringItemWithXCadFile( CadObjectType cadObjectType, string platformId, string engineeringItemId, CadLinkType cadLinkType )
    {
        // Sends the text of the member's EnumMember attribute, not the member name, as the link
        // type, then delegates to the string overload.
        return LinkEngineeringItemWithXCadFile(cadObjectType, platformId, engineeringItemId, cadLinkType.GetAttributeOfType<EnumMemberAttribute>().Value );
    }
    /// <inheritdoc />
    public PlatformResponseHolder<bool> RemoveLinkEngineeringItemWithXCadFile( CadObjectType cadObjectType, string platformId, string engineeringItemId,
        string cadLinkType )
    {
        PlatformResponseHolder<bool> presponseholder = new PlatformResponseHolder<bool>();
        // Uses the same guard as the linking overload, and the detach result is reduced to true or
        // false in the same way.
        if( string.IsNullOrEmpty( platformId ) || string.IsNullOrEmpty( engineeringItemId ) )
        {
            presponseholder.FormattedPlatformResponse = false;
            presponseholder.DebugErrorMessage = "platformId or engineeringItemId is null or empty";
            return presponseholder;
        }

        AttachRequest attachRequestEngineeringItem = new AttachRequest()
        {
            Cadlinktype = cadLinkType,
            Id = engineeringItemId,
            Source = "$3DSpace",
            Type = "dseng:EngItem",
            RelativePath = "resource/v1/dseng/dseng:EngItem/" + engineeringItemId
        };
        PlatformResponseHolder<CadDesignIntegrationApiResult> cadResponseCall = this.DetachFromXCadFile( cadObjectType, attachRequestEngineeringItem, platformId );
        presponseholder.PartialClone( cadResponseCall );
        presponseholder.FormattedPlatformResponse = cadResponseCall.FormattedPlatformResponse != null;
        return presponseholder;
    }
    /// <inheritdoc />
    public PlatformResponseHolder<bool> RemoveLinkEngineeringItemWithXCadFile( CadObjectType cadObjectType, string platformId, string engineeringItemId, CadLinkType cadLinkType )
    {
        // Uses the same enum-to-attribute conversion as the link overload, then delegates to the
        // string version.
        return this.RemoveLinkEngineeringItemWithXCadFile(cadObjectType, platformId, engineeringItemId, cadLinkType.GetAttributeOfType<EnumMemberAttribute>().Value);
    }
    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> AttachToXCadFile(
        CadObjectType cadObjectType,
        AttachRequest attachRequest, string platformId )
    {
        // The origin's type and id select the endpoint. For example, Part with id 42 posts to
        // /resources/v1/modeler/dsxcad/dsxcad:Part/42/Attach, with the destination description as
        // the JSON body.
        RestRequest request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{platformId}/Attach"),
            Method.Post ).AddJsonBody( attachRequest );
        return ExecuteRequest<CadDesignIntegrationApiResult>( request, "Create link between XCad file and an engineering item or a Xcad object",
            true );
    }

    public PlatformResponseHolder<CadDesignIntegrationApiResult> DetachFromXCadFile(
        CadObjectType cadObjectType,
        AttachRequest attachRequest, string platformId )
    {
        // Mirrors AttachToXCadFile and posts the same body shape to the Detach endpoint.
        RestRequest request = new RestRequest( GetApiUrl( $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{platformId}/Detach" ), Method.Post )
            .AddJsonBody( attachRequest );
        return ExecuteRequest<CadDesignIntegrationApiResult>( request, "Remove the link between XCad file and an engineering item", true );
    }
    /// <summary>
    /// Works in two steps: the file is stored first to obtain a receipt, and only when the receipt
    /// is non-empty is the file opened again to hash it.
    /// </summary>
    public PlatformResponseHolder<DsxcadAuthoringFile> CreateFileStructureInPlatform( CadObjectType cadObjectType, string filePath )
    {
        var presponseholder = new PlatformResponseHolder<DsxcadAuthoringFile>();
        var resultCreateTicketStoreInFCS = StoreFileInFcs( cadObjectType, filePath );
        // A null or empty receipt means storing failed, so its error details are copied over and
        // the result stays null.
        if( string.IsNullOrEmpty( resultCreateTicketStoreInFCS.FormattedPlatformResponse ) )
        {
            presponseholder.PartialClone( resultCreateTicketStoreInFCS );
            return presponseholder;
        }

        // The MD5 is sent as lowercase hex with BitConverter's dashes removed, so AB-CD-EF becomes
        // abcdef. Open and read errors are caught and returned in the holder instead of being
        // thrown.
        string md5;
        try
        {
            using( var md5Instance = MD5.Create() )
            using( var stream = File.OpenRead( filePath ) )
                md5 = BitConverter.ToString( md5Instance.ComputeHash( stream ) ).Replace( "-", "" ).ToLowerInvariant();
        }
        catch( Exception ex )
        {
            presponseholder.ExceptionDuringExec = ex;
            presponseholder.DebugErrorMessage = "Error during MD5 computation of file in " + filePath;
            return presponseholder;
        }
        // The name is the last path segment after RemoveSpaceAtBeginingAndAtEndFilename has been
        // applied to the whole path. It is packed with the receipt and hash into the
        // authoring-file entry that the create and update calls put in their attributes.
        presponseholder.FormattedPlatformResponse = new DsxcadAuthoringFile
        {
            Filename = Path.GetFileName( filePath.RemoveSpaceAtBeginingAndAtEndFilename() ),
            Receipt = resultCreateTicketStoreInFCS.FormattedPlatformResponse,
            Md5 = md5
        };
        return presponseholder;
    }
    /// <inheritdoc/>
    /// <url>https://help.3ds.com/2024x/English/DS3DSPACEAPIMEBD/index.htm#page/resources/DS_API_CAD_IntegrationREST_WebServices_CreateFile.html</url>
    public PlatformResponseHolder<CadDesignIntegrationApiResult> CreateXCadFile(CadObjectType cadObjectType,
        List<CreateOrUpdateNonPsRepresentationRequest> itemsToCreate )
    {
        // The body is an object holding a single items array. The ExpandoObject is cast to a
        // dictionary so its members are serialized as JSON properties, giving {items: [...]}.
        dynamic requestContent = new ExpandoObject();
        requestContent.items = itemsToCreate;

        var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}"), Method.Post)
            .AddJsonBody( ( IDictionary<string, object> )requestContent );

        return ExecuteRequest<CadDesignIntegrationApiResult>( request, $"Create XCadFile of type {cadObjectType}", true );
    }
    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> UpdateMetadataXCadFile( CadObjectType cadObjectType,
        string idToUpdate, string title, string description, string? ceStamp = null )
    {
        // When no ceStamp is given, the current one is read from the object first and sent with
        // the new title and description. If it cannot be found, the lookup's own holder is
        // returned with its message replaced.
        if( ceStamp == null )
        {
            var getXcadResult = GetXCadFileById( cadObjectType, idToUpdate );
            if( getXcadResult.FormattedPlatformResponse == null ||
               string.IsNullOrEmpty( getXcadResult.FormattedPlatformResponse.Member.GetOrNull( 0 )
                   ?.Cestamp ) )
            {
                getXcadResult.DebugErrorMessage = "Cannot find Cestamp";
                return getXcadResult;
            }
            ceStamp = getXcadResult.FormattedPlatformResponse.Member[ 0 ].Cestamp;
        }

        dynamic requestContent = new ExpandoObject();
        requestContent.title = title;
        requestContent.description = description;
        requestContent.cestamp = ceStamp;

        var request = new RestRequest(GetApiUrl($"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{idToUpdate}")
            , Method.Patch ).AddJsonBody( ( IDictionary<string, object> )requestContent );

        return ExecuteRequest<CadDesignIntegrationApiResult>( request, $"Update metadada of a XCADFile of type {cadObjectType}", true );
    }
    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> GetXCadFileById( CadObjectType cadObjectType, string id )
    {
        // The $mask query asks for the Details view. The update methods read Cestamp from the
        // first member of this result.
        var request = new RestRequest( GetApiUrl( $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{id}" ), Method.Get )
            .AddQueryParameter( "$mask", "dsmvxcad:xCADRepMask.Details", true );
        return ExecuteRequest<CadDesignIntegrationApiResult>( request, $"Get XCadFile of type {cadObjectType}", true );
    }

    public PlatformResponseHolder<CadDesignIntegrationApiResult> GetXCadFilesById( CadObjectType cadObjectType, List<string> ids )
    {
        // Posts the id list to getItems after first serializing it to a JSON string.
        var request = new RestRequest( GetApiUrl( $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/getItems" ), Method.Post )
            .AddJsonBody( JsonSerializer.Serialize( ids ) );
        return ExecuteRequest<CadDesignIntegrationApiResult>( request, $"Get all XCadFile of type {cadObjectType}", true );
    }
    /// <inheritdoc />
    public PlatformResponseHolder<CadDesignIntegrationApiResult> UpdateXCadFile( CadObjectType cadObjectType,
        Attributes attributeToUpdate, string idToUpdate )
    {
        // Posts the attributes to Modify, using the same Details mask as GetXCadFileById.
        var request = new RestRequest( GetApiUrl( $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{idToUpdate}/Modify" ), Method.Post )
            .AddJsonBody( attributeToUpdate )
            .AddQueryParameter( "$mask", "dsmvxcad:xCADRepMask.Details", true );

        return ExecuteRequest<CadDesignIntegrationApiResult>( request, $"Update xcad file of type {cadObjectType}", true );
    }

    /// <summary>
    /// Runs the upload first, then resolves the ceStamp, then modifies. A failed upload returns
    /// before any lookup, but a failed lookup returns after the file has already been stored.
    /// </summary>
    public PlatformResponseHolder<Member> UpdateXCadFile( CadObjectType cadObjectType, string filePath, string description, string existingTewzipId, string? ceStamp = null, string? title = null )
    {
        PlatformResponseHolder<Member> presponseHolder = new PlatformResponseHolder<Member>();

        var fcsTicket = CreateFileStructureInPlatform( cadObjectType, filePath );
        // A null authoring-file entry marks a failed upload or hash, and its error details are
        // copied across.
        if( fcsTicket.FormattedPlatformResponse == null )
        {
            presponseHolder.PartialClone( fcsTicket );
            return presponseHolder;
        }

        if( ceStamp == null )
        {
            var getXcadResult = GetXCadFileById( cadObjectType, existingTewzipId );
            if( getXcadResult.FormattedPlatformResponse == null ||
               string.IsNullOrEmpty( getXcadResult.FormattedPlatformResponse.Member.GetOrNull( 0 )
                   ?.Cestamp ) )
            {
                presponseHolder.PartialClone( getXcadResult );
                presponseHolder.DebugErrorMessage = "Cannot find Cestamp";
                return presponseHolder;
            }
            ceStamp = getXcadResult.FormattedPlatformResponse.Member[ 0 ].Cestamp;
        }

        // The title falls back to the file name without its extension, so dir/bracket.zip gives
        // bracket.
        var attr = new Attributes
        {
            Title = string.IsNullOrEmpty( title ) ? Path.GetFileNameWithoutExtension( filePath ) : title,
            Description = description,
            Cestamp = ceStamp,
            DsxcadAuthoringFile = fcsTicket
        };

        PlatformResponseHolder<CadDesignIntegrationApiResult> resultUpdateCadApi = this.UpdateXCadFile( cadObjectType, attr, existingTewzipId );
        presponseHolder.PartialClone( resultUpdateCadApi );
        // Only the first member of the modify result is returned, or null when the call gave no
        // parsed body.
        presponseHolder.FormattedPlatformResponse = resultUpdateCadApi.FormattedPlatformResponse?.Member.GetOrNull( 0 );
        return presponseHolder;
    }
    /// <inheritdoc />
    public PlatformResponseHolder<Member> StoreNewXCadFile( CadObjectType cadObjectType, string filePath, string description, string weakType,
        string cadOrigin, string? title = null )
    {
        // Follows the same upload-first order as UpdateXCadFile, but needs no ceStamp and creates
        // the object instead of modifying it.
        var presponseHolder = new PlatformResponseHolder<Member>();

        var fcsTicket = CreateFileStructureInPlatform( cadObjectType, filePath );
        if( fcsTicket.FormattedPlatformResponse == null )
        {
            presponseHolder.PartialClone( fcsTicket );
            return presponseHolder;
        }

        // weakType becomes the CAD type and cadOrigin is nested under the xCAD attributes. The
        // title fallback matches the update path.
        var attr = new Attributes
        {
            Title = string.IsNullOrEmpty( title ) ? Path.GetFileNameWithoutExtension( filePath ) : title,
            Cadtype = weakType,
            Description = description,
            DsxcadXCadAttributes = new DsxcadXCadAttributes
            {
                Cadorigin = cadOrigin
            },
            DsxcadAuthoringFile = fcsTicket
        };

        // The items list has one element, so each call creates one object and the first returned
        // member is taken as the result.
        var items = new List<CreateOrUpdateNonPsRepresentationRequest>
        {
            new()
            {
                Attributes = attr
            }
        };
        PlatformResponseHolder<CadDesignIntegrationApiResult> resultCreateCadApi = this.CreateXCadFile( cadObjectType, items );
        presponseHolder.PartialClone( resultCreateCadApi );
        presponseHolder.FormattedPlatformResponse = resultCreateCadApi.FormattedPlatformResponse?.Member.GetOrNull( 0 );
        return presponseHolder;
    }

    /// <inheritdoc />
    public PlatformResponseHolder<string> DownloadXCadFile(CadObjectType cadObjectType, string tewzipId, string outputFolderPath)
    {
        // Passes through to DownloadFileFromFCS, where tewzipId is the object whose authoring file
        // is downloaded.
        return DownloadFileFromFCS(cadObjectType, tewzipId, outputFolderPath);
    }

    /// <inheritdoc />
    public PlatformResponseHolder<string> DownloadFileFromFCS( CadObjectType cadObjectType, string objectIdToDownload,
        string outputFolderPath )
    {
        var presponseholder = new PlatformResponseHolder<string>();
        // Empty inputs return at once with a null result, and no request is sent.
        if( string.IsNullOrEmpty( objectIdToDownload ) || string.IsNullOrEmpty( outputFolderPath ) )
        {
            presponseholder.DebugErrorMessage = "objectIdToDownload or outputFolderPath is null or empty";
            return presponseholder;
        }
        // An empty ExpandoObject serializes to {}, so the ticket request carries an empty JSON
        // object body with an explicit JSON content type.
        var request = new RestRequest( GetApiUrl(
                $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{objectIdToDownload}/dsxcad:AuthoringFile/DownloadTicket" ),
                Method.Post ).AddHeader( "Content-type", "application/json" )
            .AddJsonBody( new ExpandoObject() );
        //either for 3dexp (Uses the GETPLMObjectFileDownloadInfos method : http//<host:port>/3dspace/resources/v1/modeler/documents/{id}/files/{fileId}/downloadticket)
        //or for 3dspace (https://help.3ds.com/2023x/english/DSDeveloperAPIMDB/index.htm#page/resources/DS_API_CADInt_REST_WebServices_Download.html#GETPLMObjectFileDownloadInfos)
        presponseholder = ExecuteRequestRaw<string>( request, $"Get a checkout ticket for {cadObjectType} object" );
        
        // Any non-success status, or a request that threw before any response, stops here. The
        // ticket body is only parsed after a successful response.
        if( presponseholder.RawHttpResponse?.IsSuccessful != true )
        {
            presponseholder.DebugErrorMessage = "Cannot get FCS ticket";
            presponseholder.FormattedPlatformResponse = null;
            return presponseholder;
        }
        
        var jsonResponse = JsonNode.Parse( presponseholder.RawHttpResponse.Content );
        

        // Four fields are read from the ticket response: ticketURL is the address to fetch,
        // jobticket names the query parameter, ticket supplies its value, and filename is the name
        // to save under.
        var urlFcsTicketResults = jsonResponse.GetOrNull( "ticketURL" )?.ToString();
        var parameterName = jsonResponse.GetOrNull( "jobticket" )?.ToString();
        var jobTicket = jsonResponse.GetOrNull( "ticket" )?.ToString();
        var fileName = jsonResponse.GetOrNull( "filename" )?.ToString();
        // The server-given file name is joined to the folder and checked, so a name such as
        // ../x.zip that resolves outside the folder is refused before anything is written.
        var outputFilePath = Path.Combine( outputFolderPath, fileName );
        if( !IsPathInsideFolder( outputFolderPath, outputFilePath ) )
        {
            presponseholder.DebugErrorMessage = $"File name {fileName} resolves outside of {outputFolderPath}";
            presponseholder.FormattedPlatformResponse = null;
            return presponseholder;
        }

        // The download goes straight to the ticket URL, not through GetApiUrl, with the ticket
        // value added under the parameter name the server gave.
        var requestDownload = new RestRequest( urlFcsTicketResults, Method.Get );
        requestDownload.AddParameter( parameterName, jobTicket, true );
        PlatformResponseHolder<bool> downloadResult = this.DownloadFile( requestDownload, outputFilePath,
            $"Download file ([{cadObjectType}] {Path.GetFileName( outputFilePath )}) from FCS" );
        presponseholder.PartialClone( downloadResult );
        // The result is the saved path when DownloadFile reports true, and null otherwise. Status
        // and errors are copied in on the line above.
        presponseholder.FormattedPlatformResponse = downloadResult.FormattedPlatformResponse
            ? outputFilePath
            : null;

        return presponseholder;
    }
    /// <inheritdoc/>
    public PlatformResponseHolder<CadDesignIntegrationApiResult> Search(CadObjectType cadObjectType, string textSearch = "*", int top = 50, int skip = 0)
    {
        // The defaults search for everything, returning 50 results from offset 0. $top and $skip
        // page through larger sets, so skip 50 with top 50 asks for results 51 to 100.
        var request = new RestRequest(
                GetApiUrl($"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/Search"),
                Method.Get )
            .AddQueryParameter( "$searchStr", textSearch, true )
            .AddQueryParameter( "$mask", "dsmvxcad:xCADRepMask.Details", true )
            .AddQueryParameter( "$top", top.ToString(), true )
            .AddQueryParameter( "$skip", skip.ToString(), true );
        
        return ExecuteRequest<CadDesignIntegrationApiResult>(request, "Search Representation");
    }
    /// <inheritdoc />
    public PlatformResponseHolder<bool> DeleteXCadFile( CadObjectType cadObjectType, string platformId )
    {
        RestRequest request = new RestRequest( GetApiUrl( $"/resources/v1/modeler/dsxcad/dsxcad:{cadObjectType}/{platformId}" ), Method.Delete );
        var presponseHolder = ExecuteRequestRaw<bool>( request, "Delete XCad File." );
        // No raw response counts as not deleted. Otherwise the result is the response's
        // IsSuccessful flag, so an error status gives false.
        if( presponseHolder.RawHttpResponse == null )
        {
            presponseHolder.FormattedPlatformResponse = false;
            return presponseHolder;
        }
        presponseHolder.FormattedPlatformResponse = presponseHolder.RawHttpResponse.IsSuccessful;
        return presponseHolder;
    }

    private PlatformResponseHolder<string> StoreFileInFcs( CadObjectType cadObjectType, string filePath )
    {
        var presponseholder = new PlatformResponseHolder<string>();
        // A missing or empty file fails here with a message, and no ticket is requested.
        var fileInfo = new FileInfo( filePath );
        // A missing or zero-length file is rejected before any ticket is requested. A missing
        // file has no length to read, so its size is given as 0.
        if( !fileInfo.Exists || fileInfo.Length == 0 )
        {
            presponseholder.DebugErrorMessage = $"Error on file to upload. File path exist ({fileInfo.Exists}) {filePath} or size {(fileInfo.Exists ? fileInfo.Length : 0)}";
            presponseholder.FormattedPlatformResponse = null;
            return presponseholder;
        }

        // Asks for one ticket for one file of the given dsxcad type, with both counts sent as
        // strings.
        dynamic requestContent = new ExpandoObject();
        requestContent.FileNumber = "1";
        requestContent.TicketNumber = "1";
        requestContent.Type = $"dsxcad:{cadObjectType}";

        RestRequest request = new RestRequest(
            GetApiUrl( "/resources/v1/modeler/dsxcad/CheckinTicket" ), Method.Post )
            .AddJsonBody( ( IDictionary<string, object> )requestContent );

        presponseholder = this.ExecuteRequestRaw<string>( request,
            $"Get a checking ticket for {cadObjectType} object" );
        // A failed ticket call or one with no response stops before the body is parsed.
        if( presponseholder.RawHttpResponse?.IsSuccessful != true )
        {
            presponseholder.DebugErrorMessage = "Cannot get FCS ticket";
            presponseholder.FormattedPlatformResponse = null;
            return presponseholder;
        }

        var fCsTicket =
            JsonSerializer.Deserialize<FcsTicket>(
                presponseholder.RawHttpResponse.Content!
            );
        // The ticket must carry a URL, a parameter name and a non-empty first ticket, and if any
        // of these is missing no upload is tried.
        if( string.IsNullOrEmpty( fCsTicket.Url ) || string.IsNullOrEmpty( fCsTicket.ParameterName )
            || string.IsNullOrEmpty( fCsTicket.Tickets?.FirstOrDefault() ) )
        {
            presponseholder.FormattedPlatformResponse = null;
            presponseholder.DebugErrorMessage = "Cannot find all info in response";
            return presponseholder;
        }
        // The multipart upload receives the ticket and the check-in request, and its string result
        // becomes the receipt that CreateFileStructureInPlatform checks.
        return ExecuteMultipartRequestForStoreInFCS( httpClientHandler, filePath, fCsTicket, request );
    }

    /// <summary>
    /// Both paths are resolved to full form first, so ".." segments are collapsed before the
    /// comparison.
    /// </summary>
    private static bool IsPathInsideFolder( string folderPath, string filePath )
    {
        var folderFullPath = Path.GetFullPath( folderPath );
        // A trailing separator is added so that a sibling folder sharing the prefix does not pass.
        // For example, /out2/a.zip does not start with /out/.
        if( !folderFullPath.EndsWith( Path.DirectorySeparatorChar.ToString() ) &&
            !folderFullPath.EndsWith( Path.AltDirectorySeparatorChar.ToString() ) )
            folderFullPath += Path.DirectorySeparatorChar;
        var fileFullPath = Path.GetFullPath( filePath );
        // The comparison ignores case, so a path that differs from the folder only in letter case
        // still counts as inside.
        return fileFullPath.StartsWith( folderFullPath, StringComparison.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Mirror enum of com.dassault_systemes.dsxcad.entity.model.XCADDocumentKind type but only the parent (NOT XcadVd part)
    /// </summary>
    public enum CadObjectType
    {
        /// <summary>
        /// Member names are inserted as they stand into URLs and type strings as dsxcad:{name}, so
        /// renaming a member changes the endpoint addressed.
        /// </summary>
        Part,
        Representation,
        Drawing,
        ElecProject,
        Symbol,
        Template
    }
    /// <summary>
    /// Mirror enum of com.dassault_systemes.dsxcad.entity.model.XCADDocumentKind type but only the parent (NOT XcadVd part)
    /// Adding new one for link object type
    /// </summary>
    public enum CadObjectTypeDestination
    {
        /// <summary>
        /// The first six names match CadObjectType and give dsxcad types. EngineeringItem is never
        /// inserted as a name; it switches the link builders to the dseng type and path.
        /// </summary>
        Part,
        Representation,
        Drawing,
        ElecProject,
        Symbol,
        Template,
        EngineeringItem
    }

    /// <summary>
    /// Mirror enum of com.dassault_systemes.dsxcad.entity.model.XCADDocumentKind.DocumentType type list
    /// </summary>
    internal enum PlatformInternalCadObjectType
    {
        /// <summary>
        /// Values are explicit and not in declaration order, so a cast from a number maps by value,
        /// with 0 giving VPMReference.
        /// </summary>
        XCADNonPSBaseRepReference=1,
        XCADSymbol=4,
        XCADElectricalProject=3,
        XCADTemplate=5,
        VPMReference=0,
        Drawing=2
    }
}
