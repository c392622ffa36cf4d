/*
 * AutoMapper profile that maps orders and company memberships to their detail types.
 * ServiceModelAutoMapper sets the name fields after mapping.
 */
using AutoMapper;
using Valsadex.Domain.Models;
using Valsadex.Domain.Models.DTO;
using Valsadex.Services.Models;

namespace Valsadex.Services.Util.ObjectMapping
{
    public class AutoMapperCreator : Profile
    {
        public AutoMapperCreator()
        {
            CreateMap<PickupOrder, PickupOrderDetail>();
            CreateMap<CompanyUser, CompanyUserDetail>();
        }
    }
}
