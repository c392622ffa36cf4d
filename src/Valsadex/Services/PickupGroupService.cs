/*
 * Stores pickup groups, keeps them in their Order sequence and finds the groups offered for a post
 * number. UpdateGroupOrder rewrites Order and GetAllPickupGroup sorts by it;
 * GetPickupGroupsByPostalNumber reuses that sorted read.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Services
{
    public class PickupGroupService(IPickupGroupRepository pickupGroupRepository, ICompanyPostNumberRepository companyPostNumberRepository, ICompanyPickupGroupRepository companyPickupGroupRepository)
    {
        public async Task<PickupGroup> AddNewPickupGroup(PickupGroup pickupGroup)
        {
            await pickupGroupRepository.Add(pickupGroup);
            return pickupGroup;
        }

        public async Task<List<PickupGroup>> GetAllPickupGroup()
        {
            // Sorted by Order, ascending; groups with equal Order keep repository order.
            return (await pickupGroupRepository.GetAll()).OrderBy(x => x.Order).ToList();
        }

        // Each group's Order becomes its place in the list.
        public async Task UpdateGroupOrder(List<PickupGroup> pickupGroups)
        {
            // Only each Id is read from the list. For example, [B, A] saves B as 0 and A as 1.
            // Groups left out of the list keep their old Order and may tie with these.
            for (int i = 0; i < pickupGroups.Count; i++)
            {
                var group = await pickupGroupRepository.GetById(pickupGroups[i].Id);
                group.Order = i;
                await pickupGroupRepository.Update(group);
            }
        }

        public Task<PickupGroup> GetPickupGroupById(string id)
        {
            return pickupGroupRepository.GetById(id);
        }

        public Task UpdatePickupGroup(PickupGroup pickupGroup)
        {
            return pickupGroupRepository.Update(pickupGroup);
        }

        public Task DeletePickupGroupById(string id)
        {
            return pickupGroupRepository.Delete(id);
        }

        // The groups of the companies that serve the post number.
        public async Task<List<PickupGroup>> GetPickupGroupsByPostalNumber(string postNumber)
        {
            // Maps the post number to company ids, then the company ids to group ids, then filters
            // the sorted group list. A group linked from two companies appears once, and no
            // matching company gives an empty list.
            var companyIds = (await companyPostNumberRepository.Find(x => x.PostNumber == postNumber)).Select(x => x.CompanyId).ToList();
            var groupIds = (await companyPickupGroupRepository.Find(x => companyIds.Contains(x.CompanyId))).Select(x => x.PickupGroupId).ToList();
            return (await GetAllPickupGroup()).Where(x => groupIds.Contains(x.Id)).ToList();
        }
    }
}
