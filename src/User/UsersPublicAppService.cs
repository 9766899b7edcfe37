/*
 * Resets a password with an SMS code, with no sign-in needed. The user is found by phone number.
 * The new password is set only when that user exists, the password is not empty, and the SMS
 * service accepts the code for that phone.
 */
using System.Threading.Tasks;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.Grant;
using QuaviNia.XTime.Site.SMS;
using QuaviNia.XTime.Site.User.Public.Dtos;
using Volo.Abp.DependencyInjection;

namespace QuaviNia.XTime.Site.User;

public interface IUsersPublicAppService
{
    /// <summary>Sets the password of the phone's user when code is the one texted to it: true; false otherwise.</summary>
    Task<bool> ChangePasswordBySMS(ChangePasswordBySMSRequestDto input);
}

public class UsersPublicAppService : SiteAppService, IUsersPublicAppService, ITransientDependency
{
    private readonly SMSPublicAppService _smsPublicAppService;

    public UsersPublicAppService(SiteDbContext dbContext, SMSPublicAppService smsPublicAppService)
        : base(dbContext)
    {
        _smsPublicAppService = smsPublicAppService;
    }

    public async Task<bool> ChangePasswordBySMS(ChangePasswordBySMSRequestDto input)
    {
        var user = await DbContext.Users.FirstOrDefaultAsync(x => x.PhoneNumber == input.PhoneNumber).ConfigureAwait(false);
        // The checks run in order and stop at the first failure, so the code is checked only for a
        // known phone with a non-empty password. Every failure gives the same false.
        if (user == null || string.IsNullOrEmpty(input.NewPassword)
            || !await _smsPublicAppService.CheckVerificationCodeAsync(input.PhoneNumber, input.Code).ConfigureAwait(false))
        {
            return false;
        }

        user.SetPassword(input.NewPassword);
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        return true;
    }
}
