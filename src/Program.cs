/*
 * Configures and starts the web API. It registers the data, service, mapping and logging
 * dependencies, JWT bearer authentication keyed by AuthSettings.JWTAuthKey, Swagger with a bearer
 * scheme, and the controllers. It then builds a pipeline in which an exception handler logs
 * failures and answers 500, and authentication runs before authorization.
 */
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.AspNetCore.Diagnostics;
using Microsoft.IdentityModel.Tokens;
using Microsoft.OpenApi.Models;
using Valsadex.Common.Exceptions;
using Valsadex.Common.Logging;
using TaltaVel.Configuration;
using TaltaVel.Extensions;
using TaltaVel.Logging;
using TaltaVel.Models;
using TaltaVel.Security;

var builder = WebApplication.CreateBuilder(args);
var services = builder.Services;

services.RegisterConfigurations(builder.Configuration);
services.RegisterMongoDb();
services.RegisterAllServices();
services.RegisterExternalClients();
services.AddAutomapperDependencies();
services.RegisterAPIDependencies();
services.AddApplicationInsightsTelemetry();
services.AddHttpContextAccessor();

services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme).AddJwtBearer();
// The key is taken from the same AuthSettings.JWTAuthKey that JWTAuthenticationService signs with.
// Issuer and audience checks are off because CreateToken sets neither.
services.AddOptions<JwtBearerOptions>(JwtBearerDefaults.AuthenticationScheme).Configure<AuthSettings>((options, auth) =>
    options.TokenValidationParameters = new TokenValidationParameters
    {
        IssuerSigningKey = new SymmetricSecurityKey(auth.JWTAuthKey),
        ValidateIssuer = false,
        ValidateAudience = false
    });

// Declares a bearer scheme and requires it on every operation, so Swagger UI sends the
// Authorization header.
services.AddSwaggerGen(options =>
{
    options.AddSecurityDefinition("Bearer", new OpenApiSecurityScheme { Type = SecuritySchemeType.Http, Scheme = "bearer", BearerFormat = "JWT" });
    options.AddSecurityRequirement(new OpenApiSecurityRequirement
    {
        { new OpenApiSecurityScheme { Reference = new OpenApiReference { Type = ReferenceType.SecurityScheme, Id = "Bearer" } }, Array.Empty<string>() }
    });
});
services.AddControllers();

// The user of the request, from the token's claims; all fields are null for an anonymous request.
services.AddScoped(sp =>
{
    // HttpContext is null outside a request, which also leaves every field null.
    var user = sp.GetRequiredService<IHttpContextAccessor>().HttpContext?.User;
    return new LoggedInUser
    {
        UserId = user?.FindFirst(JWTAuthenticationService.UserIdClaim)?.Value,
        Name = user?.FindFirst(JWTAuthenticationService.NameClaim)?.Value,
        Email = user?.FindFirst(JWTAuthenticationService.EmailClaim)?.Value
    };
});

// With no Application Insights connection string, ValsadexLogger is used; otherwise
// AppInsightsLogger. The open generic registration gives each consumer its own typed logger.
if (string.IsNullOrEmpty(builder.Configuration["ApplicationInsights:ConnectionString"]))
    services.AddScoped(typeof(IMBConnectLogger<>), typeof(ValsadexLogger<>));
else
    services.AddScoped(typeof(IMBConnectLogger<>), typeof(AppInsightsLogger<>));

var app = builder.Build();

app.UseExceptionHandler(errorApp => errorApp.Run(context =>
{
    var error = context.Features.Get<IExceptionHandlerFeature>()?.Error;
    var logger = context.RequestServices.GetRequiredService<IMBConnectLogger<Program>>();
    // Overloads are chosen by static type, so the pattern match is what routes a BaseException to
    // its own LogException overload. The response keeps an empty body.
    if (error is BaseException baseException)
        logger.LogException(baseException);
    else
        logger.LogException(error);
    context.Response.StatusCode = StatusCodes.Status500InternalServerError;
    return Task.CompletedTask;
}));
app.UseSwagger();
app.UseSwaggerUI();
// Must come before UseAuthorization so that User holds the token's claims when [Authorize] and
// AuthorizeSuperUserAttribute are evaluated.
app.UseAuthentication();
app.UseAuthorization();
app.MapControllers();

app.Run();

public partial class Program
{
}
