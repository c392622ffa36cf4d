/*
 * AutoMapper maps for UserInfoResponseModel. A User fills the identity fields, then a CompanyUser
 * adds the rights flags. The CompanyUser's Id is ignored so that the user's Id is kept.
 */
using AutoMapper;
using Valsadex.Domain.Models;
using TaltaVel.Models.ResponseModels;

namespace TaltaVel.Util.ModelMapping
{
    public class RESTModelProfile : Profile
    {
        public RESTModelProfile()
        {
            CreateMap<User, UserInfoResponseModel>();
            CreateMap<CompanyUser, UserInfoResponseModel>().ForMember(x => x.Id, o => o.Ignore());
        }
    }
}
