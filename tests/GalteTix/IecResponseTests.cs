/*
 * Checks that IEC replies are parsed from XML. A failure reply with no info block gives no
 * selected security context. A CAD object list is read down to the name attribute of each
 * attribute element.
 */
using GalteTix.Models.IEC.CadObjectDetails;
using GalteTix.Models.IEC.Login;
using Xunit;

namespace Tests.GalteTix
{
    public class IecResponseTests
    {
        [Fact]
        public void ALoginReplyWithoutInfoHasNoSelectedSecurityContext()
        {
            // The reply has a result attribute but no info child, so the lookup must return null
            // rather than throw.
            Assert.Null(LoginResponse.LoadFromXML("<response result=\"failure\"/>").GetSelectedUserSecurityContext());
        }

        [Fact]
        public void TheAttributesOfACadObjectAreRead()
        {
            var reply = GetCadObjectDetailResponse.LoadFromXML(
                "<response result=\"success\"><info><cadobjectlist><cadobject name=\"part\"><attribute name=\"mass\">2</attribute></cadobject></cadobjectlist></info></response>");

            // Assert.Single both checks that the list has exactly one object and returns it, so
            // the attribute check below runs on that object.
            CadObject cadObject = Assert.Single(reply.Info.Cadobjectlist);
            Assert.Equal("mass", Assert.Single(cadObject.Attribute).GetAttribute("name"));
        }
    }
}
