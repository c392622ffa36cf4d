/*
 * Integration tests that drive the order endpoints over HTTP with clients from the shared TestApp,
 * each test registering its own fresh users. Responses are JSON elements whose properties are
 * compared as strings, so statuses read as "0", "1" or "2". The longest test follows one order
 * from creation and completion, through assignment to a company and two pickup status changes, to
 * an SMS. Along the way it checks the order lists each step moves the order between, the lines
 * printed by the helper processes, and the order log.
 */
namespace TaltaVel.Tests
{
    [Collection("app")]
    public class OrderTests(TestApp app)
    {
        [Fact]
        public async Task OrderIsCreatedWithDetailsUpdatedAndDeleted()
        {
            var (_, super) = await app.NewUser(superUser: true);
            var (userId, customer) = await app.NewUser();
            var group = (await super.Send(Post, "/backoffice/pickupGroups", new { name = "Sofas" })).Get("id");
            // The body asks for status 2, but the next line expects "0", and userId must match the
            // registered user. The server must therefore ignore a client-sent status on creation.
            var order = await customer.Send(Post, "/orders", new { address = "Storgata 1", pickupGroupId = group, status = 2 });
            Assert.Equal((userId, "0"), (order.Get("userId"), order.Get("status")));
            var id = order.Get("id");
            // The update carries the id in the body, not the route. The detail read afterwards
            // must resolve pickupGroupId to the group's name.
            await customer.Send(Put, "/orders", new { id, address = "Storgata 2", pickupGroupId = group });
            var detail = await customer.Send(Get, $"/orders/{id}");
            Assert.Equal(("Storgata 2", "Sofas"), (detail.Get("address"), detail.Get("pickupGroupName")));
            await customer.Send(Delete, $"/orders?id={id}");
            // After deletion the detail route must answer 204 No Content rather than 404.
            Assert.Equal(204, await customer.Status(Get, $"/orders/{id}"));
        }

        [Fact]
        public async Task ImagesAreAddedAndOneIsTheDefault()
        {
            var (_, customer) = await app.NewUser();
            var order = (await customer.Send(Post, "/orders", new { address = "Torget 3" })).Get("id");
            var url = "/orders/" + order;
            // The image is sent as a base64 string. Its id is then checked three ways: read
            // directly, as the only image of this order, and inside the listing across the user's
            // orders.
            var image = (await customer.Send(Post, $"{url}/orderimages", new { image = "aGVsbG8=" })).Get("id");
            Assert.Equal(order, (await customer.Send(Get, $"{url}/orderimages/{image}")).Get("orderId"));
            Assert.Single((await customer.Send(Get, $"{url}/orderimages")).EnumerateArray());
            // Contains on the raw JSON text only checks that the id appears somewhere in the
            // answer.
            Assert.Contains(image, (await customer.Send(Get, "/orders/orderimages")).ToString());
            await customer.Send(Patch, $"{url}/defaultImage", new { imageId = image });
            Assert.Equal(image, (await customer.Send(Get, url)).Get("defaultImageId"));
        }

