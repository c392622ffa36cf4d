/*
 * Declares a class with no members beyond an empty parameterless constructor, so it holds no state
 * and constructing it has no effect.
 */
using TaltaVel.Middleware;
using Valsadex.Data.API;
using Valsadex.External.API;
using Valsadex.Services;
using TaltaVel.Models;
using TaltaVel.Security;
using Microsoft.AspNetCore.Authorization;
using Microsoft.Extensions.Configuration;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.IdentityModel.Tokens;
using System.Text.Json;
using Microsoft.OpenApi.Models;
using Valsadex.External;
using Valsadex.Data.Mongo;
using Valsadex.Common;
using TaltaVel.Util.ModelMapping;
using TaltaVel.Util;

namespace TaltaVel.Configuration
{
    public class ConfigurationSetup
    {
        /// <summary>
        /// Nothing runs here; an instance carries no data.
        /// </summary>
        public ConfigurationSetup()
        {
        }
    }
}
