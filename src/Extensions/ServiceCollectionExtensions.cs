/*
 * Extension methods on IServiceCollection that each add one group of registrations: Mongo context
 * and repositories, domain services, Brevo-backed email and SMS senders, bound configuration
 * sections, AutoMapper profiles and API-side helpers. Most registrations are scoped, so each HTTP
 * request gets its own context, repositories and services. Configuration types are exposed both as
 * IOptions<T> and as the plain bound object. The methods don't call one another, so each group is
 * available only if its method has been invoked on the collection.
 */
using AutoMapper;
using Microsoft.ApplicationInsights.Extensibility;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Options;
using Microsoft.OpenApi.Models;
using Valsadex.Data.API;
using Valsadex.Data.Mongo;
using Valsadex.Data.Mongo.Configuration;
using Valsadex.External.API;
using Valsadex.External.Emails;
using Valsadex.External.SMS;
using Valsadex.Services;
using Valsadex.Services.Email;
using Valsadex.Services.Interfaces;
using Valsadex.Services.Util;
using Valsadex.Services.Util.Encryption;
using Valsadex.Services.Util.ObjectMapping;
using Valsadex.Services.Util.OTP;
using Valsadex.Services.Util.SMS;
using TaltaVel.Configuration;
using TaltaVel.Logging;
using TaltaVel.Security;
using TaltaVel.Util;
using TaltaVel.Util.ModelMapping;
using System.Reflection;
namespace TaltaVel.Extensions
{
    public static class ServiceCollectionExtensions
    {

        public static void RegisterMongoDb(this IServiceCollection services)
        {
            // Scoped, so the database context and repository factory live for one request.
            // Repositories resolved in that request share the same instances.
            services.AddScoped<IMongoDBContext, MongoDBContext>();
            services.AddScoped<IRepositoryFactory, RepositoryFactory>();

            // Each repository is registered against its interface. If an interface were registered
            // again later, single resolutions would get the later registration, since the
            // container returns the last one added.
            services.AddScoped<IUserRepository, UserRepository>();
            services.AddScoped<IExternalApplicationRepository, ExternalApplicationRepository>();
            services.AddScoped<ICarRepository, CarRepository>();
            services.AddScoped<ICompanyRepository, CompanyRepository>();
            services.AddScoped<IOrdersRepository, OrdersRepository>();
            services.AddScoped<ICompanyUserRepository, CompanyUserRepository>();
            services.AddScoped<ISecurityCodeRepository, SecurityCodeRepository>();
            services.AddScoped<IOrderImageRepository, OrderImageRepository>();
            services.AddScoped<IPickupGroupRepository, PickupGroupRepository>();
            services.AddScoped<IPostNumberRepository, PostNumberRepository>();
            services.AddScoped<ICompanyPostNumberRepository, CompanyPostNumberRepository>();
            services.AddScoped<IPickupImageRepository, PickupImageRepository>();
            services.AddScoped<ICompanyPickupGroupRepository, CompanyPickupGroupRepository>();
            services.AddScoped<IPickupRouteRepository, PickupRouteRepository>();
            services.AddScoped<IOrderIssueMessageRepository, OrderIssueMessageRepository>();
            services.AddScoped<IOrderLogRepository, OrderLogRepository>();
            services.AddScoped<ICompanySmsSettingRepository, CompanySmsSettingRepository>();
        }

        public static void RegisterAllServices(this IServiceCollection services)
        {
            // Controllers depend on IAuthenticationService, which resolves to the JWT-based
            // implementation.
            services.AddScoped<IAuthenticationService, JWTAuthenticationService>();

            // These services are registered as their own class type, so consumers inject the class
            // itself. AuthController does this with SecurityCodeService, and BackofficeController
            // with BackofficeService.
            services.AddScoped<UserService>();
            services.AddScoped<CarService>();
            services.AddScoped<CompanyService>();
            services.AddScoped<SecurityCodeService>();
            services.AddScoped<OrderService>();
            services.AddScoped<PickupGroupService>();
            services.AddScoped<BackofficeService>();
            services.AddScoped<PickupRouteService>();

            services.AddScoped<EmailService>();
            services.AddScoped<SMSService>();

            services.AddScoped<IEncryptor, Encryptor>();
            services.AddScoped<IServiceModelMapper, ServiceModelAutoMapper>();
        }

        public static void RegisterExternalClients(this IServiceCollection services)
        {
            // Consumers see only IEmailSender and ISMSSender; both resolve to Brevo
            // implementations.
            services.AddScoped<IEmailSender, BrevoEmailSender>();
            services.AddScoped<ISMSSender, BrevoSMSSender>();
        }
        
        public static void RegisterConfigurations(this IServiceCollection services, ConfigurationManager configuration)
        {
            // Configure binds the section for IOptions<T>. The chained AddSingleton exposes the
            // bound Value as the settings type itself, so classes can take it directly. That
            // factory runs on first resolution and keeps that instance for the application's
            // lifetime.
            services.Configure<EncryptionSettings>(configuration.GetSection("Encryption"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<EncryptionSettings>>().Value);

            services.Configure<DatabaseSettings>(configuration.GetSection("DatabaseSettings"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<DatabaseSettings>>().Value);


            services.Configure<AuthSettings>(configuration.GetSection("Authentication"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<AuthSettings>>().Value);

            // The colon addresses a nested section: the Email object inside Brevo.
            services.Configure<BrevoEmailConfig>(configuration.GetSection("Brevo:Email"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<BrevoEmailConfig>>().Value);

            services.Configure<EmailConfiguration>(configuration.GetSection("Email"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<EmailConfiguration>>().Value);

            services.Configure<BrevoSMSConfig>(configuration.GetSection("Brevo:SMS"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<BrevoSMSConfig>>().Value);
            
            services.Configure<SecurityCodeSettings>(configuration.GetSection("SecurityCode"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<SecurityCodeSettings>>().Value);

            services.Configure<SMSConfig>(configuration.GetSection("SMS"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<SMSConfig>>().Value);
            
            // This section sits inside the SMS section bound above, so the same configuration
            // subtree feeds both SMSConfig and this type.
            services.Configure<CustomerMessageDescriptionConfig>(configuration.GetSection("SMS:CustomerMessageDescriptions"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<CustomerMessageDescriptionConfig>>().Value);

            // AppInsightsLogger and ValsadexTelemetryInitializer take this bound object directly.
            services.Configure<LoggingSettings>(configuration.GetSection("AppLogging"))
                .AddSingleton(sp => sp.GetRequiredService<IOptions<LoggingSettings>>().Value);
        }

        public static void AddAutomapperDependencies(this IServiceCollection services)
        {
            // Profiles are scanned from two assemblies: the one that defines AutoMapperCreator,
            // and the executing assembly that contains this code.
            var serviceModelMapperAssembly = Assembly.GetAssembly(typeof(AutoMapperCreator));
            var apiModelMapperAssembly = Assembly.GetExecutingAssembly();
            services.AddAutoMapper(serviceModelMapperAssembly, apiModelMapperAssembly);
        }

        public static void RegisterAPIDependencies(this IServiceCollection services)
        {
            services.AddScoped<IRESTModelMapper, RESTModelAutoMapper>();
            // Singleton because Application Insights applies the initializer to every telemetry
            // item. Its LoggingSettings dependency is the singleton from RegisterConfigurations,
            // which must therefore also be called.
            services.AddSingleton<ITelemetryInitializer, ValsadexTelemetryInitializer>();
        }
    }
}
