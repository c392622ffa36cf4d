/*
 * An empty implementation of the empty IRepositoryFactory interface.
 */
using Valsadex.Data.API;

namespace Valsadex.Data.Mongo
{
    public class RepositoryFactory : IRepositoryFactory
    {
    }
}
