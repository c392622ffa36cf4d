/*
 * An empty interface that declares no members.
 */
namespace Valsadex.Data.API
{
    public interface IRepositoryFactory
    {
    }
}
