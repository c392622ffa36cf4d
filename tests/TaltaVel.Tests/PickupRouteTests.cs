/*
 * Tests for pickup routes under a company path and for the sequence of orders within a route. The
 * company id is only a path segment here, a fresh GUID or the literal c1. A plain user creates and
 * edits the routes, so no company record or super user is set up.
 */
namespace TaltaVel.Tests
{
    [Collection("app")]
    public class PickupRouteTests(TestApp app)
    {
        [Fact]
        public async Task RoutesAreCreatedListedAndUpdated()
        {
            var (_, user) = await app.NewUser();
            var company = Guid.NewGuid().ToString();
            var route = (await user.Send(Post, $"/companies/{company}/pickupRoutes", new { name = "Monday" })).Get("id");
            await user.Send(Put, $"/companies/{company}/pickupRoutes/{route}", new { name = "Tuesday" });
            var updated = await user.Send(Get, $"/companies/{company}/pickupRoutes/{route}");
            Assert.Equal(("Tuesday", company), (updated.Get("name"), updated.Get("companyId")));
            // Because the company id is new, the list holds only this route.
            Assert.Equal(new[] { route }, (await user.Send(Get, $"/companies/{company}/pickupRoutes")).EnumerateArray().Select(x => x.Get("id")));
        }

        [Fact]
        public async Task OrdersAreAddedLastReorderedAndRemoved()
        {
            var (userId, user) = await app.NewUser();
            // Every run uses company c1, so other routes may share it; all reads go through this
            // route's id.
            var route = (await user.Send(Post, "/companies/c1/pickupRoutes", new { name = "Friday" })).Get("id");
            var orders = new List<string>();
            foreach (var address in new[] { "A", "B", "C" })
            {
                orders.Add((await user.Send(Post, "/orders", new { address })).Get("id"));
                await user.Send(Post, $"/companies/c1/pickupRoutes/{route}/orders", new { orderId = orders.Last() });
            }
            // Removing B and adding it again puts it at the end, so the route reads A, C, B rather
            // than B returning to its old place.
            await user.Send(Delete, $"/companies/c1/pickupRoutes/{route}/orders/{orders[1]}");
            await user.Send(Post, $"/companies/c1/pickupRoutes/{route}/orders", new { orderId = orders[1] });
            Assert.Equal("ACB", string.Concat((await user.Send(Get, $"/orders/byPickupRoute/{route}")).EnumerateArray().Select(o => o.Get("address"))));
            // Order B was created, added, removed and added again, and must have exactly three log
            // entries, all by this user.
            Assert.Equal(new[] { userId, userId, userId }, await app.LogWriters(orders[1]));
            // The PATCH gives C position 0 and A position 1 and sends nothing for B, after which
            // the route must read C, A, B.
            await user.Send(Patch, "/orders/orderInRoute", new[] { new { id = orders[2], orderInRoute = 0 }, new { id = orders[0], orderInRoute = 1 } });
            Assert.Equal("CAB", string.Concat((await user.Send(Get, $"/orders/byPickupRoute/{route}")).EnumerateArray().Select(o => o.Get("address"))));
        }
    }
}
