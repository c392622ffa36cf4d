// Stand-in for Brevo's transactional email and SMS API, for running and testing the API here. It takes
// the two endpoints the app's senders call, refuses a wrong api-key, prints each message it accepts and
// answers as Brevo does. It sends nothing on.
// Usage: node brevo.js [port]  (default 8025, on 127.0.0.1); BREVO_API_KEY sets the key it accepts.
const http = require('http');

const port = +(process.argv[2] || 8025), apiKey = process.env.BREVO_API_KEY || 'local-brevo-key';
let lastId = 0;

http.createServer((req, res) => {
  let body = '';
  req.on('data', chunk => body += chunk);
  req.on('end', () => {
    const reply = (status, json) => { res.writeHead(status, { 'content-type': 'application/json' }); res.end(JSON.stringify(json)); };
    if (req.headers['api-key'] !== apiKey) return reply(401, { code: 'unauthorized', message: 'Key not found' });
    let m;
    try { m = JSON.parse(body); } catch { return reply(400, { code: 'bad_request', message: 'Invalid JSON' }); }
    const id = ++lastId;
    if (req.method === 'POST' && req.url === '/v3/smtp/email') {
      console.log(`EMAIL from ${m.sender?.email} to ${m.to?.map(t => t.email)}: ${m.subject} | ${m.htmlContent || m.textContent}`);
      return reply(201, { messageId: `<${id}.${Date.now()}@brevo.stand-in>` });
    }
    if (req.method === 'POST' && req.url === '/v3/transactionalSMS/sms') {
      console.log(`SMS from ${m.sender} to ${m.recipient}: ${m.content}`);
      return reply(201, { reference: `stand-in-${id}`, messageId: id, smsCount: 1, usedCredits: 1, remainingCredits: 1000 });
    }
    reply(404, { code: 'not_found', message: 'Invalid route' });
  });
}).listen(port, '127.0.0.1', () => console.log(`Brevo stand-in listening on 127.0.0.1:${port}`));
