/*
 * Tests for pickup groups: who may write them, how their display order is set, which groups a post
 * number yields through the companies serving it, and the loading of post numbers. Only a super
 * user may write backoffice groups, while a plain user can still read them.
 */
namespace TaltaVel.Tests
{
    [Collection("app")]
    public class PickupGroupTests(TestApp app)
    {
        [Fact]
        public async Task GroupsAreKeptInTheOrderSent()
        {
            var (_, super) = await app.NewUser(superUser: true);
            var (_, plain) = await app.NewUser();
            // A plain user gets 403 Forbidden on creating a group, yet the same user's reads below
            // succeed.
            Assert.Equal(403, await plain.Status(Post, "/backoffice/pickupGroups", new { name = "Nope" }));
            var a = (await super.Send(Post, "/backoffice/pickupGroups", new { name = "A", order = 1 })).Get("id");
            var b = (await super.Send(Post, "/backoffice/pickupGroups", new { name = "B", order = 0 })).Get("id");
            // The id goes both in the route and in the body.
            await super.Send(Put, $"/backoffice/pickupGroups/{a}", new { id = a, name = "A2", order = 1 });
            Assert.Equal("A2", (await plain.Send(Get, $"/backoffice/pickupGroups/{a}")).Get("name"));
            // The PATCH body is the wanted sequence, a then b. It overrides the order values 1 and
            // 0 the groups were created with, so the list must show a before b.
            await super.Send(Patch, "/backoffice/pickupGroups/order", new[] { new { id = a }, new { id = b } });
            var all = (await plain.Send(Get, "/backoffice/pickupGroups")).EnumerateArray().Select(g => g.Get("id")).ToList();
            Assert.True(all.IndexOf(a) < all.IndexOf(b));
            await super.Send(Delete, $"/backoffice/pickupGroups/{a}");
            Assert.DoesNotContain(a, (await plain.Send(Get, "/backoffice/pickupGroups")).ToString());
        }

        [Fact]
        public async Task GroupsByPostNumberComeFromTheCompaniesServingIt()
        {
            var (_, super) = await app.NewUser(superUser: true);
            // Next(1000, 9999) gives 1000 to 9998, so the number always has four digits. Being
            // random, it keeps other runs' companies from serving it.
            var postNumber = Random.Shared.Next(1000, 9999).ToString();
            var group = (await super.Send(Post, "/backoffice/pickupGroups", new { name = "Garden" })).Get("id");
            var company = (await super.Send(Post, "/companies", new { name = "Gardeners" })).Get("id");
            // Post numbers go as an array of objects, and the group is linked to the company in a
            // separate call. With both links in place, the lookup must return exactly this one
            // group by name.
            await super.Send(Post, $"/companies/{company}/companypostnumber", new[] { new { postNumber } });
            await super.Send(Post, $"/companies/{company}/pickupGroups", new { groupId = group });
            Assert.Equal(new[] { "Garden" }, (await super.Send(Get, $"/pickupGroups/byPostNumber/{postNumber}")).EnumerateArray().Select(g => g.Get("name")));
            // A post number no company serves yields an empty array, not an error.
            Assert.Empty((await super.Send(Get, "/pickupGroups/byPostNumber/00000")).EnumerateArray());
        }

        [Fact]
        public async Task PostNumbersAreLoadedFromTheShippedFile()
        {
            var (_, super) = await app.NewUser(superUser: true);
            // Loading twice must not duplicate entries: BERGEN still gives exactly 5003 and 5006,
            // in that order.
            await super.Send(Post, "/backoffice/postnumber/all");
            await super.Send(Post, "/backoffice/postnumber/all");
            var bergen = await super.Send(Get, "/backoffice/postnumber/BERGEN");
            Assert.Equal(new[] { "5003", "5006" }, bergen.EnumerateArray().Select(p => p.Get("postnummer")));
            // The municipality names are compared as raw JSON text, so they must be distinct,
            // upper case and sorted exactly as shown.
            Assert.Equal("[\"BERGEN\",\"OSLO\",\"STAVANGER\",\"TRONDHEIM\"]", (await super.Send(Get, "/backoffice/postnumber/kommunenavn")).GetRawText());
        }
    }
}
