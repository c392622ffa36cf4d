/*
 * Provides the HTTP API for pickup orders and the data attached to them: order and pickup images,
 * status changes, issue messages, route placement, company assignment and SMS to the customer. The
 * class-level [Authorize] requires a signed-in caller for every action. The three system-wide
 * order listings and company reassignment also carry [AuthorizeSuperUser]. Each action passes
 * route values and bound bodies to the injected OrderService. Wherever the service is given an
 * acting user, that id comes from the injected LoggedInUser rather than from the request.
 */
using Valsadex.Services.Models;
using Valsadex.Domain.Models;
using Microsoft.ApplicationInsights;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Services;
using TaltaVel.Middleware;
using TaltaVel.Models;
using TaltaVel.Models.RequestModels;

namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    [Authorize]
    public class OrdersController : ControllerBase
    {
        private OrderService orderService;
        /// <summary>
        /// Holds the caller's identity. Its UserId goes to the service for order creation, company
        /// reassignment, status changes, pickup images, issue reports and completing order
        /// creation.
        /// </summary>
        private LoggedInUser user;
     
        public OrdersController(OrderService service, LoggedInUser user)
        {
            orderService = service;
            this.user = user;

        

        }
        [HttpGet]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllOrders()
        {
            var pickuporders = await orderService.GetAllOrders();
            return Ok(pickuporders);
        }
        /// <summary>
        /// Routing ranks the literal segment "unhandled" ahead of the {orderId} template, so GET
        /// orders/unhandled reaches this action and not GetOrderById; the same holds for "handled".
        /// </summary>
        [HttpGet("unhandled")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllUnhandledBySuperUser()
        {
            var pickuporders = await orderService.GetAllUnhandledBySuperUser();
            return Ok(pickuporders);
        }
        [HttpGet("handled")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> GetAllHandledBySuperUser()
        {
            List<PickupOrderDetail> pickuporders = await orderService.GetAllHandledBySuperUser();
            return Ok(pickuporders);
        }



  
        
      

        [HttpPost]
        public async Task<IActionResult> CreateNewPickupOrder(PickupOrder order)
        {
            
            // The creator's id comes from the signed-in user and not from the body. The response
            // is the order object the service returns.
            order = await orderService.AddNewPickupOrder(order, user.UserId);

            return Ok(order);
        }

        [HttpPut]

        public async Task<IActionResult> UpdatePickupOrder(PickupOrder order)
        {

            await orderService.Update(order);
            return Ok(order);
        }

     
        /// <summary>
        /// The route has no placeholder, so id binds from the query string, e.g. DELETE
        /// orders?id=abc.
        /// </summary>
        [HttpDelete]
        public async Task<IActionResult> DeleteById(string id)
        {
            await orderService.DeleteById(id);
            return Ok();
        }

        [Route("{orderId}")]
        [HttpGet]
        public async Task<IActionResult> GetOrderById(string orderId)
        {
            PickupOrderDetail? order = await orderService.GetOrderById(orderId);

            return Ok(order);
        }

        [Route("{orderId}/defaultImage")]
        [HttpPatch]
        public async Task<IActionResult> UpdateDefaultImage(string orderId, OrderRequestModel requestModel)
        {
            // The ImageId from the body picks which image becomes the order's default; the action
            // then answers an empty 200.
            await orderService.SetDefaultImage(orderId, requestModel.ImageId);
            return Ok();
        }

      

        [Route("{orderId}/company")]
        [HttpPatch]
        [AuthorizeSuperUser]
        public async Task<IActionResult> UpdateAssignedCompany(string orderId, CompanyIdRequestModel requestModel)
        {
            await orderService.UpdateCompanyId(orderId, requestModel.CompanyId, user.UserId);

            return Ok();
        }



        [Route("{orderId}/orderimages")]
        [HttpGet]
        public async Task<IActionResult> GetAllOrderImages(string orderId)
        {
            List<OrderImage> images = await orderService.GetAllOrderImagesByOrderId(orderId);
            return Ok(images);
        }

        [Route("{orderId}/orderimages")]
        [HttpPost]
        public async Task<IActionResult> AddNewOrderImage(string orderId, OrderImage image)
        {
            // The route's orderId is passed alongside the image so the service can attach it to
            // that order. The service's returned image replaces the posted one in the response.
            image = await orderService.AddNewOrderImage(image, orderId);

            return Ok(image);
        }


        [Route("{orderId}/pickupStatus")]
        [HttpPost]
        public async Task<IActionResult> UpdatePickupStatus(string orderId, OrderStatusRequestModel requestModel)
        {
            // Whatever status value the service returns is sent back wrapped as {"newStatus":...}.
            var newStatus = await orderService.UpdatePickupStatus(orderId, requestModel.Status, this.user.UserId);

            return Ok(new { NewStatus = newStatus });
        }


        [Route("{orderId}/orderimages/{imageId}")]
        [HttpGet]
        public async Task<IActionResult> GetOrderImageById(string orderId, string imageId)
        {
            OrderImage image = await orderService.GetById(imageId);

            return Ok(image);
        }

        /// <summary>
        /// The literal "orderimages" segment outranks the {orderId} template. GET
        /// orders/orderimages therefore lists images across all orders, while GET
        /// orders/x/orderimages lists the images of order x.
        /// </summary>
        [Route("orderimages/")]
        [HttpGet]
        public async Task<IActionResult> GetAllOrderImages()
        {
            List<OrderImage> images = await orderService.GetAllOrderImages();
            return Ok(images);
        }

        [Route("byPickupRoute/{routeId}")]
        [HttpGet]
        public async Task<IActionResult> GetPickupOrdersByRouteId(string routeId)
        {
            List<PickupOrderDetail> orders = await this.orderService.GetAllByRouteId(routeId);

            return Ok(orders);
        }

        [Route("byCompany/{companyId}/unhandled")]
        [HttpGet]
        public async Task<IActionResult> GetUnhandledPickupOrdersByCompanyId(string companyId)
        {
            List<PickupOrderDetail> orders = await this.orderService.GetAllUnhandledForCompany(companyId);

            return Ok(orders);
        }

        [Route("byCompany/{companyId}/handled")]
        [HttpGet]
        public async Task<IActionResult> GetHandledPickupOrdersByCompanyId(string companyId)
        {
            List<PickupOrderDetail> orders = await this.orderService.GetAllHandledForCompany(companyId);

            return Ok(orders);
        }

        [Route("{orderId}/pickupImages")]
        [HttpPost]
        public async Task<IActionResult> AddNewPickupImage(string orderId, PickupImage image)
        {
            // Unlike order images, pickup images are stored with the uploader's id taken from
            // LoggedInUser.
            image = await orderService.AddNewPickupImage(image, orderId, user.UserId);

            return Ok(image);
        }
        [Route("{orderId}/reportIssue")]
        [HttpPost]
        public async Task<IActionResult> ReportNewIssue(string orderId, OrderIssueMessage orderIssueMessage)
        {
            // SenderId and OrderId are overwritten from the signed-in user and the route, so any
            // values for those two fields in the body are ignored.
            orderIssueMessage.SenderId = this.user.UserId;
            orderIssueMessage.OrderId = orderId;

            OrderIssueMessage created = await this.orderService.ReportIssue(orderIssueMessage);

            return Ok(created);
        }

        [Route("{orderId}/issues")]
        [HttpGet]
        public async Task<IActionResult> GetAllIssuesByOrder(string orderId)
        {
            List<OrderIssueMessage> orderIssues = await this.orderService.GetIssuesByOrderId(orderId);

            return Ok(orderIssues);
        }

        [Route("{orderId}/issues/{issueId}")]
        [HttpGet]
        public async Task<IActionResult> GetIssueById(string orderId, string issueId)
        {
            OrderIssueMessage issueMessage = await this.orderService.GetIssueById(issueId);

            return Ok(issueMessage);
        }

        /// <summary>
        /// The literal "latest" outranks the {issueId} placeholder of the neighbouring route, so
        /// GET orders/x/issues/latest reaches this action instead of GetIssueById.
        /// </summary>
        [Route("{orderId}/issues/latest")]
        [HttpGet]
        public async Task<IActionResult> GetLatestIssueMessage(string orderId)
        {
            OrderIssueMessage issueMessage = await this.orderService.GetLastIssueMessage(orderId);

            return Ok(issueMessage);
        }


        [HttpPatch("orderInRoute")]

        public async Task<IActionResult> UpdateOrderInRoute(List<PickupOrder> orders)
        {
            // PATCH orders/orderInRoute takes a JSON array and updates route placement for several
            // orders in one service call.
            await this.orderService.UpdateOrderInRoute(orders);

            return Ok();
        }

        [Route("{orderId}/completeOrderCreation")]
        [HttpPost]
        public async Task<IActionResult> InformAdmins(string orderId)
        {
            // The route calls this step completeOrderCreation, while the action is named
            // InformAdmins. The service receives both the order id and the caller's id.
            await this.orderService.CompleteOrderCreation(orderId, this.user.UserId);

            return Ok();
        }


        [Route("{orderId}/sendSMSToCustomer")]
        [HttpPost]
        public async Task<IActionResult> SendSMSToCustomer(string orderId, SMSRequest sms)
        {
            // Only sms.Message is forwarded, together with the order id from the route.
            await this.orderService.SendSMSToCustomer(orderId, sms.Message);

            return Ok();
        }



    }
}
