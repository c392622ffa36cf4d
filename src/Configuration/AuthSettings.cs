/*
 * Holds a key string and exposes it as ASCII bytes, recomputed on every read.
 */
using System.Text;

namespace TaltaVel.Configuration
{
    public class AuthSettings
    {
        public string Key { get; set; }

        public byte[] JWTAuthKey
        {
            get { return Encoding.ASCII.GetBytes(Key); }
        }
    }
}
