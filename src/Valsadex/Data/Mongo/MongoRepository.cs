/*
 * Implements IRepository on one MongoDB collection, fetched from the context once at construction
 * and shared by every call. Each method makes a single driver call. Filters are C# expressions
 * that the driver turns into database queries, so they must use only members and operations the
 * driver can translate.
 */
using System.Linq.Expressions;
using MongoDB.Driver;
using Valsadex.Data.API;
using Valsadex.Domain.Models;

namespace Valsadex.Data.Mongo
{
    public class MongoRepository<T> : IRepository<T> where T : Entity
    {
        /// <summary>
        /// Protected, so derived repositories can query the collection directly.
        /// </summary>
        protected readonly IMongoCollection<T> collection;

        public MongoRepository(IMongoDBContext context)
        {
            collection = context.GetCollection<T>();
        }

        public async Task<T> GetById(string id)
        {
            // Returns null when no document has the id.
            return await collection.Find(x => x.Id == id).FirstOrDefaultAsync();
        }

        public Task<List<T>> GetAll()
        {
            // The filter is always true, so every document is loaded into a list in memory.
            return Find(x => true);
        }

        public async Task<List<T>> Find(Expression<Func<T, bool>> filter)
        {
            return await collection.Find(filter).ToListAsync();
        }

        public Task<long> Count(Expression<Func<T, bool>> filter)
        {
            return collection.CountDocumentsAsync(filter);
        }

        public Task Add(T entity)
        {
            // Because Entity.Id is a string stored as an ObjectId, the driver fills a null Id on
            // insert and sets it on the passed object.
            return collection.InsertOneAsync(entity);
        }

        public Task Add(IEnumerable<T> entities)
        {
            return collection.InsertManyAsync(entities);
        }

        public Task Update(T entity)
        {
            // Replaces the whole stored document whose Id equals entity.Id, so properties left
            // null overwrite stored values. If no document has that Id, nothing is written.
            return collection.ReplaceOneAsync(x => x.Id == entity.Id, entity);
        }

        public async Task<bool> Delete(string id)
        {
            // True only when a document was removed; an unknown id gives false.
            return (await collection.DeleteOneAsync(x => x.Id == id)).DeletedCount > 0;
        }

        public async Task<long> Delete(Expression<Func<T, bool>> filter)
        {
            // Returns how many documents matched and were removed, which is zero for no match.
            return (await collection.DeleteManyAsync(filter)).DeletedCount;
        }
    }
}
