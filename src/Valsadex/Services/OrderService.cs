/*
 * Runs the pickup order lifecycle and the data attached to orders: images, pickup images, issue
 * messages, route positions and the order log. An order is added as Created and moved to Ordered
 * by CompleteOrderCreation, which emails super users; it is then given a company and later
 * statuses. Ordered orders with no company form the super user's unhandled list, and PickedUp
 * separates a company's unhandled orders from its handled ones. Company, status and creation
 * changes are saved first and then logged through AddLog. Every read that returns orders goes
 * through GetDetails, which adds the company and group names.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;
using Valsadex.Services.Interfaces;
using Valsadex.Services.Models;
using Valsadex.Services.Util.SMS;

namespace Valsadex.Services
{
    public class OrderService(IOrdersRepository orderRepository, ICompanyRepository companyRepository, IPickupGroupRepository pickupGroupRepository,
        IOrderImageRepository orderImageRepository, IPickupImageRepository pickupImageRepository, IOrderIssueMessageRepository issueMessageRepository,
        IOrderLogRepository orderLogRepository, ICompanySmsSettingRepository companySmsSettingRepository, IUserRepository userRepository,
        EmailService emailService, SMSService smsService, CustomerMessageDescriptionConfig customerMessages, IServiceModelMapper modelMapper)
    {
        public async Task<List<PickupOrderDetail>> GetAllOrders()
        {
            return await GetDetails(await orderRepository.GetAll());
        }

        /// <summary>
        /// Orders still Created, or with any status other than Ordered, are left out even when no
        /// company is set.
        /// </summary>
        public async Task<List<PickupOrderDetail>> GetAllUnhandledBySuperUser()
        {
            return await GetDetails(await orderRepository.Find(x => x.Status == PickupStatus.Ordered && x.CompanyId == null));
        }

        /// <summary>
        /// Any order with a company counts as handled here, whatever its status, including orders
        /// not yet picked up.
        /// </summary>
        public async Task<List<PickupOrderDetail>> GetAllHandledBySuperUser()
        {
            return await GetDetails(await orderRepository.Find(x => x.CompanyId != null));
        }

        /// <summary>
        /// The caller's UserId, Created and Status are overwritten, and the same instance is
        /// returned after the add.
        /// </summary>
        public async Task<PickupOrder> AddNewPickupOrder(PickupOrder order, string userId)
        {
            order.UserId = userId;
            order.Created = DateTime.UtcNow;
            order.Status = PickupStatus.Created;
            await orderRepository.Add(order);
            return order;
        }

        public Task Update(PickupOrder order)
        {
            return orderRepository.Update(order);
        }

        public Task DeleteById(string id)
        {
            return orderRepository.Delete(id);
        }

        public async Task<PickupOrderDetail> GetOrderById(string orderId)
        {
            var order = await orderRepository.GetById(orderId);
            // Returns null for an unknown id. Otherwise the single order goes through GetDetails,
            // so names are added the same way as for lists, and the one result is taken.
            return order == null ? null : (await GetDetails(new List<PickupOrder> { order }))[0];
        }

        public async Task SetDefaultImage(string orderId, string imageId)
        {
            // Only DefaultImageId changes on the stored copy; every other field is saved back as
            // it was read.
            var order = await orderRepository.GetById(orderId);
            order.DefaultImageId = imageId;
            await orderRepository.Update(order);
        }

        public async Task UpdateCompanyId(string orderId, string companyId, string userId)
        {
            var order = await orderRepository.GetById(orderId);
            // The log entry follows the saved update and names the new company id, for example
            // "Assigned to company c42".
            order.CompanyId = companyId;
            await orderRepository.Update(order);
            await AddLog(orderId, userId, $"Assigned to company {companyId}");
        }

        public Task<List<OrderImage>> GetAllOrderImagesByOrderId(string orderId)
        {
            return orderImageRepository.Find(x => x.OrderId == orderId);
        }

        public async Task<OrderImage> AddNewOrderImage(OrderImage image, string orderId)
        {
            image.OrderId = orderId;
            await orderImageRepository.Add(image);
            return image;
        }

        // Texts the customer when the SMS settings hold a text for the new status.
        public async Task<PickupStatus> UpdatePickupStatus(string orderId, PickupStatus status, string userId)
        {
            // The status is saved and logged before the text is sent. If the SMS send throws, the
            // new status stays stored and logged, and the exception reaches the caller.
            var order = await orderRepository.GetById(orderId);
            order.Status = status;
            await orderRepository.Update(order);
            await AddLog(orderId, userId, $"Status set to {status}");
            // The key is the enum member name from ToString, so PickedUp looks up "PickedUp". A
            // status with no entry sends nothing.
            if (customerMessages.TryGetValue(status.ToString(), out var message))
                await SendCustomerSMS(order, message);
            return order.Status;
        }

        public Task<OrderImage> GetById(string imageId)
        {
            return orderImageRepository.GetById(imageId);
        }

        public Task<List<OrderImage>> GetAllOrderImages()
        {
            return orderImageRepository.GetAll();
        }

        public async Task<List<PickupOrderDetail>> GetAllByRouteId(string routeId)
        {
            // The repository filters the orders, and they are then sorted in memory by
            // OrderInRoute, ascending. The stable sort keeps repository order for equal positions,
            // and GetDetails preserves the sorted order.
            return await GetDetails((await orderRepository.Find(x => x.PickupRouteId == routeId)).OrderBy(x => x.OrderInRoute).ToList());
        }

        public async Task<List<PickupOrderDetail>> GetAllUnhandledForCompany(string companyId)
        {
            // Every status except PickedUp counts as unhandled for the company.
            return await GetDetails(await orderRepository.Find(x => x.CompanyId == companyId && x.Status != PickupStatus.PickedUp));
        }

        public async Task<List<PickupOrderDetail>> GetAllHandledForCompany(string companyId)
        {
            return await GetDetails(await orderRepository.Find(x => x.CompanyId == companyId && x.Status == PickupStatus.PickedUp));
        }

        public async Task<PickupImage> AddNewPickupImage(PickupImage image, string orderId, string userId)
        {
            image.OrderId = orderId;
            image.UserId = userId;
            await pickupImageRepository.Add(image);
            return image;
        }

        public async Task<OrderIssueMessage> ReportIssue(OrderIssueMessage issueMessage)
        {
            // Created is stamped here in UTC, and GetLastIssueMessage sorts by it.
            issueMessage.Created = DateTime.UtcNow;
            await issueMessageRepository.Add(issueMessage);
            return issueMessage;
        }

        public Task<List<OrderIssueMessage>> GetIssuesByOrderId(string orderId)
        {
            return issueMessageRepository.Find(x => x.OrderId == orderId);
        }

        public Task<OrderIssueMessage> GetIssueById(string issueId)
        {
            return issueMessageRepository.GetById(issueId);
        }

        public async Task<OrderIssueMessage> GetLastIssueMessage(string orderId)
        {
            // Returns the newest issue by Created, or null when the order has no issues.
            return (await GetIssuesByOrderId(orderId)).OrderByDescending(x => x.Created).FirstOrDefault();
        }

        public async Task UpdateOrderInRoute(List<PickupOrder> orders)
        {
            // Only OrderInRoute is taken from each given order. Each stored order is read and
            // saved on its own, so a failure midway leaves the earlier ones already updated. No
            // log entry is written.
            foreach (var order in orders)
            {
                var stored = await orderRepository.GetById(order.Id);
                stored.OrderInRoute = order.OrderInRoute;
                await orderRepository.Update(stored);
            }
        }

        // Marks the order Ordered and emails every super user about it.
        public async Task CompleteOrderCreation(string orderId, string userId)
        {
            var order = await orderRepository.GetById(orderId);
            order.Status = PickupStatus.Ordered;
            await orderRepository.Update(order);
            await AddLog(orderId, userId, "Order created");
            // Emails go out one at a time after the status is saved and logged. With no super
            // users, no email is sent. A failed send stops the remaining emails, while the Ordered
            // status stays.
            foreach (var superUser in await userRepository.Find(x => x.IsSuperUser))
                await emailService.SendEmail(superUser.Email, superUser.Name, "New pickup order", $"A new pickup order {orderId} at {order.Address} is waiting for a company.");
        }

        public async Task SendSMSToCustomer(string orderId, string message)
        {
            // The text is the caller's own, not a status text from customerMessages.
            await SendCustomerSMS(await orderRepository.GetById(orderId), message);
        }

        // Sent in the name of the order's company where it has an SMS setting.
        private async Task SendCustomerSMS(PickupOrder order, string message)
        {
            // When the company has several settings, the first one returned is used. With none,
            // the sender is null and SMSService falls back to its default sender.
            var setting = (await companySmsSettingRepository.Find(x => x.CompanyId == order.CompanyId)).FirstOrDefault();
            await smsService.SendSMS(order.MobileNumber, message, setting?.SenderName);
        }

        private Task AddLog(string orderId, string userId, string message)
        {
            return orderLogRepository.Add(new OrderLog { OrderId = orderId, UserId = userId, Message = message, Created = DateTime.UtcNow });
        }

        private async Task<List<PickupOrderDetail>> GetDetails(List<PickupOrder> orders)
        {
            // Both tables are read in full once per call and matched in memory. Three orders cost
            // two reads and three mapper calls, and an empty list still costs the two reads.
            var companies = await companyRepository.GetAll();
            var groups = await pickupGroupRepository.GetAll();
            // An order with no matching company or group passes null, which leaves that name null.
            // The result has one item per input order, in input order.
            return orders.Select(o => modelMapper.GetPickupOrderDetail(o, companies.FirstOrDefault(c => c.Id == o.CompanyId), groups.FirstOrDefault(g => g.Id == o.PickupGroupId))).ToList();
        }
    }
}
