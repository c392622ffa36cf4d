using AutoMapper;
using Valsadex.Domain.Models;
using TaltaVel.Models.ResponseModels;

namespace TaltaVel.Util.ModelMapping
{
    public class RESTModelAutoMapper(IMapper mapper) : IRESTModelMapper
    {
        // The user's own fields, with the rights from the company user.
        public UserInfoResponseModel GetUserResponseModel(User user, CompanyUser companyUser)
        {
            return mapper.Map(companyUser, mapper.Map<UserInfoResponseModel>(user));
        }
    }
}
