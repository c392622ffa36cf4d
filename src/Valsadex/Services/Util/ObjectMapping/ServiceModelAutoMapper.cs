/*
 * AutoMapper copies the entity's properties into a new detail object, which needs the maps that
 * AutoMapperCreator registers. The names are then set from the related object. A null company,
 * group or user leaves its name null instead of throwing.
 */
using AutoMapper;
using Valsadex.Domain.Models;
using Valsadex.Domain.Models.DTO;
using Valsadex.Services.Interfaces;
using Valsadex.Services.Models;

namespace Valsadex.Services.Util.ObjectMapping
{
    public class ServiceModelAutoMapper(IMapper mapper) : IServiceModelMapper
    {
        public PickupOrderDetail GetPickupOrderDetail(PickupOrder order, Company company, PickupGroup pickupGroup)
        {
            var detail = mapper.Map<PickupOrderDetail>(order);
            detail.CompanyName = company?.Name;
            detail.PickupGroupName = pickupGroup?.Name;
            return detail;
        }

        public CompanyUserDetail GetCompanyUserDetail(CompanyUser companyUser, User user)
        {
            var detail = mapper.Map<CompanyUserDetail>(companyUser);
            detail.UserName = user?.Name;
            detail.UserEmail = user?.Email;
            return detail;
        }
    }
}
