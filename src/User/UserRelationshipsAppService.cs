/*
 * Pages the users the caller invited. The caller's relationship rows are joined to the identity
 * users on RelatedUserId to get the invited user's name. They are then projected straight into the
 * response DTO and paged newest first.
 */
using System.Linq;
using System.Threading.Tasks;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

public interface IUserRelationshipsAppService
{
    /// <summary>The caller's relationships: the users it invited, newest first.</summary>
    Task<PagedResultDto<UserRelationshipsPageResponseDto>> GetPageAsync(UserRelationshipsPageRequestDto input);
}

public class UserRelationshipsAppService : SiteAppService, IUserRelationshipsAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UserRelationshipsAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public Task<PagedResultDto<UserRelationshipsPageResponseDto>> GetPageAsync(UserRelationshipsPageRequestDto input)
    {
        // This is an inner join, so a relationship whose invited user has no row in Users drops
        // out of the page.
        var query = DbContext.UserRelationships.Where(x => x.UserId == _currentUser.Id)
            .Join(DbContext.Users, x => x.RelatedUserId, x => x.Id, (relationship, user) => new UserRelationshipsPageResponseDto
            {
                Id = relationship.Id,
                RelatedUserId = relationship.RelatedUserId,
                RelatedUserName = user.UserName,
                CreationTime = relationship.CreationTime
            });
        // The source and target types are the same, because the projection has already built the
        // DTOs.
        return GetPageDtoAsync<UserRelationshipsPageResponseDto, UserRelationshipsPageResponseDto>(query, input, "CreationTime desc");
    }
}
