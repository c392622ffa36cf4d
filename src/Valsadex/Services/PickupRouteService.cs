/*
 * Keeps a company's pickup routes and places orders in them. An order joins a route through
 * PickupRouteId and holds its stop position in OrderInRoute. Each add or remove writes an order
 * log entry after the order is saved.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Services
{
    public class PickupRouteService(IPickupRouteRepository pickupRouteRepository, IOrdersRepository orderRepository, IOrderLogRepository orderLogRepository)
    {
        public Task<List<PickupRoute>> GetAllRoutesByCompanyId(string companyId)
        {
            return pickupRouteRepository.Find(x => x.CompanyId == companyId);
        }

        public async Task<PickupRoute> AddNew(PickupRoute route, string companyId)
        {
            route.CompanyId = companyId;
            await pickupRouteRepository.Add(route);
            return route;
        }

        public Task<PickupRoute> GetPickupRouteById(string routeId)
        {
            return pickupRouteRepository.GetById(routeId);
        }

        public async Task<PickupRoute> UpdatePickupRoute(PickupRoute route, string companyId, string routeId)
        {
            // The company and route ids from the arguments replace any ids in the body.
            route.CompanyId = companyId;
            route.Id = routeId;
            await pickupRouteRepository.Update(route);
            return route;
        }

        // The order is put last in the route.
        public async Task AddOrderToRoute(string routeId, string orderId, string userId)
        {
            var inRoute = await orderRepository.Find(x => x.PickupRouteId == routeId);
            var order = await orderRepository.GetById(orderId);
            order.PickupRouteId = routeId;
            // Takes each position plus one and keeps the maximum, or 0 for an empty route, so
            // positions 0, 1 and 4 give 5. An order already in this route counts its own position,
            // so re-adding a lone order at 0 moves it to 1.
            order.OrderInRoute = inRoute.Select(x => x.OrderInRoute + 1).DefaultIfEmpty(0).Max();
            await orderRepository.Update(order);
            await AddLog(orderId, userId, $"Added to pickup route {routeId}");
        }

        public async Task RemoveOrderFromRoute(string routeId, string orderId, string userId)
        {
            var order = await orderRepository.GetById(orderId);
            // Only the route link is cleared. OrderInRoute keeps its value and the other orders
            // are not renumbered, so gaps can remain; the sort in GetAllByRouteId tolerates them.
            // routeId is used only in the log text.
            order.PickupRouteId = null;
            await orderRepository.Update(order);
            await AddLog(orderId, userId, $"Removed from pickup route {routeId}");
        }

        private Task AddLog(string orderId, string userId, string message)
        {
            return orderLogRepository.Add(new OrderLog { OrderId = orderId, UserId = userId, Message = message, Created = DateTime.UtcNow });
        }
    }
}
