using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace Valsadex.Domain.Models
{
    // Base of every stored model: the id is a string here and an ObjectId in MongoDB.
    public abstract class Entity
    {
        [BsonId]
        [BsonRepresentation(BsonType.ObjectId)]
        public string Id { get; set; }
    }
}
