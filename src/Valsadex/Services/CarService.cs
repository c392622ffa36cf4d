/*
 * Passes car operations straight through to ICarRepository, and sends a greeting email through
 * EmailService.
 */
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Services
{
    public class CarService(ICarRepository carRepository, EmailService emailService)
    {
        public Task Add(Car car)
        {
            return carRepository.Add(car);
        }

        public Task Add(List<Car> cars)
        {
            return carRepository.Add(cars);
        }

        public Task<Car> GetById(string id)
        {
            return carRepository.GetById(id);
        }

        public Task<List<Car>> GetAllByColor(string color)
        {
            // Exact match on the stored color string.
            return carRepository.Find(x => x.Color == color);
        }

        public Task Update(Car car)
        {
            return carRepository.Update(car);
        }

        public Task DeleteById(string id)
        {
            // The repository's bool result is carried by the returned task, but callers see it
            // only as a plain Task.
            return carRepository.Delete(id);
        }

        public Task SendEmail(string name, string email)
        {
            // Passes the address, the name, a fixed "Hello" text and a greeting built from the
            // name; for example, name "Team" gives "Hello Team!".
            return emailService.SendEmail(email, name, "Hello", $"Hello {name}!");
        }
    }
}
