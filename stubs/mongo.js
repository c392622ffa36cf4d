// Stand-in for a MongoDB server, for running and testing the API here (no MongoDB can be installed).
// It speaks the wire protocol (OP_QUERY handshake, OP_MSG), keeps documents in memory, and hands BSON
// to `bson` and queries, updates and pipelines to `mingo`. Only the commands the API's driver sends.
// Usage: node mongo.js [port]  (default 27017, on 127.0.0.1)
const net = require('net');
const { BSON, Long, ObjectId } = require('bson');
const mingo = require('mingo');

const port = +(process.argv[2] || 27017);
const collections = {};
let connections = 0, lastRequestId = 0;

function hello(connectionId) {
  return {
    helloOk: true, ismaster: true, isWritablePrimary: true, maxBsonObjectSize: 16777216, maxMessageSizeBytes: 48000000,
    maxWriteBatchSize: 100000, localTime: new Date(), logicalSessionTimeoutMinutes: 30, connectionId,
    minWireVersion: 0, maxWireVersion: 21, readOnly: false, ok: 1
  };
}

function cursor(ns, batch) {
  return { cursor: { id: Long.ZERO, ns, firstBatch: batch }, ok: 1 };
}

// Runs one command; `sequences` holds the documents of the OP_MSG kind-1 sections by name.
function run(command, sequences, connectionId) {
  const name = Object.keys(command)[0], db = command.$db, ns = `${db}.${command[name]}`;
  const docs = () => (collections[ns] ??= []);
  switch (name.toLowerCase()) {
    case 'hello': case 'ismaster': return hello(connectionId);
    case 'endsessions': return { ok: 1 };
    case 'find': return cursor(ns, mingo.find(docs(), command.filter).limit(command.limit || Infinity).all());
    case 'aggregate': return cursor(ns, mingo.aggregate(docs(), command.pipeline));
    case 'insert': {
      const list = sequences.documents || command.documents;
      list.forEach(doc => { if (doc._id === undefined) doc._id = new ObjectId(); });
      docs().push(...list);
      return { n: list.length, ok: 1 };
    }
    case 'update': {
      let n = 0;
      for (const { q, u, multi } of sequences.updates || command.updates) {
        const all = docs(), matched = mingo.find(all, q).all();
        for (const doc of multi ? matched : matched.slice(0, 1)) {
          if (Object.keys(u).some(key => key.startsWith('$'))) mingo.update(doc, u);
          else all[all.indexOf(doc)] = { _id: doc._id, ...u };
          n++;
        }
      }
      return { n, nModified: n, ok: 1 };
    }
    case 'delete': {
      let n = 0;
      for (const { q, limit } of sequences.deletes || command.deletes) {
        const matched = mingo.find(docs(), q).all();
        const removed = new Set(limit === 1 ? matched.slice(0, 1) : matched);
        collections[ns] = docs().filter(doc => !removed.has(doc));
        n += removed.size;
      }
      return { n, ok: 1 };
    }
    default: return { ok: 0, errmsg: `no such command: '${name}'`, code: 59, codeName: 'CommandNotFound' };
  }
}

function header(length, responseTo, opCode) {
  const out = Buffer.alloc(length);
  out.writeInt32LE(length, 0); out.writeInt32LE(++lastRequestId, 4); out.writeInt32LE(responseTo, 8); out.writeInt32LE(opCode, 12);
  return out;
}

function answer(message, connectionId) {
  const requestId = message.readInt32LE(4), opCode = message.readInt32LE(12);
  if (opCode === 2004) { // OP_QUERY: flags, collection name, skip, limit, query; answered with OP_REPLY
    const start = message.indexOf(0, 20) + 1 + 8;
    const query = BSON.deserialize(message.subarray(start, start + message.readInt32LE(start)));
    const body = BSON.serialize(run({ ...(query.$query || query), $db: 'admin' }, {}, connectionId));
    const out = header(36 + body.length, requestId, 1);
    out.writeInt32LE(1, 32);
    body.copy(out, 36);
    return out;
  }
  if (opCode !== 2013) return null;
  const flags = message.readUInt32LE(16), end = message.length - (flags & 1 ? 4 : 0), sequences = {};
  let command, at = 20;
  while (at < end) {
    const kind = message[at++], size = message.readInt32LE(at);
    if (kind === 0) command = BSON.deserialize(message.subarray(at, at + size));
    else {
      const nameEnd = message.indexOf(0, at + 4), list = [];
      for (let doc = nameEnd + 1; doc < at + size; doc += message.readInt32LE(doc))
        list.push(BSON.deserialize(message.subarray(doc, doc + message.readInt32LE(doc))));
      sequences[message.toString('utf8', at + 4, nameEnd)] = list;
    }
    at += size;
  }
  let result;
  try { result = run(command, sequences, connectionId); }
  catch (e) { result = { ok: 0, errmsg: e.message, code: 2, codeName: 'BadValue' }; }
  if (flags & 2) return null; // moreToCome: the client wants no answer
  const body = BSON.serialize(result), out = header(21 + body.length, requestId, 2013);
  body.copy(out, 21);
  return out;
}

net.createServer(socket => {
  const connectionId = ++connections;
  let pending = Buffer.alloc(0);
  socket.on('error', () => {});
  socket.on('data', chunk => {
    pending = Buffer.concat([pending, chunk]);
    while (pending.length >= 4 && pending.length >= pending.readInt32LE(0)) {
      const length = pending.readInt32LE(0), reply = answer(pending.subarray(0, length), connectionId);
      pending = pending.subarray(length);
      if (reply) socket.write(reply);
    }
  });
}).listen(port, '127.0.0.1', () => console.log(`MongoDB stand-in listening on 127.0.0.1:${port}`));
