/*
 * Tests the cars API as one signed-in user: adding single and listed cars, filtering by colour,
 * updating, deleting, refusing anonymous calls, and emailing a greeting.
 */
namespace TaltaVel.Tests
{
    [Collection("app")]
    public class CarTests(TestApp app)
    {
        [Fact]
        public async Task CarsAreAddedListedByColourUpdatedAndDeleted()
        {
            var (_, user) = await app.NewUser();
            // A fresh GUID as the colour keeps other tests' cars out of the filter.
            var color = Guid.NewGuid().ToString();
            var van = (await user.Send(Post, "/cars", new { name = "Van", color })).Get("id");
            await user.Send(Post, "/cars/list", new[] { new { name = "Truck", color }, new { name = "Bus", color = "other" } });
            // Each of the four methods on the same URL answers 401 without a user.
            foreach (var method in new[] { Get, Post, Put, Delete })
                Assert.Equal(401, await app.Client().Status(method, $"/cars?color={color}"));
            // Only the two cars with this colour come back, Van before Truck, because Bus has
            // another colour.
            Assert.Equal(new[] { "Van", "Truck" }, (await user.Send(Get, $"/cars?color={color}")).EnumerateArray().Select(c => c.Get("name")));
            await user.Send(Put, "/cars", new { id = van, name = "Big van", color });
            Assert.Equal("Big van", (await user.Send(Get, $"/cars/{van}")).Get("name"));
            await user.Send(Delete, $"/cars?id={van}");
            // After the van is deleted, only the truck is left.
            Assert.Single((await user.Send(Get, $"/cars?color={color}")).EnumerateArray());
        }

        [Fact]
        public async Task GreetingIsEmailed()
        {
            await app.Client().Send(Post, "/cars/sendemail/Bob/bob@example.com");
            // The greeting text is expected in the printed output for the address given in the
            // path.
            Assert.Contains("Hello Bob", app.Printed("to bob@example.com", 5000));
        }
    }
}
