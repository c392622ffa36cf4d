/*
 * Handles login and one-time-code requests under the controller's route. Each login action passes
 * credentials to the injected authentication service and returns 200 with the result, or 401 when
 * the result is null. The code-request action only forwards the mobile number to the security code
 * service.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Valsadex.Services;
using TaltaVel.Security;
using System.Threading.Tasks;

namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class AuthController : ControllerBase
    {
        private IAuthenticationService authService;
        private SecurityCodeService securityCodeService;

        public AuthController(IAuthenticationService service,
            SecurityCodeService codeService)
        {
            authService = service;
            securityCodeService = codeService;
        }

        [HttpPost("user")]
        public async Task<IActionResult> Authenticate([FromBody] UserTokenRequestModel model)
        {
            var user = await authService.AuthenticateUser(model.Username, model.Password);
            if (user == null)
                return Unauthorized();

            return Ok(user);
        }

        [HttpPost("devuser")]
        public async Task<IActionResult> AuthenticateDevuser()
        {
            var environment = HttpContext.RequestServices.GetRequiredService<IWebHostEnvironment>();
            // The environment is resolved from the request's services rather than injected.
            // Outside the Development environment the endpoint answers 404, so the fixed account
            // below is only tried in Development.
            if (!environment.IsDevelopment())
                return NotFound();

            var user = await authService.AuthenticateUser("devuser@devmail.example", "<dev-user-password>");
            if (user == null)
                return Unauthorized();

            return Ok(user);
        }

        [HttpPost("bymobile")]
        public async Task<IActionResult> AuthenticateByMobileNumber(MobileNumberTokenRequestModel otp)
        {
            var user = await authService.AuthenticateByMobileOTP(otp.MobileNumber, otp.OTP);
            if (user == null)
                return Unauthorized();

            return Ok(user);
        }

        [HttpPost("otp/mobile")]
        public async Task<IActionResult> RequestMobileOTP(MobileNumberTokenRequestModel otp)
        {
            // Returns 200 with no body once SendOTP completes. The number is not checked here, and
            // any exception from the service propagates.
            await securityCodeService.SendOTP(otp.MobileNumber);
            
            return Ok();
        }
    }
}
