/*
 * Serves pickup routes under a company path: listing and creating them per company, fetching and
 * replacing one route, and adding or removing orders on a route. Each action forwards its path and
 * body values to PickupRouteService and answers 200. The two order actions also pass the caller's
 * UserId from the injected LoggedInUser, so the service learns who made the change. The class
 * requires authentication and has no route prefix, so every action spells out its full path.
 */
using Microsoft.ApplicationInsights;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Domain.Models;
using Valsadex.Services;
using TaltaVel.Middleware;
using TaltaVel.Models;
using TaltaVel.Models.RequestModels;

namespace TaltaVel.Controllers
{
    [Authorize]
    [ApiController]
    public class PickupRoutesController : ControllerBase
    {
        private PickupRouteService pickupRouteService;
        /// <summary>
        /// Caller details supplied through the constructor; only UserId is read here.
        /// </summary>
        private LoggedInUser user;
        public PickupRoutesController(PickupRouteService pickupRouteService, LoggedInUser user)
        {
            this.pickupRouteService = pickupRouteService;
            this.user = user;
        }

        [HttpGet("companies/{companyId}/pickupRoutes")]
        public async Task<IActionResult> GetAllByCompanyId(string companyId)
        {
            var pickupRoutes = await pickupRouteService.GetAllRoutesByCompanyId(companyId);
            return Ok(pickupRoutes);
        }

        [HttpPost("companies/{companyId}/pickupRoutes")]
        public async Task<IActionResult> CreateNewPickupRoute(string companyId, PickupRoute route)
        {
            var newRoute = await pickupRouteService.AddNew(route, companyId);
            return Ok(newRoute);
        }

        [HttpGet("companies/{companyId}/pickupRoutes/{routeId}")]
        public async Task<IActionResult> GetPickupRouteById(string companyId, string routeId)
        {
            // Only routeId reaches the service; the companyId from the path is not used for the
            // lookup.
            var route = await pickupRouteService.GetPickupRouteById(routeId);
            return Ok(route);
        }

        [HttpPut("companies/{companyId}/pickupRoutes/{routeId}")]
        public async Task<IActionResult> UpdatePickupRoute(string companyId, string routeId, PickupRoute route)
        {
            // Unlike the lookup, this passes the company id, the route id and the body together
            // and returns what the service gives back.
            var updatedRoute = await pickupRouteService.UpdatePickupRoute(route, companyId, routeId);
            return Ok(updatedRoute);
        }

        [HttpPost("companies/{companyId}/pickupRoutes/{routeId}/orders")]
        public async Task<IActionResult> AddOrderToRoute(string companyId, string routeId, OrderIdRequestModel requestModel)
        {
            // The order id comes from the request body here, while the removal action takes it
            // from the path.
            await pickupRouteService.AddOrderToRoute(routeId, requestModel.OrderId, user.UserId);
            return Ok();
        }

        [HttpDelete("companies/{companyId}/pickupRoutes/{routeId}/orders/{orderId}")]
        public async Task<IActionResult> RemoveOrderFromRoute(string companyId, string routeId, string orderId)
        {
            await pickupRouteService.RemoveOrderFromRoute(routeId, orderId, user.UserId);
            return Ok();
        }
    }
}