        [Fact]
        public async Task CompletedOrderIsHandledBySuperUserThenCompanyAndPickedUp()
        {
            var (superId, super) = await app.NewUser(superUser: true);
            var (userId, customer) = await app.NewUser();
            var mobile = TestApp.NewMobile();
            var order = (await customer.Send(Post, "/orders", new { address = "Bryggen 4", mobileNumber = mobile })).Get("id");
            var url = "/orders/" + order;
            // Before completeOrderCreation the order must be absent from the unhandled list.
            // Completing moves its status from 0 to 1 and makes it appear there.
            Assert.DoesNotContain(order, (await super.Send(Get, "/orders/unhandled")).ToString());
            await customer.Send(Post, $"{url}/completeOrderCreation");
            Assert.Equal("1", (await customer.Send(Get, url)).Get("status"));
            // Printed polls for up to 5000 ms for a helper-process line starting with the notice
            // subject and this order's id.
            Assert.NotNull(app.Printed($"New pickup order | A new pickup order {order}", 5000));
            Assert.Contains(order, (await super.Send(Get, "/orders/unhandled")).ToString());
            Assert.Contains(order, (await super.Send(Get, "/orders")).ToString());

            var company = (await super.Send(Post, "/companies", new { name = "Pickers" })).Get("id");
            // Assigning a company by PATCH moves the order from unhandled to handled, where
            // companyName is filled in. It also puts the order in the company's own unhandled
            // list.
            await super.Send(Patch, $"{url}/company", new { companyId = company });
            Assert.DoesNotContain(order, (await super.Send(Get, "/orders/unhandled")).ToString());
            Assert.Equal("Pickers", (await super.Send(Get, "/orders/handled")).EnumerateArray().Single(o => o.Get("id") == order).Get("companyName"));
            Assert.Contains(order, (await super.Send(Get, $"/orders/byCompany/{company}/unhandled")).ToString());

            await super.Send(Post, $"{url}/pickupImages", new { image = "aGVsbG8=" });
            // The first status change must print no SMS to this number within 500 ms. Only after
            // the company gets an SMS sender name does status 2 send a message under that name.
            Assert.Equal("1", (await super.Send(Post, $"{url}/pickupStatus", new { status = 1 })).Get("newStatus"));
            Assert.Null(app.Printed($"to {mobile}", 500));
            await super.Send(Post, $"/companies/{company}/smssettings", new { senderName = "Pickers" });
            Assert.Equal("2", (await super.Send(Post, $"{url}/pickupStatus", new { status = 2 })).Get("newStatus"));
            Assert.Equal($"SMS from Pickers to {mobile}: Your order has been picked up.", app.Printed($"to {mobile}", 5000));
            // Status 2 also moves the order from the company's unhandled list to its handled list.
            Assert.Empty((await super.Send(Get, $"/orders/byCompany/{company}/unhandled")).EnumerateArray());
            Assert.Contains(order, (await super.Send(Get, $"/orders/byCompany/{company}/handled")).ToString());

            // Exactly one log entry by the customer and then three by the super user are expected,
            // compared in the order the repository returns them.
            Assert.Equal(new[] { userId, superId, superId, superId }, await app.LogWriters(order));
        }

        [Fact]
        public async Task IssuesAreReportedAndTheLatestFound()
        {
            var (userId, customer) = await app.NewUser();
            var order = (await customer.Send(Post, "/orders", new { address = "Torget 5" })).Get("id");
            var url = "/orders/" + order;
            var first = await customer.Send(Post, $"{url}/reportIssue", new { message = "Locked" });
            Assert.Equal((userId, order), (first.Get("senderId"), first.Get("orderId")));
            // The 20 ms pause spaces the two reports in time before issues/latest is expected to
            // return the second one.
            await Task.Delay(20);
            await customer.Send(Post, $"{url}/reportIssue", new { message = "Still locked" });
            Assert.Equal(2, (await customer.Send(Get, $"{url}/issues")).GetArrayLength());
            Assert.Equal("Locked", (await customer.Send(Get, $"{url}/issues/{first.Get("id")}")).Get("message"));
            Assert.Equal("Still locked", (await customer.Send(Get, $"{url}/issues/latest")).Get("message"));
        }

        [Fact]
        public async Task CustomerIsTextedWithTheDefaultSender()
        {
            var (_, customer) = await app.NewUser();
            var mobile = TestApp.NewMobile();
            var order = (await customer.Send(Post, "/orders", new { address = "Torget 6", mobileNumber = mobile })).Get("id");
            // The company has no SMS settings here, so the printed line must show the sender name
            // TaltaVel.
            await customer.Send(Post, $"/orders/{order}/sendSMSToCustomer", new { message = "On our way" });
            Assert.Equal($"SMS from TaltaVel to {mobile}: On our way", app.Printed($"to {mobile}", 5000));
        }
    }
}
