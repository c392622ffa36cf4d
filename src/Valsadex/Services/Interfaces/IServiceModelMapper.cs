/*
 * Turns an order or a company membership, plus its related company, group or user, into a detail
 * model that carries their names.
 */
using Valsadex.Domain.Models;
using Valsadex.Domain.Models.DTO;
using Valsadex.Services.Models;

namespace Valsadex.Services.Interfaces
{
    public interface IServiceModelMapper
    {
        PickupOrderDetail GetPickupOrderDetail(PickupOrder order, Company company, PickupGroup pickupGroup);
        CompanyUserDetail GetCompanyUserDetail(CompanyUser companyUser, User user);
    }
}
