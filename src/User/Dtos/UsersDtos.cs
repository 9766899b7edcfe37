/*
 * Requests and answers for the user and account endpoints, across five namespaces. They cover the
 * current user with role names, setting a phone and password, the invited users page, users in a
 * role, changing a password by SMS code or by current password, and asking for an SMS code.
 */
using System;
using System.Collections.Generic;

namespace QuaviNia.XTime.Site.User.App.Dtos
{
    public class CurrentUserDto
    {
        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string PhoneNumber { get; set; }

        /// <summary>
        /// The mapping does not fill this. GetCurrentUserAsync sets it from a separate role query.
        /// </summary>
        public List<string> Roles { get; set; }
    }

    public class SetPasswordPhoneRequestDto
    {
        public string PhoneNumber { get; set; }

        public string Password { get; set; }
    }

    /// <summary>The users that the caller invited.</summary>
    public class UserRelationshipsPageResponseDto
    {
        public Guid Id { get; set; }

        public Guid RelatedUserId { get; set; }

        public string RelatedUserName { get; set; }

        public DateTime CreationTime { get; set; }
    }

    public class UserRelationshipsPageRequestDto : PageRequestDto
    {
    }
}

namespace QuaviNia.XTime.Site.User.Admin.Dtos
{
    public class UsersInRolePageRequestDto : PageRequestDto
    {
        /// <summary>
        /// Users are matched by this exact role name. A name that no role has gives an empty page.
        /// </summary>
        public string RoleName { get; set; }
    }
}

namespace QuaviNia.XTime.Site.User.Public.Dtos
{
    public class ChangePasswordBySMSRequestDto
    {
        public string PhoneNumber { get; set; }

        public string Code { get; set; }

        public string NewPassword { get; set; }
    }
}

namespace QuaviNia.XTime.Site.Account.App.Dtos
{
    public class ChangePassowordRequestDto
    {
        public string CurrentPassword { get; set; }

        public string NewPassword { get; set; }
    }
}

namespace QuaviNia.XTime.Site.SMS.Public.Dtos
{
    public class SMSVerificationCodeRequestDto
    {
        public string PhoneNumber { get; set; }
    }
}
