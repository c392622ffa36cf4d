/*
 * Company administration over several repositories: companies, user memberships and their rights,
 * covered post numbers, pickup groups and SMS settings. Most methods are a single repository call
 * keyed by company id. A few join data from several repositories in memory: matching companies by
 * post number and group, adding user details to memberships through IServiceModelMapper, and
 * listing users outside a company. Rights changes read the membership, change one flag and write
 * the whole document back.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Domain.Models.DTO;
using Valsadex.Services.Interfaces;
using Valsadex.Services.Models;

namespace Valsadex.Services
{
    public class CompanyService(ICompanyRepository companyRepository, ICompanyUserRepository companyUserRepository, IUserRepository userRepository,
        ICompanyPostNumberRepository companyPostNumberRepository, ICompanyPickupGroupRepository companyPickupGroupRepository,
        ICompanySmsSettingRepository companySmsSettingRepository, IServiceModelMapper modelMapper)
    {
        public Task<List<Company>> GetAllCompanies()
        {
            return companyRepository.GetAll();
        }

        // The companies that serve both the post number and the pickup group.
        public async Task<List<Company>> GetAllByMatchCriteria(CompanyMatchCriteria criteria)
        {
            // Example: post number rows name companies A and B, and group rows name B and C.
            // Intersect keeps only B, so only B is loaded. Intersect also removes duplicate ids,
            // and with no overlap the final query returns an empty list.
            var byPostNumber = (await companyPostNumberRepository.Find(x => x.PostNumber == criteria.PostNumber)).Select(x => x.CompanyId);
            var byGroup = (await companyPickupGroupRepository.Find(x => x.PickupGroupId == criteria.PickupGroupId)).Select(x => x.CompanyId);
            var companyIds = byPostNumber.Intersect(byGroup).ToList();
            return await companyRepository.Find(x => companyIds.Contains(x.Id));
        }

        public Task<List<CompanyUser>> GetCompanyUsersByAdminUser(string userId)
        {
            // Only memberships where this user has the admin flag; a user in several companies
            // gets one row per company.
            return companyUserRepository.Find(x => x.UserId == userId && x.IsAdmin);
        }

        public Task<List<CompanyUser>> GetCompanyUsersByPickupUser(string userId)
        {
            // Only memberships where this user has the pickup-user flag; one row per company.
            return companyUserRepository.Find(x => x.UserId == userId && x.IsPickupUser);
        }

        public async Task<Company> AddNewCompany(Company company)
        {
            await companyRepository.Add(company);
            // The same instance is returned after the insert, so any Id set during Add is visible
            // to the caller.
            return company;
        }

        public Task UpdateCompany(Company company)
        {
            return companyRepository.Update(company);
        }

        public Task<Company> GetById(string companyId)
        {
            return companyRepository.GetById(companyId);
        }

        public async Task<CompanyUserDetail> AddUserToCompany(CompanyUser companyUser)
        {
            // The membership is inserted before the user is loaded. An unknown UserId still stores
            // the membership, and null is then passed to the mapper as the user.
            await companyUserRepository.Add(companyUser);
            return modelMapper.GetCompanyUserDetail(companyUser, await userRepository.GetById(companyUser.UserId));
        }

        public async Task<List<CompanyUserDetail>> GetCompanyUsers(string companyId)
        {
            // Every user is loaded once and matched in memory, so each membership needs no extra
            // query. A membership whose user no longer exists is mapped with null.
            var users = await userRepository.GetAll();
            return (await companyUserRepository.Find(x => x.CompanyId == companyId))
                .Select(x => modelMapper.GetCompanyUserDetail(x, users.FirstOrDefault(u => u.Id == x.UserId)))
                .ToList();
        }

        public async Task<List<User>> GetUsersNotInCompany(string companyId)
        {
            // Users are filtered by the ids of current members, so a company with no members
            // returns every user.
            var memberIds = (await companyUserRepository.Find(x => x.CompanyId == companyId)).Select(x => x.UserId).ToList();
            return await userRepository.Find(x => !memberIds.Contains(x.Id));
        }

        public async Task<CompanyUser> GetCompanyUserRights(string companyId, string userId)
        {
            // Null when the user has no membership in the company; if more than one row matches,
            // the first is used.
            return (await companyUserRepository.Find(x => x.CompanyId == companyId && x.UserId == userId)).FirstOrDefault();
        }

        public async Task<List<CompanyPostNumber>> AddCompanyPostNumber(string companyId, List<CompanyPostNumber> companyPostNumbers)
        {
            // Overwrites CompanyId on every item, so a company id sent by the caller is replaced.
            // The passed list itself is changed and returned.
            companyPostNumbers.ForEach(x => x.CompanyId = companyId);
            await companyPostNumberRepository.Add(companyPostNumbers);
            return companyPostNumbers;
        }

        public Task<List<CompanyPostNumber>> GetCompanyPostNumbersByCompanyId(string companyId)
        {
            return companyPostNumberRepository.Find(x => x.CompanyId == companyId);
        }

        public Task<long> GetCompanyPostNumbersCountByCompanyId(string companyId)
        {
            // Counted in the database without loading the rows.
            return companyPostNumberRepository.Count(x => x.CompanyId == companyId);
        }

        public Task<bool> DeleteCompanyPostNumberByID(string companyPostNumberId)
        {
            // Deletes by the link row's own id, not by post number; true only if that row existed.
            return companyPostNumberRepository.Delete(companyPostNumberId);
        }

        public async Task<bool> ChangeAdminRights(string companyId, string userId, bool hasRights)
        {
            // GetCompanyUserRights returns null for a non-member, so the next line throws
            // NullReferenceException and nothing is written.
            var companyUser = await GetCompanyUserRights(companyId, userId);
            companyUser.IsAdmin = hasRights;
            await companyUserRepository.Update(companyUser);
            // Returns the flag as written, which equals hasRights.
            return companyUser.IsAdmin;
        }

        public async Task<bool> ChangePickupUserRights(string companyId, string userId, bool hasRights)
        {
            // The same null case as ChangeAdminRights applies: a non-member throws before any
            // write.
            var companyUser = await GetCompanyUserRights(companyId, userId);
            companyUser.IsPickupUser = hasRights;
            await companyUserRepository.Update(companyUser);
            return companyUser.IsPickupUser;
        }

        public Task<List<CompanyPickupGroup>> GetCompanyPickupGroups(string companyId)
        {
            return companyPickupGroupRepository.Find(x => x.CompanyId == companyId);
        }

        public Task<long> GetGroupCount(string companyId)
        {
            return companyPickupGroupRepository.Count(x => x.CompanyId == companyId);
        }

        public async Task<CompanyPickupGroup> AddGroupToCompany(string companyId, string groupId)
        {
            // Each call inserts a new link row, even for a pair that is already linked.
            var group = new CompanyPickupGroup { CompanyId = companyId, PickupGroupId = groupId };
            await companyPickupGroupRepository.Add(group);
            return group;
        }

        public Task RemovePickupGroupFromCompany(string companyId, string groupId)
        {
            // Removes every link row for the pair, including duplicates; the deleted count is not
            // returned.
            return companyPickupGroupRepository.Delete(x => x.CompanyId == companyId && x.PickupGroupId == groupId);
        }

        public async Task<bool> RemoveUserFromCompany(string companyId, string userId)
        {
            // True when at least one membership row was removed.
            return await companyUserRepository.Delete(x => x.CompanyId == companyId && x.UserId == userId) > 0;
        }

        public async Task<CompanySmsSetting> GetCompanySmsSettings(string companyId)
        {
            // The first setting found for the company, or null when it has none.
            return (await companySmsSettingRepository.Find(x => x.CompanyId == companyId)).FirstOrDefault();
        }

        public async Task<CompanySmsSetting> AddCompanySmsSettings(CompanySmsSetting companySmsSetting)
        {
            await companySmsSettingRepository.Add(companySmsSetting);
            return companySmsSetting;
        }

        public async Task<CompanySmsSetting> UpdateCompanySmsSettings(CompanySmsSetting companySmsSetting)
        {
            // Update replaces the document with the same Id, so the setting must carry its stored
            // Id; with an unknown Id nothing changes, yet the object is still returned.
            await companySmsSettingRepository.Update(companySmsSetting);
            return companySmsSetting;
        }
    }
}
