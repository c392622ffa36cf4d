using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace TaltaVel.Middleware
{
    // [Authorize] that also answers 403 unless the token says the user is a super user.
    public class AuthorizeSuperUserAttribute : AuthorizeAttribute, IAuthorizationFilter
    {
        public const string SuperUserClaim = "IsSuperUser";

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (context.HttpContext.User.FindFirst(SuperUserClaim)?.Value != bool.TrueString)
                context.Result = new ForbidResult();
        }
    }
}
