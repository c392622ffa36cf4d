using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Services;
using TaltaVel.Middleware;

namespace TaltaVel.Controllers.BackOffice
{
    // Handles requests to backoffice for the PickupGroup resource
    [Route("backoffice/[controller]")]
    [ApiController]
    [Authorize]
    public class PickupGroupsController : ControllerBase
    {
        PickupGroupService pickuGroupService;

        public PickupGroupsController(PickupGroupService service)
        {
            this.pickuGroupService = service;
        }

        [HttpPost]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddNewPickupGroup(PickupGroup pickupGroup)
        {
            var newPickupGroup = await pickuGroupService.AddNewPickupGroup(pickupGroup);
            return Ok(newPickupGroup);
        }

        [HttpGet]
        public async Task<IActionResult> GetAllPickupGroups()
        {
            var pickupGroup = await pickuGroupService.GetAllPickupGroup();
            return Ok(pickupGroup);
        }

        [HttpPatch]
        [AuthorizeSuperUser]
        [Route("order")]
        public async Task<IActionResult> UpdatePickupGroupOrder(List<PickupGroup> pickupGroups)
        {
            await pickuGroupService.UpdateGroupOrder(pickupGroups);
            return Ok();
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetPickupGroupById(string id)
        {
            var pickupGroup = await pickuGroupService.GetPickupGroupById(id);
            return Ok(pickupGroup);
        }

        [HttpPut("{id}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> Update(string id, PickupGroup pickupGroup)
        {
            pickupGroup.Id = id;
            await pickuGroupService.UpdatePickupGroup(pickupGroup);
            return Ok(pickupGroup);
        }

        [HttpDelete("{id}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> DeleteById(string id)
        {
            await pickuGroupService.DeletePickupGroupById(id);
            return Ok();
        }
    }
}
