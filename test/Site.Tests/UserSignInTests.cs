/*
 * Tests sign-in through the token endpoint with its SMS, WeChat mini program and phone-password
 * grants, and also password changes and admin user lookups. TokenAsync posts grant form pairs and
 * checks the expected status. SendSmsCodeAsync sends a code and returns it, so a test can sign in
 * with the real code or a different one. An SMS sign-in makes the user on the first use of a phone
 * and finds the same user after that. An inviter id given at that first sign-in is stored as a
 * relationship.
 */
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Xunit;

namespace Site.Tests;

public class UserSignInTests : SiteTestBase
{
    public UserSignInTests(SiteFixture fixture)
        : base(fixture)
    {
    }

    [Fact]
    public async Task SmsGrant_MakesTheUserOnce_RelatesTheInviter_AndRefusesAWrongCode()
    {
        var inviterToken = await SmsTokenAsync("13900000010");
        var inviterId = (string)(await GetAsync("api/site/app/users/current-user", inviterToken))["id"];
        var code = await SendSmsCodeAsync("13900000011");
        // The wrong code always differs from the sent one: "000001" if the sent code is "000000",
        // otherwise "000000".
        var wrong = await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "SMSGrantType"), ("phone", "13900000011"), ("code", code == "000000" ? "000001" : "000000"));
        // The failure message starts with this fixed prefix, followed by more detail.
        Assert.StartsWith("短信登录失败 Code:", (string)wrong["error"]);

        var token = (string)(await TokenAsync(HttpStatusCode.OK, ("grant_type", "SMSGrantType"), ("phone", "13900000011"), ("code", code), ("inviter", inviterId)))["access_token"];
        var user = await GetAsync("api/site/app/users/current-user", token);
        Assert.Equal("13900000011", (string)user["phoneNumber"]);
        // A code that has already been used is refused a second time.
        await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "SMSGrantType"), ("phone", "13900000011"), ("code", code));
        // A new SMS sign-in for the same phone returns the user made before.
        Assert.Equal((string)user["id"], (string)(await GetAsync("api/site/app/users/current-user", await SmsTokenAsync("13900000011")))["id"]);

        var invited = await GetAsync("api/site/app/user-relationships/page", inviterToken);
        // The inviter's relationship page has exactly one entry, the invited user.
        Assert.Equal((string)user["id"], (string)invited["items"]!.AsArray().Single()!["relatedUserId"]);
    }

    [Fact]
    public async Task WeChatGrant_SignsInTheUserOfTheOpenId_MadeOnFirstSignIn()
    {
        // Form builds the grant pairs for a clientId and a code, and the clientId must match a
        // configured appId.
        await PostAsync("api/site/admin/third-party-app-configs", new { name = "Mini", appType = "WeChatMiniProgram", appId = "wxmini", appSecret = "secret" });
        (string, string)[] Form(string clientId, string code) => new[] { ("grant_type", "WeChatMiniProgramGrantType"), ("clientId", clientId), ("code", code) };

        // The same login code twice gives one user, and a different code gives a different user.
        var first = (string)(await TokenAsync(HttpStatusCode.OK, Form("wxmini", "login-1")))["access_token"];
        var again = (string)(await TokenAsync(HttpStatusCode.OK, Form("wxmini", "login-1")))["access_token"];
        var other = (string)(await TokenAsync(HttpStatusCode.OK, Form("wxmini", "login-2")))["access_token"];
        var userId = (string)(await GetAsync("api/site/app/users/current-user", first))["id"];
        Assert.Equal(userId, (string)(await GetAsync("api/site/app/users/current-user", again))["id"]);
        Assert.NotEqual(userId, (string)(await GetAsync("api/site/app/users/current-user", other))["id"]);

        var refused = await TokenAsync(HttpStatusCode.BadRequest, Form("wxnone", "login-1"));
        // An unconfigured clientId fails with a message that names that id.
        Assert.Equal("微信快捷登录失败GetUserForWeiChat:小程序未配置: wxnone", (string)refused["error"]);
    }

    [Fact]
    public async Task PhonePassword_ThenChangePassword_ChecksTheOldOne()
    {
        var token = await SmsTokenAsync("13900000020");
        // The signed-in user sets a phone number and password, which the password grant then
        // accepts.
        await PostAsync("api/site/app/users/phone-password", new { phoneNumber = "13900000021", password = "first-pass" }, token);
        await TokenAsync(HttpStatusCode.OK, ("grant_type", "PhonePasswrodGrantType"), ("phone", "13900000021"), ("password", "first-pass"));
        // Trying to take the admin's phone number is refused with 403.
        await SendAsync(System.Net.Http.HttpMethod.Post, "api/site/app/users/phone-password", new { phoneNumber = AdminPhone, password = "x" }, HttpStatusCode.Forbidden, token);

        // A wrong current password answers false and does not produce an error status.
        Assert.False((bool)await PostAsync("api/site/app/account/change-password", new { currentPassword = "wrong", newPassword = "second-pass" }, token));
        Assert.True((bool)await PostAsync("api/site/app/account/change-password", new { currentPassword = "first-pass", newPassword = "second-pass" }, token));
        // After the change, the old password no longer signs in.
        await TokenAsync(HttpStatusCode.BadRequest, ("grant_type", "PhonePasswrodGrantType"), ("phone", "13900000021"), ("password", "first-pass"));
        await TokenAsync(HttpStatusCode.OK, ("grant_type", "PhonePasswrodGrantType"), ("phone", "13900000021"), ("password", "second-pass"));
    }

    [Fact]
    public async Task ChangePasswordBySms_NeedsTheTextedCode()
    {
        // Signing in first makes the user whose password is then changed.
        await SmsTokenAsync("13900000030");
        // A code that was never sent answers false.
        Assert.False((bool)await PostAsync("api/site/public/users/change-password-sms", new { phoneNumber = "13900000030", code = "x", newPassword = "by-sms" }, string.Empty));
        var code = await SendSmsCodeAsync("13900000030");
        Assert.True((bool)await PostAsync("api/site/public/users/change-password-sms", new { phoneNumber = "13900000030", code, newPassword = "by-sms" }, string.Empty));
        await TokenAsync(HttpStatusCode.OK, ("grant_type", "PhonePasswrodGrantType"), ("phone", "13900000030"), ("password", "by-sms"));
    }

    [Fact]
    public async Task AdminUsers_GetAUser_AndThePageOfARole()
    {
        // With no token the call runs as the admin, whose phone number is AdminPhone.
        var adminId = (string)(await GetAsync("api/site/app/users/current-user"))["id"];
        Assert.Equal(AdminPhone, (string)(await GetAsync($"api/site/admin/users/{adminId}"))["phoneNumber"]);
        var admins = await GetAsync("api/site/admin/users/page-role?RoleName=admin");
        // The admin role holds exactly this one user.
        Assert.Equal(adminId, (string)admins["items"]!.AsArray().Single()!["id"]);
    }
}
