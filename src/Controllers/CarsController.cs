/*
 * Exposes an HTTP API for car records. Each action hands its bound input straight to the injected
 * CarService and answers 200 OK. Five of the seven actions carry [Authorize] and so need a
 * signed-in caller. The create, batch and update actions echo the request body back instead of a
 * value returned by the service.
 */
using System;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.ApplicationInsights;
using Microsoft.ApplicationInsights.DataContracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Valsadex.Domain.Models;
using Valsadex.Services;
namespace TaltaVel.Controllers
{
    [Route("[controller]")]
    [ApiController]
    public class CarsController : Controller { 

        /// <summary>
        /// Set once by the constructor through dependency injection; every action goes through this
        /// one service instance.
        /// </summary>
        private CarService carService;

        public CarsController(CarService service) {
            carService= service;

        }
        [HttpPost]
        [Authorize]
        public async Task<IActionResult> AddNewCar(Car car) {
            await carService.Add(car);
            // The response is the posted object itself, not a record reloaded after Add.
            return Ok(car);
        }


        /// <summary>
        /// POST cars/list takes a JSON array from the body and adds the whole batch in a single
        /// service call.
        /// </summary>
        [HttpPost("list")]
        [Authorize]
        public async Task<IActionResult> Add([FromBody] List<Car> cars)
        {
            await carService.Add(cars);
            return Ok(cars);
        }

        [HttpGet("{id}")]

        public async Task<IActionResult> GetById(string id)
        {
            var car = await carService.GetById(id);

            return Ok(car);

        }
        [Authorize]
        [HttpGet]
            public async Task<IActionResult> GetAllByQuery([FromQuery] string color)
            {

                // color is read from the query string, e.g. GET cars?color=red passes "red" to the
                // service.
                var cars = await carService.GetAllByColor(color);
                return Ok(cars);
            }
        [HttpPut]
        [Authorize]
        public async Task<IActionResult> Update(Car car)
        {
            await carService.Update(car);
            return Ok(car);
        }


        [HttpDelete]
        [Authorize]
        public async Task<IActionResult> DeleteById(string id)
        {
            // The route has no {id} placeholder, so ApiController binds id from the query string,
            // e.g. DELETE cars?id=42.
            await carService.DeleteById(id);
            return Ok();
        }

        [Route("sendemail/{name}/{email}")]
        [HttpPost]
        public async Task<IActionResult> SendEmail(string name, string email)
        {
            carService.SendEmail(name,email);
            return Ok();
        }

    }
}
