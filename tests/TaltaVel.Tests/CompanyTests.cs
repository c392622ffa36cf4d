/*
 * Tests company administration through the API with a super user and a plain user. It covers
 * renaming, membership with admin or pickup rights, post numbers, pickup group links, SMS
 * settings, and matching companies to an order. The match test uses a random post number and a
 * GUID group, so data from other tests in the shared app cannot match.
 */
namespace TaltaVel.Tests
{
    [Collection("app")]
    public class CompanyTests(TestApp app)
    {
        [Fact]
        public async Task CompaniesAreMadeAndMembersGetAndLoseRights()
        {
            var (_, super) = await app.NewUser(superUser: true);
            var (userId, user) = await app.NewUser();
            var company = (await super.Send(Post, "/companies", new { name = "Old" })).Get("id");
            var url = "/companies/" + company;
            // The company is renamed through PUT, and a plain user can then read the new name.
            await super.Send(Put, "/companies", new { id = company, name = "Members AS" });
            Assert.Equal("Members AS", (await user.Send(Get, url)).Get("name"));
            Assert.Contains(company, (await super.Send(Get, "/companies")).ToString());
            // Writes to SMS settings are refused to a plain user with 403.
            foreach (var method in new[] { Post, Put })
                Assert.Equal(403, await user.Status(method, url + "/smssettings", new { companyId = company }));
            // The user appears among non-members before joining and not after, and the add answers
            // with the member's user name.
            Assert.Contains(userId, (await super.Send(Get, $"{url}/users/notInCompany")).ToString());
            Assert.Equal("Tester", (await super.Send(Post, $"{url}/users", new { userId })).Get("userName"));
            Assert.Contains("Tester", (await super.Send(Get, $"{url}/users")).ToString());
            Assert.DoesNotContain(userId, (await super.Send(Get, $"{url}/users/notInCompany")).ToString());

            // Each grant returns its new value. Pickup rights are given and then taken away, which
            // leaves the user admin only, as the rights, byAdmin and byPickup reads expect.
            Assert.Equal("True", (await super.Send(Post, $"{url}/adminRights", new { userId, hasRights = true })).Get("hasRights"));
            await super.Send(Post, $"{url}/pickupUserRights", new { userId, hasRights = true });
            Assert.Equal("False", (await super.Send(Post, $"{url}/pickupUserRights", new { userId, hasRights = false })).Get("hasRights"));
            var rights = await user.Send(Get, $"{url}/rights");
            Assert.Equal(("True", "False"), (rights.Get("isAdmin"), rights.Get("isPickupUser")));
            Assert.Single((await user.Send(Get, $"/companies/byAdmin/{userId}")).EnumerateArray());
            Assert.Empty((await user.Send(Get, $"/companies/byPickup/{userId}")).EnumerateArray());

            // Removing a member reports deleted True the first time and False once the membership
            // is already gone.
            Assert.Equal("True", (await super.Send(Delete, $"{url}/users/{userId}")).Get("deleted"));
            Assert.Equal("False", (await super.Send(Delete, $"{url}/users/{userId}")).Get("deleted"));
        }

        [Fact]
        public async Task PostNumbersGroupsAndSmsSettingsBelongToTheCompany()
        {
            var (_, super) = await app.NewUser(superUser: true);
            var company = (await super.Send(Post, "/companies", new { name = "Area AS" })).Get("id");
            var url = "/companies/" + company;
            // Two post numbers are added in one call, and each is given the company's id.
            var added = await super.Send(Post, url + "/companypostnumber", new[] { new { postNumber = "0150" }, new { postNumber = "0250" } });
            Assert.Equal(company, added[1].Get("companyId"));
            // The post number count answers a bare number, while the group count answers an object
            // with a count field.
            Assert.Equal("2", (await super.Send(Get, $"{url}/companypostnumber/count")).ToString());
            // Deleting the same post number twice gives True and then False, which leaves only
            // 0250.
            Assert.Equal("True", (await super.Send(Delete, $"{url}/companypostnumber/{added[0].Get("id")}")).ToString());
            Assert.Equal("False", (await super.Send(Delete, $"{url}/companypostnumber/{added[0].Get("id")}")).ToString());
            Assert.Equal("0250", (await super.Send(Get, $"{url}/companypostnumber"))[0].Get("postNumber"));

            await super.Send(Post, $"{url}/pickupGroups", new { groupId = "g1" });
            await super.Send(Post, $"{url}/pickupGroups", new { groupId = "g2" });
            // Linking g1 and g2 and then unlinking g1 leaves one link, to g2.
            await super.Send(Delete, $"{url}/pickupGroups/g1");
            Assert.Equal("1", (await super.Send(Get, $"{url}/pickupGroups/count")).Get("count"));
            Assert.Equal("g2", (await super.Send(Get, $"{url}/pickupGroups"))[0].Get("pickupGroupId"));

            var setting = (await super.Send(Post, $"{url}/smssettings", new { senderName = "Area" })).Get("id");
            // The PUT replaces the sender name, and the read returns the new one.
            await super.Send(Put, $"{url}/smssettings", new { id = setting, companyId = company, senderName = "AreaAS" });
            Assert.Equal("AreaAS", (await super.Send(Get, $"{url}/smssettings")).Get("senderName"));
        }

        [Fact]
        public async Task OrderMatchNeedsBothPostNumberAndGroup()
        {
            var (_, super) = await app.NewUser(superUser: true);
            // Next's upper bound is exclusive, so the post number runs from 1000 to 9998. It may
            // repeat across runs, but the GUID group keeps matches to this test's companies.
            var postNumber = Random.Shared.Next(1000, 9999).ToString();
            var group = Guid.NewGuid().ToString();
            var both = (await super.Send(Post, "/companies", new { name = "Both" })).Get("id");
            var postOnly = (await super.Send(Post, "/companies", new { name = "Post only" })).Get("id");
            var groupOnly = (await super.Send(Post, "/companies", new { name = "Group only" })).Get("id");
            foreach (var company in new[] { both, postOnly })
                await super.Send(Post, $"/companies/{company}/companypostnumber", new[] { new { postNumber } });
            foreach (var company in new[] { both, groupOnly })
                await super.Send(Post, $"/companies/{company}/pickupGroups", new { groupId = group });
            // Only the company with both the post number and the group matches; a company with
            // either one alone does not.
            var match = await super.Send(Post, "/companies/byOrderMatch", new { postNumber, pickupGroupId = group });
            Assert.Equal(new[] { both }, match.EnumerateArray().Select(c => c.Get("id")));
        }
    }
}
