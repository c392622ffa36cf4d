// Stands in for mongosh, which this machine lacks: makes a registered user a super user in the MongoDB
// stand-in by one update command. Usage: node superuser.js <email> [port] [database]
const net = require('net');
const { BSON } = require('bson');

const [email, port = 27017, db = 'TaltaVel'] = process.argv.slice(2);
const body = BSON.serialize({ update: 'User', updates: [{ q: { Email: email }, u: { $set: { IsSuperUser: true } }, multi: true }], $db: db });
const message = Buffer.alloc(21 + body.length);
message.writeInt32LE(message.length, 0); message.writeInt32LE(1, 4); message.writeInt32LE(2013, 12);
body.copy(message, 21);

const socket = net.connect(+port, '127.0.0.1', () => socket.write(message));
let reply = Buffer.alloc(0);
socket.on('data', chunk => {
  reply = Buffer.concat([reply, chunk]);
  if (reply.length < 4 || reply.length < reply.readInt32LE(0)) return;
  const result = BSON.deserialize(reply.subarray(21));
  console.log(result.ok ? `${result.n} user(s) made super user` : result.errmsg);
  socket.end();
});
