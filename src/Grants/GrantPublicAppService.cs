using System;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Identity;
using IdentityUser = Volo.Abp.Identity.IdentityUser;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.SMS;
using QuaviNia.XTime.Site.User;
using QuaviNia.XTime.Site.WeChat;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Identity;
using WeChat.Api;
using static OpenIddict.Abstractions.OpenIddictConstants;

namespace QuaviNia.XTime.Site.Grant;

/// <summary>The users behind the token grants: who signs in, and the principal they sign in as.</summary>
public interface IGrantPublicAppService
{
    /// <summary>The user of that phone when the password matches its hash; null otherwise.</summary>
    Task<IdentityUser> LoginByPhonePassword(string phone, string password);

    /// <summary>The user's id (sub), user name, phone number and roles.</summary>
    Task<ClaimsPrincipal> CreateUserPrincipal(IdentityUser user, string authenticationType);

    Task<ClaimsPrincipal> CreateUserPrincipal(Guid userId, string authenticationType);

    /// <summary>
    /// The user of the phone when code is the one texted to it, made when the phone has no account
    /// yet (with name, and related to the inviter's user id when given); null for a wrong code.
    /// </summary>
    Task<IdentityUser> GetUserForSMS(string phone, string inviter, string code, string name);

    /// <summary>
    /// The user bound to the WeChat open id of the login code, made on first sign-in; clientId is
    /// the mini program's app id among the third-party app configs.
    /// </summary>
    Task<ResponseData<IdentityUser>> GetUserForWeiChat(string client_id, string clientId, string inviter, string code);
}

public class GrantPublicAppService : IGrantPublicAppService, ITransientDependency
{
    public const string WeChatLoginProvider = "WeChatMiniProgram";

    private readonly SiteDbContext _dbContext;

    private readonly SMSPublicAppService _smsPublicAppService;

    private readonly IWeChatApiClient _weChatApiClient;

    public GrantPublicAppService(SiteDbContext dbContext, SMSPublicAppService smsPublicAppService, IWeChatApiClient weChatApiClient)
    {
        _dbContext = dbContext;
        _smsPublicAppService = smsPublicAppService;
        _weChatApiClient = weChatApiClient;
    }

    public async Task<IdentityUser> LoginByPhonePassword(string phone, string password)
    {
        var user = await _dbContext.Users.FirstOrDefaultAsync(x => x.PhoneNumber == phone).ConfigureAwait(false);
        return user != null && user.CheckPassword(password) ? user : null;
    }

    public async Task<ClaimsPrincipal> CreateUserPrincipal(IdentityUser user, string authenticationType)
    {
        var identity = new ClaimsIdentity(authenticationType, Claims.Name, Claims.Role);
        identity.AddClaim(new Claim(Claims.Subject, user.Id.ToString()));
        identity.AddClaim(new Claim(Claims.Name, user.UserName ?? string.Empty));
        if (!string.IsNullOrEmpty(user.PhoneNumber))
        {
            identity.AddClaim(new Claim(Claims.PhoneNumber, user.PhoneNumber));
        }

        var roles = await _dbContext.GetRoleNamesAsync(user.Id).ConfigureAwait(false);
        identity.AddClaims(roles.Select(role => new Claim(Claims.Role, role)));
        return new ClaimsPrincipal(identity);
    }

    public async Task<ClaimsPrincipal> CreateUserPrincipal(Guid userId, string authenticationType)
    {
        var user = await _dbContext.Users.FindAsync(userId).ConfigureAwait(false) ?? throw new UserFriendlyException("用户不存在: " + userId);
        return await CreateUserPrincipal(user, authenticationType).ConfigureAwait(false);
    }

    public async Task<IdentityUser> GetUserForSMS(string phone, string inviter, string code, string name)
    {
        if (!await _smsPublicAppService.CheckVerificationCodeAsync(phone, code).ConfigureAwait(false))
        {
            return null;
        }

        return await _dbContext.Users.FirstOrDefaultAsync(x => x.PhoneNumber == phone).ConfigureAwait(false)
               ?? await CreateUserAsync(new IdentityUser { UserName = phone, Name = string.IsNullOrEmpty(name) ? phone : name, PhoneNumber = phone }, inviter).ConfigureAwait(false);
    }

    public async Task<ResponseData<IdentityUser>> GetUserForWeiChat(string client_id, string clientId, string inviter, string code)
    {
        var config = await WeChatMiniProgramAppService.FindConfigAsync(_dbContext, clientId).ConfigureAwait(false);
        if (config == null)
        {
            return ResponseData<IdentityUser>.Fail("小程序未配置: " + clientId);
        }

        string openId;
        try
        {
            openId = await _weChatApiClient.CodeToSessionAsync(config.AppId, config.AppSecret, code).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            return ResponseData<IdentityUser>.Fail(ex.Message);
        }

        var login = await _dbContext.UserLogins.FirstOrDefaultAsync(x => x.LoginProvider == WeChatLoginProvider && x.ProviderKey == openId).ConfigureAwait(false);
        if (login != null)
        {
            return ResponseData<IdentityUser>.Success(await _dbContext.Users.FindAsync(login.UserId).ConfigureAwait(false));
        }

        var user = new IdentityUser { Id = Guid.NewGuid(), UserName = "wx_" + openId, Name = "微信用户" };
        _dbContext.UserLogins.Add(new IdentityUserLogin { UserId = user.Id, LoginProvider = WeChatLoginProvider, ProviderKey = openId });
        return ResponseData<IdentityUser>.Success(await CreateUserAsync(user, inviter).ConfigureAwait(false));
    }

    /// <summary>Saves a new user; an inviter that is a user's id becomes related to it.</summary>
    private async Task<IdentityUser> CreateUserAsync(IdentityUser user, string inviter)
    {
        _dbContext.Users.Add(user);
        if (Guid.TryParse(inviter, out var inviterId) && await _dbContext.Users.AnyAsync(x => x.Id == inviterId).ConfigureAwait(false))
        {
            _dbContext.UserRelationships.Add(new UserRelationships { UserId = inviterId, RelatedUserId = user.Id });
        }

        await _dbContext.SaveChangesAsync().ConfigureAwait(false);
        return user;
    }
}

/// <summary>Passwords are kept hashed with ASP.NET Core's PasswordHasher.</summary>
public static class IdentityUserPasswordExtensions
{
    private static readonly PasswordHasher<IdentityUser> Hasher = new();

    public static void SetPassword(this IdentityUser user, string password)
    {
        user.PasswordHash = Hasher.HashPassword(user, password);
    }

    public static bool CheckPassword(this IdentityUser user, string password)
    {
        return !string.IsNullOrEmpty(user.PasswordHash) && !string.IsNullOrEmpty(password)
               && Hasher.VerifyHashedPassword(user, user.PasswordHash, password) != PasswordVerificationResult.Failed;
    }
}
