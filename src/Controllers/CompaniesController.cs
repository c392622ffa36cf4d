/*
 * Serves the HTTP API for companies and the data hung off them: member users, admin and
 * pickup-user rights, post numbers, pickup groups and SMS settings. The class-level [Authorize]
 * requires a signed-in caller for every action, and every POST, PUT and DELETE action also carries
 * [AuthorizeSuperUser]. Each action forwards route values and the bound body to the injected
 * CompanyService and wraps what comes back in 200 OK. LoggedInUser is injected alongside the
 * service and supplies the caller's id to the rights lookup.
 */
using Microsoft.ApplicationInsights;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Domain.Models;
using Valsadex.Domain.Models.DTO;
using Valsadex.Services;
using Valsadex.Services.Models;
using TaltaVel.Middleware;
using TaltaVel.Models;
using TaltaVel.Models.RequestModels;

namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    [Authorize]
    public class CompaniesController : ControllerBase
    {
        /// <summary>
        /// companyService does all data access; loggedInUser is read only by GetCompanyUserRights,
        /// which uses it to scope that lookup to the caller.
        /// </summary>
        private CompanyService companyService;
        private LoggedInUser loggedInUser;
        public CompaniesController(CompanyService service, LoggedInUser loggedInUser)
        {
            this.companyService = service;
            this.loggedInUser = loggedInUser;
        }

        [HttpGet]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllCompanies()
        {
            List<Company> companies = await this.companyService.GetAllCompanies();
            return Ok(companies);
        }

        /// <summary>
        /// This is a POST so the match criteria can travel in the request body; ApiController binds
        /// the complex CompanyMatchCriteria parameter from there.
        /// </summary>
        [HttpPost("byOrderMatch")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllCompaniesByMatchCriteria(CompanyMatchCriteria matchCriteria)
        {
            List<Company> companies = await this.companyService.GetAllByMatchCriteria(matchCriteria);
            return Ok(companies);
        }

        [HttpGet("byAdmin/{userId}")]
        public async Task<IActionResult> GetAllCompaniesByAdminId(string userId)
        {
            // Returns CompanyUser link records rather than Company objects, so a caller gets
            // company ids through those links.
            List<CompanyUser> users = await this.companyService.GetCompanyUsersByAdminUser(userId);
            return Ok(users);
        }

        [HttpGet("byPickup/{userId}")]
        public async Task<IActionResult> GetAllCompaniesByPickupUserId(string userId)
        {
            List<CompanyUser> users = await this.companyService.GetCompanyUsersByPickupUser(userId);
            return Ok(users);
        }

        [HttpPost]
        [AuthorizeSuperUser]
        public async Task<IActionResult> CreateNewCompany(Company company)
        {
            // company is reassigned to the service's return value, so the response carries what
            // the service produced on creation rather than the posted body.
            company = await this.companyService.AddNewCompany(company);
            return Ok(company);
        }

        [HttpPut]
        [AuthorizeSuperUser]
        public async Task<IActionResult> UpdateCompany(Company company)
        {
            await this.companyService.UpdateCompany(company);
            // Unlike creation, this response is the posted body and not a value from the service.
            return Ok(company);
        }

        [Route("{companyId}")]
        [HttpGet]
        public async Task<IActionResult> GetCompanyById(string companyId)
        {
            Company company = await this.companyService.GetById(companyId);
            return Ok(company);
        }

        [HttpPost]
        [Route("{companyId}/users")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddNewUserToCompany(string companyId, AddCompanyUserRequestModel companyUser)
        {
            // The company id comes only from the route and the body supplies just UserId; the two
            // are combined into a new CompanyUser. For example, POST companies/7/users with
            // {"userId":"u1"} asks for the link (UserId u1, CompanyId 7). The response is the
            // CompanyUserDetail the service returns.
            CompanyUserDetail user = await this.companyService.AddUserToCompany(new CompanyUser { UserId = companyUser.UserId, CompanyId = companyId });
            return Ok(user);
        }

        [Route("{companyId}/users")]
        [HttpGet]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetCompanyUsers(string companyId)
        {
            var companyUsers = await this.companyService.GetCompanyUsers(companyId);
            return Ok(companyUsers);
        }

        [Route("{companyId}/users/notInCompany")]
        [HttpGet]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetUsersNotInCompany(string companyId)
        {
            var companyUsers = await this.companyService.GetUsersNotInCompany(companyId);
            return Ok(companyUsers);
        }

        [Route("{companyId}/rights")]
        [HttpGet]
        public async Task<IActionResult> GetCompanyUserRights(string companyId)
        {
            // Rights are looked up for the signed-in caller from LoggedInUser and never for a user
            // named in the request. Two callers hitting the same URL can therefore get different
            // answers.
            var userRights = await this.companyService.GetCompanyUserRights(companyId, this.loggedInUser.UserId);
            return Ok(userRights);
        }

        [HttpPost]
        [Route("{companyId}/companypostnumber")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddCompanyPostNumbers(string companyId, List<CompanyPostNumber> companypostnumbers)
        {
            // A whole list of post numbers is added in one call. companyId is passed separately
            // from the list so the service can pair it with each item.
            var postnumber = await this.companyService.AddCompanyPostNumber(companyId, companypostnumbers);
            return Ok(postnumber);
        }

        [Route("{companyId}/companypostnumber")]
        [HttpGet]
        public async Task<IActionResult> getPostNumberByCompanyId(string companyId)
        {
            var companyPostnumbers = await this.companyService.GetCompanyPostNumbersByCompanyId(companyId);
            return Ok(companyPostnumbers);
        }

        [Route("{companyId}/companypostnumber/count")]
        [HttpGet]
        public async Task<IActionResult> getPostNumberCountByCompanyId(string companyId)
        {
            long count = await this.companyService.GetCompanyPostNumbersCountByCompanyId(companyId);
            // Returns the bare number, e.g. 12. The pickup-group count action instead wraps its
            // number as {"count":12}, so clients must read the two differently.
            return Ok(count);
        }

        [Route("{companyId}/companypostnumber/{companypostnumberid}")]
        [HttpDelete]
        [AuthorizeSuperUser]
        public async Task<IActionResult> deleteCompanyPostNumberById(string companypostnumberid)
        {
            bool deleted = await this.companyService.DeleteCompanyPostNumberByID(companypostnumberid);
            return Ok(deleted);
        }

        [HttpPost]
        [Route("{companyId}/adminRights")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> UpdateUserCompanyAdminRights(string companyId, CompanyRightsRequestModel requestModel)
        {
            // HasRights in the body chooses grant (true) or revoke (false) for requestModel.UserId
            // in this company. The response wraps the flag the service returns as
            // {"hasRights":...}, camel-cased by the default JSON settings.
            bool hasRights = await this.companyService.ChangeAdminRights(companyId, requestModel.UserId, requestModel.HasRights);
            return Ok(new { HasRights = hasRights });
        }

        [HttpPost]
        [Route("{companyId}/pickupUserRights")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> UpdateUserCompanyPickupRights(string companyId, CompanyRightsRequestModel requestModel)
        {
            // Same request and response shape as the admin-rights action, but
            // ChangePickupUserRights is called instead.
            bool hasRights = await this.companyService.ChangePickupUserRights(companyId, requestModel.UserId, requestModel.HasRights);
            return Ok(new { HasRights = hasRights });
        }

        [HttpGet]
        [Route("{companyId}/pickupGroups")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetCompanyPickupGroups(string companyId)
        {
            List<CompanyPickupGroup> groups = await this.companyService.GetCompanyPickupGroups(companyId);
            return Ok(groups);
        }

        [HttpGet]
        [Route("{companyId}/pickupGroups/count")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetCompanyPickupGroupsCount(string companyId)
        {
            long count = await this.companyService.GetGroupCount(companyId);
            // The anonymous object serializes as {"count":n}, so clients read a named field
            // instead of a bare number.
            return Ok(new { Count = count });
        }

        [HttpPost]
        [Route("{companyId}/pickupGroups")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddPickupGroupToCompany(string companyId, GroupIdRequestModel requestModel)
        {
            var group = await this.companyService.AddGroupToCompany(companyId, requestModel.GroupId);
            return Ok(group);
        }

        [HttpDelete]
        [Route("{companyId}/pickupGroups/{groupId}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> RemovePickupGroupFromCompany(string companyId, string groupId)
        {
            await this.companyService.RemovePickupGroupFromCompany(companyId, groupId);
            // Answers an empty 200; unlike user removal, no success flag comes back.
            return Ok();
        }

        [Route("{companyId}/users/{userId}")]
        [HttpDelete]
        [AuthorizeSuperUser]
        public async Task<IActionResult> RemoveUserFromCompany(string companyId, string userId)
        {
            bool deleted = await this.companyService.RemoveUserFromCompany(companyId, userId);
            // The controller answers 200 whether deleted is true or false, so the client has to
            // check {"deleted":...} to learn the outcome.
            return Ok(new { Deleted = deleted });
        }

        [Route("{companyId}/smssettings")]
        [HttpGet]
        public async Task<IActionResult> getSmsSettings(string companyId)
        {
            var companySmsSetting = await this.companyService.GetCompanySmsSettings(companyId);
            return Ok(companySmsSetting);
        }

        [HttpPost]
        [Route("{companyId}/smssettings")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> CreateSmsSettings(string companyId,CompanySmsSetting companysmssettings)
        {
            // The route id overwrites any CompanyId sent in the body, so the new settings are
            // attached to the company named in the URL.
            companysmssettings.CompanyId = companyId;
            companysmssettings = await companyService.AddCompanySmsSettings(companysmssettings); 
            return Ok(companysmssettings);
        }

        [HttpPut("{companyId}/smssettings")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> updateSmsSettings(CompanySmsSetting companysmssettings)
        {
            // The response is the settings object the service returns, not the posted body.
            companysmssettings = await companyService.UpdateCompanySmsSettings(companysmssettings);
            return Ok(companysmssettings);
        }


    }
}
