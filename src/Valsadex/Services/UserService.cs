/*
 * Registers, reads and edits users, and derives a user's overall rights from their company
 * memberships. Passwords are stored only as the IEncryptor output. Here, super user status changes
 * only through UpdateSuperUserPrivilege.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Services.Util.Encryption;

namespace Valsadex.Services
{
    public class UserService(IUserRepository userRepository, ICompanyUserRepository companyUserRepository, IEncryptor encryptor)
    {
        public async Task<User> RegisterUser(User user)
        {
            // The returned user carries the hash, not the plain password, and any IsSuperUser
            // value in the input is ignored.
            user.Password = encryptor.Encrypt(user.Password);
            user.IsSuperUser = false;
            await userRepository.Add(user);
            return user;
        }

        public Task<List<User>> GetAllUsers()
        {
            return userRepository.GetAll();
        }

        public Task<User> GetUserById(string userId)
        {
            return userRepository.GetById(userId);
        }

        // The rights of all the user's company memberships together.
        public async Task<CompanyUser> GetOverallUserRights(string userId)
        {
            var companyUsers = await GetCompanyUsersByUserId(userId);
            // A right held in any membership counts, so admin in one company and pickup user in
            // another gives both. No memberships gives both false, and CompanyId stays unset.
            return new CompanyUser
            {
                UserId = userId,
                IsAdmin = companyUsers.Any(x => x.IsAdmin),
                IsPickupUser = companyUsers.Any(x => x.IsPickupUser)
            };
        }

        public async Task<bool> UpdateSuperUserPrivilege(string userId, bool isSuperUser)
        {
            var user = await userRepository.GetById(userId);
            user.IsSuperUser = isSuperUser;
            await userRepository.Update(user);
            return user.IsSuperUser;
        }

        public async Task<User> UpdateUser(User user)
        {
            // Only name, email and mobile number are copied, so the password hash and IsSuperUser
            // stay as stored.
            var stored = await userRepository.GetById(user.Id);
            stored.Name = user.Name;
            stored.Email = user.Email;
            stored.MobileNumber = user.MobileNumber;
            await userRepository.Update(stored);
            return stored;
        }

        public Task<List<CompanyUser>> GetCompanyUsersByUserId(string userId)
        {
            return companyUserRepository.Find(x => x.UserId == userId);
        }
    }
}
