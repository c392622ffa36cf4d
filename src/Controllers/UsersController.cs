/*
 * Handles user registration, lookups and updates over HTTP, delegating the work to UserService.
 * Actions about the caller take the id from the injected LoggedInUser instead of the path.
 * Listing, lookup by any id, privilege changes and company assignments carry AuthorizeSuperUser.
 * The me action combines the user record with the overall company rights and hands both to
 * IRESTModelMapper to build its response, while me/regular returns the stored user unchanged.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Domain.Models;
using Valsadex.Services;
using TaltaVel.Middleware;
using TaltaVel.Models;
using TaltaVel.Models.RequestModels;
using TaltaVel.Models.ResponseModels;
using TaltaVel.Util.ModelMapping;

namespace TaltaVel.Controllers
{
    // Controller to handle requests related to the User resource
    [Route("[controller]")]
    [ApiController]
    public class UsersController : ControllerBase
    {
        private readonly UserService userService;
        private readonly LoggedInUser loggedInUser;
        private readonly IRESTModelMapper restModelMapper;
        public UsersController(UserService service, LoggedInUser loggedInUser, IRESTModelMapper modelMapper)
        {
            this.userService = service;
            this.loggedInUser = loggedInUser;
            this.restModelMapper = modelMapper;
        }

        /// <summary>
        /// This action has no authorization attribute and neither does the class, unlike every
        /// other action here; the user returned by the service is sent back.
        /// </summary>
        [HttpPost]
        public async Task<IActionResult> RegisterUser(User user)
        {
            user = await userService.RegisterUser(user);
            return Ok(user);
        }

        [HttpGet]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllUsers()
        {
            var users = await userService.GetAllUsers();
            return Ok(users);
        }

        [HttpGet("me")]
        [Authorize]
        public async Task<IActionResult> GetLoggedInUser()
        {
            // Makes two separate service calls, first for the user record and then for the overall
            // rights, and both use the caller's id rather than any path value.
            var user = await  userService.GetUserById(loggedInUser.UserId);
            var companyUser = await userService.GetOverallUserRights(loggedInUser.UserId);

            var responseModel = restModelMapper.GetUserResponseModel(user, companyUser);

            return Ok(responseModel);
        }

        [HttpGet("me/regular")]
        [Authorize]
        public async Task<IActionResult> GetLoggedInUserRegular()
        {
            // Returns the domain User directly, without going through the mapper that the me
            // action uses.
            var user = await userService.GetUserById(loggedInUser.UserId);
            return Ok(user);
        }

        [HttpGet("{userId}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetUserById(string userId)
        {
            var user = await userService.GetUserById(userId);
            return Ok(user);
        }

        [HttpPatch("{userId}/isSuperUser")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> UpdateSuperUserPrivileges(string userId, SingleBooleanRequestModel requestModel)
        {
            var isSuperUser = await userService.UpdateSuperUserPrivilege(userId, requestModel.Value);
            // Wraps the returned flag so the body is an object with one isSuperUser property
            // instead of a bare boolean.
            return Ok(new { isSuperUser = isSuperUser });
        }

        [HttpPut]
        [Authorize]
        public async Task<IActionResult> UpdateUser(User user)
        {
            // Replaces any Id in the body with the caller's id, so this action only ever changes
            // the caller's own record.
            user.Id = loggedInUser.UserId;
            var updated = await userService.UpdateUser(user);
            return Ok(updated);
        }

        [HttpGet("{userId}/companies")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAssignedCompanies(string userId)
        {
            var companies = await userService.GetCompanyUsersByUserId(userId);
            return Ok(companies);
        }
    }
}
