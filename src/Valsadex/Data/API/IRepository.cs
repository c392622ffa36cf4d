/*
 * Generic data access for Entity types: lookup by id, filter expressions, counts, inserts,
 * whole-document update and deletes. Delete by id reports whether a document was removed, while
 * delete by filter returns how many were removed.
 */
using System.Linq.Expressions;
using Valsadex.Domain.Models;

namespace Valsadex.Data.API
{
    public interface IRepository<T> where T : Entity
    {
        Task<T> GetById(string id);
        Task<List<T>> GetAll();
        Task<List<T>> Find(Expression<Func<T, bool>> filter);
        Task<long> Count(Expression<Func<T, bool>> filter);
        Task Add(T entity);
        Task Add(IEnumerable<T> entities);
        Task Update(T entity);
        Task<bool> Delete(string id);
        Task<long> Delete(Expression<Func<T, bool>> filter);
    }
}
