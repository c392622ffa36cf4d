using Valsadex.Domain.Models;
using TaltaVel.Models.ResponseModels;

namespace TaltaVel.Util.ModelMapping
{
    // Maps between domain models and models suited to return through REST API.
    // In some cases it will trigger fetching more database objects through services
    public interface IRESTModelMapper
    {
        /// <summary>
        /// Builds one response from the user and the rights from GetOverallUserRights.
        /// </summary>
        UserInfoResponseModel GetUserResponseModel(User user, CompanyUser companyUser);
    }
}
