// Stand-in for the SymeRex back end, which can't be had here: a small replacement server that answers
// ZalveVik.SymeRex's calls from data.json, kept in memory (a restart starts afresh).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace SymeRexServer
{
    public static class Server
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        public static void Main(string[] args) => Build(args).Run();

        /// <summary>
        /// The server on http://localhost:5050, or on the address --urls gives.
        /// </summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.WebHost.UseUrls(builder.Configuration["urls"] ?? "http://localhost:5050");
            var app = builder.Build();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            var contacts = data["contacts"].AsArray();
            var sessions = new ConcurrentDictionary<string, JsonNode>();
            var started = DateTime.Now;

            IResult refuse(int status, string message) => Results.Json(new { message }, statusCode: status);
            bool signedIn(HttpRequest request, int contactId) =>
                sessions.TryGetValue(request.Headers["Token"].ToString(), out JsonNode client) && (int)client["contactId"] == contactId;
            JsonArray contactsOf(int contactId)
            {
                lock (contacts)
                    return new JsonArray(contacts.Where(c => (int)c["owner"] == contactId).Select(c => c.DeepClone()).ToArray());
            }
            DateTime date(string text) => DateTime.ParseExact(text, DateFormat, CultureInfo.InvariantCulture);

            app.MapPost("/client/login", (JsonObject body) =>
            {
                var client = data["clients"].AsArray().FirstOrDefault(c =>
                    (string)c["userName"] == (string)body["username"] && (string)c["password"] == (string)body["password"]);
                if (client == null)
                    return refuse(401, "Invalid username or password");
                var token = Guid.NewGuid().ToString("N");
                sessions[token] = client;
                var info = client.DeepClone().AsObject();
                info.Remove("password");
                return Results.Json(new JsonObject { ["token"] = token, ["created"] = DateTime.Now.ToString(DateFormat), ["contacInformation"] = info });
            });

            app.MapGet("/dashboard", (HttpRequest request, int contactId, string from, string to) =>
            {
                if (!signedIn(request, contactId))
                    return refuse(401, "Invalid token");
                var client = data["clients"].AsArray().First(c => (int)c["contactId"] == contactId);
                var transactions = new JsonArray();
                foreach (var transaction in data["transactions"].AsArray().Where(t => (int)t["contactId"] == contactId))
                {
                    var created = started.AddDays(-(double)transaction["ageDays"]);
                    if (created < date(from) || created > date(to))
                        continue;
                    var copy = transaction.DeepClone();
                    copy["transactionDate"] = created.ToString(DateFormat);
                    transactions.Add(copy);
                }
                return Results.Json(new JsonObject
                {
                    ["name"] = client["name"].DeepClone(),
                    ["lastName"] = client["lastName"].DeepClone(),
                    ["balance"] = client["balance"].DeepClone(),
                    ["balanceDue"] = client["balanceDue"].DeepClone(),
                    ["totalContacts"] = contactsOf(contactId).Count,
                    ["transactions"] = transactions,
                    ["menu"] = data["menu"].DeepClone()
                });
            });

            app.MapGet("/contacts", (int contactId) => Results.Json(contactsOf(contactId)));

            app.MapDelete("/contacts/{id}", (HttpRequest request, int id, int contactId) =>
            {
                if (!signedIn(request, contactId))
                    return refuse(401, "Invalid token");
                lock (contacts)
                {
                    var contact = contacts.FirstOrDefault(c => (int)c["id"] == id && (int)c["owner"] == contactId);
                    if (contact == null)
                        return refuse(404, "Contact not found");
                    contacts.Remove(contact);
                }
                return Results.Json(new { message = "Contact deleted" });
            });

            app.MapGet("/translations", () => Results.Json(data["translations"]));
            return app;
        }
    }
}
