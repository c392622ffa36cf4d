/*
 * Exposes the PickupGroup resource over HTTP at backoffice/PickupGroups for create, list, reorder,
 * fetch by id, update and delete. Each action passes its input straight to the injected
 * PickupGroupService and answers 200, with the result when there is one. The class attribute
 * requires an authenticated caller for every action. The two reads need nothing more, while every
 * action that changes data also carries AuthorizeSuperUser.
 */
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
        PickupGroupService pickupGroupService;

        public PickupGroupsController(PickupGroupService service)
        {
            this.pickupGroupService = service;
        }

        [HttpPost]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddNewPickupGroup(PickupGroup pickupGroup)
        {
            var newPickupGroup = await pickupGroupService.AddNewPickupGroup(pickupGroup);
            return Ok(newPickupGroup);
        }

        [HttpGet]
        public async Task<IActionResult> GetAllPickupGroups()
        {
            var pickupGroup = await pickupGroupService.GetAllPickupGroup();
            return Ok(pickupGroup);
        }

        /// <summary>
        /// Takes the whole list in one body; how positions are derived from it is decided by
        /// UpdateGroupOrder.
        /// </summary>
        [HttpPatch]
        [AuthorizeSuperUser]
        [Route("order")]
        public async Task<IActionResult> UpdatePickupGroupOrder(List<PickupGroup> pickupGroups)
        {
            await pickupGroupService.UpdateGroupOrder(pickupGroups);
            return Ok();
        }

        [HttpGet("{id}")]
        public async Task<IActionResult> GetPickupGroupById(string id)
        {
            var pickupGroup = await pickupGroupService.GetPickupGroupById(id);
            return Ok(pickupGroup);
        }

        [HttpPut("{id}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> Update(string id, PickupGroup pickupGroup)
        {
            // The path id replaces any Id sent in the body, so the URL decides which group is
            // updated.
            pickupGroup.Id = id;
            await pickupGroupService.UpdatePickupGroup(pickupGroup);
            // Echoes the request body with its Id set, not a fresh read from the service.
            return Ok(pickupGroup);
        }

        [HttpDelete("{id}")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> DeleteById(string id)
        {
            await pickupGroupService.DeletePickupGroupById(id);
            return Ok();
        }
    }
}
