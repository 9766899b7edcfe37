/*
 * Carries the caller's capital logs, points logs and points account out of the app services. The
 * page requests add nothing to paging. The admin namespace adds the account Id and a user filter
 * for listing accounts.
 */
using System;

namespace QuaviNia.XTime.Site.User.App.Dtos
{
    public class UserCapitalLogsPageDto
    {
        public Guid Id { get; set; }

        public decimal Amount { get; set; }

        public string Remark { get; set; }

        public DateTime CreationTime { get; set; }
    }

    public class UserCapitalLogsPageRequestDto : PageRequestDto
    {
    }

    public class UserPointsAccountsDto
    {
        public Guid UserId { get; set; }

        public long Points { get; set; }
    }

    public class UserPointsLogsPageDto
    {
        public Guid Id { get; set; }

        public long Points { get; set; }

        public string Remark { get; set; }

        public DateTime CreationTime { get; set; }
    }

    public class UserPointsLogsPageRequestDto : PageRequestDto
    {
    }
}

namespace QuaviNia.XTime.Site.User.Admin.Dtos
{
    public class UserPointsAccountsPageDto : App.Dtos.UserPointsAccountsDto
    {
        public Guid Id { get; set; }
    }

    public class UserPointsAccountsPageRequestDto : PageRequestDto
    {
        /// <summary>
        /// Null lists every account. A value keeps only that user's account.
        /// </summary>
        public Guid? UserId { get; set; }
    }
}
