/*
 * Offers one authenticated lookup that returns the pickup groups the injected service matches to a
 * post number. The post number is read from the path, as in GET PickupGroups/byPostNumber/0150.
 */
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.ApplicationInsights;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Services;
using Microsoft.AspNetCore.Authorization;

namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    [Authorize]
    public class PickupGroupsController : ControllerBase
    {
        private PickupGroupService pickupGroupService;

        public PickupGroupsController(PickupGroupService groupService)
        {
            this.pickupGroupService = groupService;
        }

        [HttpGet]
        [Route("byPostNumber/{postNumber}")]
        public async Task<IActionResult> GetPickupGroupsByPostNumber(string postNumber)
        {
            // postNumber stays a string, so leading zeros in the path reach the service unchanged.
            var pickupGroups = await this.pickupGroupService.GetPickupGroupsByPostalNumber(postNumber);
            return Ok(pickupGroups);
        }

    }
}
