/*
 * Backoffice endpoints for post numbers, all behind [Authorize]. Each action forwards to
 * BackofficeService and returns 200. The reload action also carries [AuthorizeSuperUser].
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Services;
using TaltaVel.Middleware;
using System.Threading.Tasks;

namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    [Authorize]
    public class BackofficeController : ControllerBase
    {
        BackofficeService backofficeService;

        public BackofficeController(BackofficeService service)
        {
            backofficeService = service;
        }

        [HttpPost("postnumber/all")]
        [AuthorizeSuperUser]
        public async Task<IActionResult> AddAllPostnumberFromFile()
        {
            // Responds only after the update task completes; nothing from the import is returned.
            await backofficeService.UpdateAllPostNumbersFromFile();

            return Ok();
        }

        [HttpGet("postnumber/{kommunenavn}")]
        public async Task<IActionResult> GetPostNumberByKommuneNavn(string kommunenavn)
        {
            var postnumbers = await backofficeService.GetPostNumbersByKommuneNavn(kommunenavn);
            return Ok(postnumbers);
        }

        /// <summary>
        /// Routing prefers the literal segment over the {kommunenavn} parameter above, so GET
        /// postnumber/kommunenavn always reaches this action.
        /// </summary>
        [HttpGet("postnumber/kommunenavn")]
        public async Task<IActionResult> GetKommuneNavnGrouped()
        {
            var grouped = await backofficeService.GetKommuneNavnGrouped();
            return Ok(grouped);
        }
    }
}
