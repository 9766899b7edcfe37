/*
 * Lets an authenticated user read, create, update, delete and page addresses through the user
 * addresses app service. Each action forwards its route id and DTO unchanged. The controller makes
 * no ownership check, so which addresses a user may reach rests on the service.
 */
using System;
using System.Threading.Tasks;
using Volo.Abp.Application.Dtos;
using Microsoft.AspNetCore.Mvc;
using QuaviNia.XTime.Site.User.App.Dtos;
using Microsoft.AspNetCore.Authorization;
using Volo.Abp;

namespace QuaviNia.XTime.Site.User
{
    /// <summary>
    /// Plain Authorize only demands a signed-in user, and no named policy is checked.
    /// </summary>
    [RemoteService(Name = "Site")]
    [Area("site")]
    [Route("api/site/app/user-addresses")]
    [Authorize]
    public class UserAddressController : SiteController
    {
        private readonly IUserAddressesAppService _userAddressesAppService;

        public UserAddressController(IUserAddressesAppService userAddressesAppService)
        {
            _userAddressesAppService = userAddressesAppService;
        }

        /// <summary>
        /// GET and DELETE share the {id} template and differ only by verb. The literal page route
        /// outranks {id}, so GET page is never parsed as a Guid.
        /// </summary>
        [Route("{id}")]
        [HttpGet]
        public virtual async Task<UserAddressesDto> GetUserAddressesAsync(Guid id)
        {
            return await _userAddressesAppService.GetUserAddressesAsync(id).ConfigureAwait(false);
        }

        [Route("{id}")]
        [HttpDelete]
        public virtual async Task DeleteUserAddressesAsync(Guid id)
        {
            await _userAddressesAppService.DeleteUserAddressesAsync(id).ConfigureAwait(false);
        }

        // PUT
        [Route("{id}")]
        [HttpPut]
        public virtual async Task<UserAddressesUpdateResponseDto> UpdateUserAddressesAsync(Guid id, UserAddressesUpdateDto input)
        {
            return await _userAddressesAppService.UpdateUserAddressesAsync(id, input).ConfigureAwait(false);
        }

        //POST
        [HttpPost]
        public virtual async Task<UserAddressesCreateResponseDto> CreateUserAddressesAsync(UserAddressesCreateDto input)
        {
            // The POST has no route template, so it goes to the base route with only the body DTO.
            return await _userAddressesAppService.CreateUserAddressesAsync(input).ConfigureAwait(false);
        }

        //GET user-addresses/page
        [Route("page")]
        [HttpGet]
        public virtual async Task<PagedResultDto<UserAddressesPageResponseDto>> GetUserAddressesPageAsync(UserAddressesPageRequestDto input)
        {
            return await _userAddressesAppService.GetUserAddressesPageAsync(input).ConfigureAwait(false);
        }
    }

}
