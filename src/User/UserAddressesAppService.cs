/*
 * Lets the signed-in user read, create, update, delete and page their own addresses. Every call on
 * a single address goes through FindOwnAsync, which matches both the id and the caller's user id.
 * So another user's address throws the same NotFound error as a missing one. Create stamps the
 * caller's id on the new row, and the page is filtered to the caller.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Mapster;
using Microsoft.EntityFrameworkCore;
using QuaviNia.XTime.Site.EntityFrameworkCore;
using QuaviNia.XTime.Site.User.App.Dtos;
using Volo.Abp.Application.Dtos;
using Volo.Abp.DependencyInjection;
using Volo.Abp.Users;

namespace QuaviNia.XTime.Site.User;

/// <summary>The caller's own addresses: another user's address is answered as not found.</summary>
public interface IUserAddressesAppService
{
    Task<UserAddressesDto> GetUserAddressesAsync(Guid id);

    Task DeleteUserAddressesAsync(Guid id);

    Task<UserAddressesUpdateResponseDto> UpdateUserAddressesAsync(Guid id, UserAddressesUpdateDto input);

    Task<UserAddressesCreateResponseDto> CreateUserAddressesAsync(UserAddressesCreateDto input);

    Task<PagedResultDto<UserAddressesPageResponseDto>> GetUserAddressesPageAsync(UserAddressesPageRequestDto input);
}

public class UserAddressesAppService : SiteAppService, IUserAddressesAppService, ITransientDependency
{
    private readonly ICurrentUser _currentUser;

    public UserAddressesAppService(SiteDbContext dbContext, ICurrentUser currentUser)
        : base(dbContext)
    {
        _currentUser = currentUser;
    }

    public async Task<UserAddressesDto> GetUserAddressesAsync(Guid id)
    {
        return (await FindOwnAsync(id).ConfigureAwait(false)).Adapt<UserAddressesDto>();
    }

    public async Task DeleteUserAddressesAsync(Guid id)
    {
        DbContext.UserAddresses.Remove(await FindOwnAsync(id).ConfigureAwait(false));
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
    }

    public async Task<UserAddressesUpdateResponseDto> UpdateUserAddressesAsync(Guid id, UserAddressesUpdateDto input)
    {
        var address = await FindOwnAsync(id).ConfigureAwait(false);
        // Mapster copies the DTO's fields onto the tracked entity. The DTO has no Id or UserId, so
        // the key and the owner stay unchanged.
        input.Adapt(address);
        await DbContext.SaveChangesAsync().ConfigureAwait(false);
        return address.Adapt<UserAddressesUpdateResponseDto>();
    }

    public Task<UserAddressesCreateResponseDto> CreateUserAddressesAsync(UserAddressesCreateDto input)
    {
        // The callback sets UserId to the caller's id. The input DTO has no UserId, so the client
        // cannot choose the owner.
        return InsertDtoAsync<UserAddresses, UserAddressesCreateResponseDto>(input, x => x.UserId = _currentUser.Id.GetValueOrDefault());
    }

    public Task<PagedResultDto<UserAddressesPageResponseDto>> GetUserAddressesPageAsync(UserAddressesPageRequestDto input)
    {
        // "IsDefault desc, Id" lists the default address first and orders the rest by Id, so the
        // order of pages does not change between calls.
        return GetPageDtoAsync<UserAddresses, UserAddressesPageResponseDto>(DbContext.UserAddresses.Where(x => x.UserId == _currentUser.Id), input, "IsDefault desc, Id");
    }

    private async Task<UserAddresses> FindOwnAsync(Guid id)
    {
        // A null from the query, for a missing row or one owned by someone else, becomes a
        // UserFriendlyException with the code NotFound.
        return await DbContext.UserAddresses.FirstOrDefaultAsync(x => x.Id == id && x.UserId == _currentUser.Id).ConfigureAwait(false)
               ?? throw new UserFriendlyException("记录不存在: " + id, "NotFound");
    }
}
